/*
 * Defines the integer-coded enumerations used for operations, business areas, fund movements,
 * goods, refunds, upgrades, coupons, orders and distribution. Each member carries a Chinese
 * display text in a System.ComponentModel DescriptionAttribute. Every number is written out, so
 * reordering members keeps the stored values. Several sets share numbers: StatementType reuses
 * FundType codes, UpgradeType reuses UserLevel codes, and BusinessType's client areas sit ten
 * above the matching admin areas. Members carry no behaviour, and the attribute is only metadata
 * until something reads it.
 */
using System;
using System.ComponentModel;
using System.Web;

namespace FennoNex.Common.FennoNexEnum
{
    /// <summary>
    /// 操作类型枚举
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// NONE is 0, so an unassigned OperationType field equals NONE rather than any real
        /// operation.
        /// </summary>
        [Description("未定义")]
        NONE=0, 
        [Description("新增")]
        ADD=1, 
        [Description("更新")]
        UPDATE = 2, 
        [Description("删除")]
        DELETE = 3, 
        [Description("查询")]
        QUERY = 4 
    }

    /// <summary>
    /// 业务类型枚举
    /// </summary>
    public enum BusinessType
    {
        /// <summary>
        /// UNDEFINED is 0 and therefore also the default of an unassigned field.
        /// </summary>
        [Description("未定义")]
        UNDEFINED=0,
        [Description("用户管理")]
        MEMBER=1, 
        [Description("资金管理")]
        FUND = 2,
        [Description("商品管理")]
        WARES = 3,
        [Description("订单管理")]
        ORDER = 4,
        /// <summary>
        /// Each client-side area is its admin area plus ten: MEMBER 1 becomes CMEMBER 11 and ORDER
        /// 4 becomes CORDER 14, and no member uses 5 to 10.
        /// </summary>
        [Description("客户端用户管理")]
        CMEMBER = 11,
        [Description("客户端资金管理")]
        CFUN = 12,
        [Description("客户端商品管理")]
        CWARES = 13,
        [Description("客户端订单管理")]
        CORDER = 14
    }

    /// <summary>
    /// 资金类型
    /// </summary>
    public enum FundType
    {
        /// <summary>
        /// Member names are FundsType followed by their own value, so FundsType15 is 15, and
        /// BuyActiveCode at 7 is the only one named otherwise. Value 0 is described as all types,
        /// so it is also the default.
        /// </summary>
        [Description("所有类型")]
        FundsType0=0,
        /// <summary>
        /// Values 1 to 4 describe direct top-ups through the same four payment channels, in the
        /// same order, as FundsPayType 1 to 4.
        /// </summary>
        [Description("支付宝直储")]
        FundsType1 = 1, 
        [Description("财付通直储")]
        FundsType2 = 2, 
        [Description("国付宝直储")]
        FundsType3 = 3,
        [Description("盛付通直储")]
        FundsType4 = 4,
        /// <summary>
        /// Withdrawal uses three separate codes, 5 for the request, 6 for success and 20 for
        /// failure, so a check over withdrawals must list all three rather than test a contiguous
        /// range.
        /// </summary>
        [Description("提现申请")]
        FundsType5 = 5,
        [Description("提现成功")]
        FundsType6 = 6,
        [Description("采购激活码")]
        BuyActiveCode = 7,
        [Description("用户升级")]
        FundsType8 = 8,
        [Description("商品下单")]
        FundsType9 = 9,
        [Description("收到货款")]
        FundsType10 = 10,
        [Description("订单退款")]
        FundsType11 = 11,
        [Description("品牌推荐")]
        FundsType12 = 12,
        [Description("供货商推荐")]
        FundsType13 = 13,
        [Description("商品推荐")]
        FundsType14 = 14,
        [Description("系统调帐")]
        FundsType15 = 15,
        [Description("资金转出")]
        FundsType16 = 16,
        [Description("资金转入")]
        FundsType17 = 17,
        [Description("捷易通转款")]
        FundsType18 = 18,
        [Description("预收货款")]
        FundsType19 = 19,
        [Description("提现失败")]
        FundsType20 = 20,
        [Description("部分退款")]
        FundsType21 = 21,
        [Description("捷贝券转余额")]
        FundsType22 = 22,
        [Description("佣金")]
        FundsType23 = 23,
        [Description("卖家全额退款")]
        FundsType24 = 24,
        [Description("系统冻结调账")]
        FundsType25 = 25,
        [Description("购买绑定次数")]
        FundsType26 = 26
    }

    /// <summary>
    /// 支付类型
    /// </summary>
    public enum FundsPayType
    {
        /// <summary>
        /// No member has 0, so default(FundsPayType) is an unnamed value; its ToString gives "0",
        /// and a lookup of the attribute by member name finds no field.
        /// </summary>
        [Description("支付宝")]
        AP = 1,
        [Description("财付通")]
        TP = 2,
        [Description("国付宝")]
        GP = 3,
        [Description("盛付通")]
        SP = 4
    }
    /// <summary>
    /// 对账单类型
    /// </summary>
    public enum StatementType
    {
        /// <summary>
        /// Each number equals the FundType code with the matching entry: 1 to 6 carry the same
        /// descriptions as FundType 1 to 6, and 23 is FundsType23, so casting a StatementType to
        /// FundType keeps the meaning.
        /// </summary>
        [Description("支付宝直储")]
        AlipayRecharge = 1,
        [Description("财付通直储")]
        GopayRecharge = 2,
        [Description("国付宝直储")]
        ShengpayRecharge = 3,
        [Description("盛付通直储")]
        TenpayRecharge = 4,
        [Description("提现申请")]
        ExtractionCash = 5,
        [Description("提现成功")]
        ExtractionCashSuccessed = 6,
        [Description("提现佣金")]
        ExtractionCashCommission = 23
    }

    /// <summary>
    /// 字典类型
    /// </summary>
    public enum DicType
    {
        /// <summary>
        /// Member names repeat enum names such as FundType, so in this namespace an unqualified
        /// FundType means the enum type and the member must be written DicType.FundType.
        /// </summary>
        [Description("资金类型")]
        FundType = 1,
        [Description("用户类型")]
        UserType = 2,
        [Description("商品类别")]
        WaresType = 3
    }

    /// <summary>
    /// 商品管理类型
    /// </summary>
    public enum WaresManageType
    {
        /// <summary>
        /// There are two ranges: 1 to 4 are requests on one listing, while 100 to 102 are
        /// distribution and audit settings, so comparing with 100 separates the groups.
        /// </summary>
        [Description("请求上架")]
        OnSale = 1,
        [Description("请求下架")]
        OffSale = 2,
        [Description("请求审核")]
        Examine = 3,
        [Description("请求删除")]
        Delete = 4,
        [Description("不允许分销")]
        NotAllowDistribution = 100,
        [Description("人工审核")]
        ManualAudit = 101,
        [Description("自动审核")]
        AutoAudit = 102
    }

    /// <summary>
    /// 商品审核状态
    /// </summary>
    public enum WaresAuditStatus
    {
        /// <summary>
        /// Zero is WaitAudit, so a record whose status was never set reads as waiting for audit.
        /// </summary>
        [Description("待审核")]
        WaitAudit = 0,
        [Description("审核中")]
        Auditing = 1,
        [Description("审核通过")]
        AuditSucceed = 2,
        [Description("审核失败")]
        AuditFailed = 3
    }


    /// <summary>
    /// 商品货架状态
    /// </summary>
    public enum WaresShelvesStatus
    {
        /// <summary>
        /// Starts at 1, so the default 0 names neither shelf.
        /// </summary>
        [Description("出售中的商品")]
        OnSaleWares = 1,
        [Description("仓库中的商品")]
        InStockWares = 2 
    }

    /// <summary>
    /// 用户等级类型
    /// </summary>
    public enum UserLevel
    {
        /// <summary>
        /// Members are declared from highest to lowest value, but Enum.GetValues sorts by value and
        /// yields TempUser 1, Distributor 2, Supplier 3. UpgradeType reuses 2 and 3 as the target
        /// level.
        /// </summary>
        [Description("供货商")]
        Supplier = 3,
        [Description("分销商")]
        Distributor = 2,
        [Description("体验用户")]
        TempUser = 1
    }

    /// <summary>
    /// 退款退货原因
    /// </summary>
    public enum RefundReason
    {
        /// <summary>
        /// Numbered 1 to 9 with OtherProblem last, and there is no 0 member.
        /// </summary>
        [Description("卖家缺货")]
        SellerOutOfStock=1,
        [Description("与卖家协商一致退款")]
        Agreement = 2,
        [Description("未按约定时间发货")]
        TimeDelay = 3,
        [Description("卖家虚拟发货")]
        SellerFakeShipment = 4,
        [Description("商品质量问题")]
        GoodsQualityProblem = 5,
        [Description("收到商品不符")]
        GoodsNotAgree = 6,
        [Description("退运费")]    
        ReturnFreight = 7,
        [Description("发票问题")]
        InvoiceProblem = 8,
        [Description("其他")]
        OtherProblem = 9
    }
    /// <summary>
    /// 退款类型
    /// </summary>
    public enum RefundType
    {
        /// <summary>
        /// Types 1 and 2 cover goods the buyer has not received, and types 3 and 4 cover goods
        /// received, split by whether the goods are sent back.
        /// </summary>
        [Description("卖家未发货，全额退款 ")]
        UnSendGoods = 1,
        [Description("卖家已发货，买家未收到货")]
        UnReceiveGoods = 2,
        [Description("买家已收到货，不退货仅退款")]
        UnRetrunGoods=3,
        [Description("买家已收到货，退货并退款")]
        RetrunGoods=4
    }
    /// <summary>
    /// Holds a yes or no choice about returning goods, with 1 for yes and 2 for no, so unlike a
    /// bool the default 0 is neither.
    /// </summary>
    public enum RefundStatus
    {
        [Description("是")]
        ReturnGoods = 1,
        [Description("否")]
        DisReturnGoods = 2
    }

    /// <summary>
    /// 是否收到货物
    /// </summary>
    public enum IsReceived
    {
        /// <summary>
        /// Also uses 1 and 2 rather than a bool, leaving 0 unnamed.
        /// </summary>
        [Description("已经收到货物")]
        Received = 1,
        [Description("没有收到货物")]
        UnReceived = 2 
    }

    /// <summary>
    /// 推荐信息类型
    /// </summary>
    public enum RecommandInfoType
    {
        /// <summary>
        /// WARES and BRAND match the kinds of recommendation that FundType records as 14 for goods
        /// and 12 for brands.
        /// </summary>
        [Description("商品")]
        WARES=1,
        [Description("品牌")]
        BRAND = 2
    }

    /// <summary>
    /// 退款协议操作类型
    /// </summary>
    public enum RefundOperationType
    {
        /// <summary>
        /// The numbers group refund agreement steps by party and stage. The distributor creates or
        /// edits the agreement (1, 2). The supplier refuses or accepts a return (4, 5). The
        /// distributor returns the goods (6). The supplier refuses or grants the refund (8, 9).
        /// Values 3 and 7 are messages from each side.
        /// </summary>
        [Description("分销商创建退款协议")]
        BuyerCreateAgreement = 1,
        [Description("分销商修改退款协议")]
        BuyerUpdateAgreement = 2,
        [Description("分销商发表留言凭证")]
        BuyerCreateMessage=3,
        [Description("供货商不同意退款协议")]
        SellerRefuseAgreement = 4,
        [Description("退款协议达成，供货商同意退货")]
        SellerAgreeAgreement=5,
        [Description("分销商退货操作")]
        BuyerReturn=6,
        [Description("供货商发表留言")]
        SellerCreateMessage=7,
        [Description("供货商拒绝退款")]
        SellerRefuseRefund = 8,
        [Description("供货商同意退款")]
        SellerAgreeRefund=9
    }

    /// <summary>
    /// 升级类型
    /// </summary>
    public enum UpgradeType
    {
        /// <summary>
        /// Values equal the UserLevel being reached, with 2 for Distributor and 3 for Supplier, so
        /// (UserLevel)upgradeType gives the target level.
        /// </summary>
        [Description("升级到分销商")]
        UpToDistributor=2,
        [Description("升级到供货商")]
        UpToSupplier=3
    }
    /// <summary>
    /// 升级方式
    /// </summary>
    public enum UpgradeWay
    {
        [Description("使用激活码")]
        UseActive=1,
        [Description("直接扣除费用")]
        Deduct=2
    }

    /// <summary>
    /// 激活码类型
    /// </summary>
    public enum ActiveCodeType
    {
        /// <summary>
        /// These values do not line up with UpgradeType: upgrading to distributor is 1 here but 2
        /// there, so convert by member rather than by casting the number.
        /// </summary>
        [Description("升级到分销商激活码")]
        UpToDistributor=1,
        [Description("升级到供货商激活码")]
        UpToSupplier=2
    }


    /// <summary>
    /// 密码类型
    /// </summary>
    public enum PwdType
    {
        [Description("登录密码")]
        LoginPwd=1,
        [Description("支付密码")]
        PayPwd=2
    }

    /// <summary>
    /// 发送方式
    /// </summary>
    public enum SendType
    {
        [Description("手机")]
        Mobile = 1,
        [Description("邮箱")]
        Email = 2
    }


    /// <summary>
    /// 绑定店铺类型
    /// </summary>
    public enum ShopType
    {
        /// <summary>
        /// Begins at 0, so an unset ShopType equals the first member.
        /// </summary>
        [Description("绑定淘宝")]
        TAOBAO = 0,
        [Description("绑定拍拍")]
        PAIPAI = 1
    }

    /// <summary>
    /// Result codes for binding a shop: 0 is success, 1 to 3 are specific refusals, and 99 stands
    /// apart for a network failure whose description asks for a retry.
    /// </summary>
    public enum ShopStatus
    {
        [Description("绑定淘宝成功")]
        Success=0,
        [Description("卖家店铺不存在")]
        CannotFound=1,
        [Description("该记录已存在于系统中")]
        Exist=2,
        [Description("绑定次数已用完")]
        NoMore=3,
        [Description("网络链接异常,请重试")]
        Exception=99  
    }



    /// <summary>
    /// 邮寄方式
    /// </summary>
    public enum PostType
    {
        [Description("快递")]
        Express = 1,
        [Description("EMS")]
        EMS = 2,
        [Description("平邮")]
        Ordinary = 3,
        [Description("卖家包邮")]
        SellerPost = 4
    }

	/// <summary>
	/// 优惠券状态
	/// </summary>
	public enum CouponStatus
	{
		/// <summary>
		/// ActivateStatus below uses the same 0 and 1 with the same descriptions, so values convert
		/// one to one between the two sets.
		/// </summary>
		[Description("未使用")]
		Unused = 0,
		[Description("已使用")]
        Used = 1
	}

	/// <summary>
	/// 优惠券类型
	/// </summary>
	public enum CouponType
	{
		[Description("兑换券券")]
		ExchangeCoupon = 1,
		[Description("现金券")]
		CashCoupon = 2,
		[Description("优惠券")]
		PreferentialCoupon = 3,
        [Description("捷贝券")]
        JBCoupon = 4
	}

	/// <summary>
	/// 使用状态
	/// </summary>
	public enum ActivateStatus
	{
		[Description("未使用")]
		Unused = 0,
		[Description("已使用")]
        Used = 1
	}

    /// <summary>
    /// 订单状态
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>
        /// ALL is 0 and is described as all, which makes it a filter value rather than a state an
        /// order holds. Real states run from 1 to 4.
        /// </summary>
        [Description("全部")]
        ALL = 0,
        [Description("买家已付款")]
        BuyerPay = 1,
        [Description("卖家已发货")]
        SellerSend = 2,
        [Description("交易成功")]
        TransactionSuccess = 3,
        [Description("交易撤销")]
        TransactionCancelled = 4
    }
    /// <summary>
    /// 分销
    /// </summary>
    public enum DistributionStatus
    {
        /// <summary>
        /// Zero means refused, so a record whose status was never set reads as refused rather than
        /// waiting. No member has 3, and the upload results continue at 4 and 5.
        /// </summary>
        [Description("审核未通过")]
        Refuse=0,
        [Description("待审核")]
        Waiting=1,
        [Description("审核通过")]
        Pass=2,
        [Description("上传成功")]
        Success=4,
        [Description("上传失败")]
        Failed=5
    }
    /// <summary>
    /// 分销详单
    /// </summary>
    public enum DistributionDetailStatus
    {

        /// <summary>
        /// 未上传
        /// </summary>
        [Description("未上传")]
        U = 0,
        /// <summary>
        /// 上传成功
        /// </summary>
        [Description("上传成功")]
        S = 1,
        /// <summary>
        /// 上传失败
        /// </summary>
        [Description("上传失败")]
        F=2
    }

    /// <summary>
    /// Response codes for goods requests. Success is 1, not 0, because 0 is the network failure and
    /// also the default, so an unset WaresStatus reads as a network error. MuchShop at 30 follows
    /// OtherError at 29.
    /// </summary>
    public enum WaresStatus
    {
        [Description("网络异常")]
        NetworkAnomaly=0,
        [Description("请求成功")]
        RequestSucceeded = 1,
        [Description("用户编号(用户名)不存在")]
        UserNotExist=2,
        [Description("令牌不正确或已过期")]
        ErrorToken = 3,
        [Description("提交数据异常")]
        AbnormaData = 4,
        [Description("商品上架状态异常")]
        WaresPutawayAnomalous=5,
        [Description("无此商品编号")]
        NoWares=6,
        [Description("商品授权状态异常")]
        WaresImpowerAnomalous=7,
        [Description("非本人商品无操作权限")]
        NoPermission=8,
        [Description("品牌不存在")]
        NoBrand =9,
        [Description("个人申请品牌不能超过三个")]
        NoMoreThreePersonalBrand = 10,
        [Description("品牌处于推荐状态,不能修改或删除")]
        NoEditeDeleteRecommendBrand = 11,
        [Description("非法操作")]
        IllegalOperation = 12,
        [Description("品牌已存在")]
        ExistBrand = 13,
        [Description("品牌处于审核中")]
        ExamineBrand = 14,
        [Description("品牌已处于推荐状态")]
        RecommendBrand = 15,
        [Description("支付密码错误")]
        ErrorPaypwd=16,
        [Description("钱包余额不足")]
        InsufficientBalance = 17,
        [Description("该商品已提交申请推荐")]
        SubmittedRecommendBrand = 18,
        [Description("该商品目前有交易未结束,不能删除")]
        NoDeleteNotOverTrade=19,
        [Description("库存为0的商品不可上传")]
        Understock=20,
        [Description("商品市场指导价不能小于代理进价")]
        OpLesserThanIp=21,
        [Description("签名验证错误")]
        ErrorSign=22,
        [Description("系统升级维护")]
        SystemUpgrade=23,
        [Description("查询无数据")]
        NoShopList = 24,
        [Description("已经存在此运费模板")]
        TempExist = 25,
        [Description("不存在运费模板")]
        NoTemplate = 26,
        [Description("商品已存在")]
        WaresExist = 27,
        [Description("商品是推荐商品")]
        WaresIsUrlWares = 28,
        [Description("其他错误")]
        OtherError = 29,
        [Description("推荐商品过多")]
        MuchShop = 30
    }

}

/// <summary>
/// 提现方式
/// </summary>
public enum WithdrawalsType
{
    /// <summary>
    /// Declared after the namespace closes, so it sits in the global namespace and can be named
    /// without a using directive.
    /// </summary>
    [Description("普通提现")]
    NC = 1,
    [Description("实时提现")]
    RC = 2
}
