namespace FennoNex.Common.FennoNexException
{
    /// <summary>
    /// Numeric error codes grouped by range: 1 stands alone, 10001-10011 cover redeem, transfer,
    /// stored value and payout, 20001-20036 user and account, 30001-30010 orders, 40001 wares,
    /// 60001-60002 messages. These are const, so their values are compiled into every calling
    /// assembly, and changing one means rebuilding the callers as well. Keep a new code inside the
    /// range of its area.
    /// </summary>
    public sealed class FennoNexCustomerExceptionCode
    {
        /// <summary>
        /// 无效公司
        /// </summary>
        public const int NoSuchLogisticsCompany = 1;

        /// <summary>
        /// 无效优惠券
        /// </summary>
        public const int NoSuchRedeem = 10001;

        /// <summary>
        /// 不是超市
        /// </summary>
        public const int OnlySupplierCanTransfer = 10002;

        /// <summary>
        /// 余额不足
        /// </summary>
        public const int NoEnoughMoneyToTransfer = 10003;

        /// <summary>
        /// 支付密码错误
        /// </summary>
        public const int WrongPayPwd = 10004;

        /// <summary>
        /// 数据不合法
        /// </summary>
        public const int InvalidData = 10005;

        /// <summary>
        /// 兑换暂停维护
        /// </summary>
        public const int RedeemMaintain = 10006;

        /// <summary>
        /// 超过该渠道存款最高额度
        /// </summary>
        public const int StoredValueBeyondLimit = 10007;

        /// <summary>
        /// 不合法的银行代码
        /// </summary>
        public const int InvalidBankCode = 10008;

        /// <summary>
        /// 取现暂停维护
        /// </summary>
        public const int PayOutMaintain = 10009;


        /// <summary>
        /// 个人取现金额上限
        /// </summary>
        public const int PayoutValueBeyondLimit = 10010;

        /// <summary>
        /// 超过余额
        /// </summary>
        public const int PayoutValueOverMax = 10011;

        /// <summary>
        /// 用户不存在/密码错误
        /// </summary>
        public const int NoSuchUser = 20001;

        /// <summary>
        /// 用户 token错误
        /// </summary>
        public const int ErrorToken = 20002;

        /// <summary>
        /// 旧密码错误
        /// </summary>
        public const int ErrorOldPwd = 20003;

        /// <summary>
        /// 新旧密码一致
        /// </summary>
        public const int PaypassEqualsPwd= 20004;

        /// <summary>
        /// 旧支付密码错误
        /// </summary>
        public const int ErrorOldPayPwd = 20005;

        /// <summary>
        /// 支付密码错误
        /// </summary>
        public const int ErrorPayPwd = 20006;

        /// <summary>
        /// 无效手机号
        /// </summary>
        public const int WrongMobile = 20007;

        /// <summary>
        /// 无效邮箱
        /// </summary>
        public const int WrongEmail = 20008;

        /// <summary>
        /// 无效身份证
        /// </summary>
        public const int WrongIdcard = 20009;
 
        /// <summary>
        /// 无效公司
        /// </summary>
        public const int WrongCompany = 20010;

        /// <summary>
        /// 无优惠券信息
        /// </summary>
        public const int NoCouponInfo = 20011;

        /// <summary>
        /// 已绑定过第三方账户，不能操作银联升级
        /// </summary>
        public const int NoEnoughBalanceToUpgrade = 20012;

        /// <summary>
        /// 超过淘宝绑定次数（20次）
        /// </summary>
        public const int BindTaobaoQuantityUsedUp = 20013;

        /// <summary>
        /// 超过拍拍绑定次数（30次）
        /// </summary>
        public const int BindPaipaiQuantityUsedUp = 20014;

        /// <summary>
        /// 提交数据异常
        /// </summary>
        public const int SubmitDataAnomaly = 20015;

        /// <summary>
        /// 错误的激活码
        /// </summary>
        public const int WrongActivecode = 20016;
        
        /// <summary>
        /// 激活码已经使用
        /// </summary>
        public const int ActivecodeHasUsed = 20017;

        /// <summary>
        /// 用户升级类型与激活码类型不一致。
        /// </summary>
        public const int UserUpgradeTypeNotEqualsActivecode = 20018;

        /// <summary>
        /// 缺少激活码
        /// </summary>
        public const int NoActivecode = 20019;

         /// <summary>
        /// 密码错误
        /// </summary>
        public const int WrongPwd = 20019;

         /// <summary>
         /// The codes from here to 20029 continue the 2xxxx user and account range.
         /// </summary>
         public const int NotSign = 20020;

         public const int WrongCouponcode=20021;

         public const int ExitBind = 20022;

         public const int WrongJYTPayPwd = 20023;

         public const int WrongJYTName = 20024;

         public const int WrongIP = 20024;

         public const int JYTUserStatusAnomaly=20024;

         public const int WrongVcode = 20025;

         public const int UserExist = 20026;

        /// <summary>
        /// 支付宝网络异常，请联系支付宝客服协助解决！
        /// </summary>
         public const int NetworkAnomaly = 20027;

        ///跳转TOKEN异常
         public const int WrongTokenOrFailureToken = 20028;
         /// <summary>
         /// 密钥错误
         /// </summary>
         public const int WrongSign = 20029;

         /// <summary>
         /// 用户名已存在
         /// </summary>
         public const int ExistUserName = 20030;

         /// <summary>
         /// 身份证号已存在
         /// </summary>
         public const int ExistIdCard = 20031;

         /// <summary>
         /// 邮箱已存在
         /// </summary>
         public const int ExistEmail = 20032;

         /// <summary>
         /// 手机已存在
         /// </summary>
         public const int ExistPhone = 20032;

         /// <summary>
         /// 无操作权限
         /// </summary>
         public const int NoPermission = 20033;

         /// <summary>
         /// 账户冻结
         /// </summary>
         public const int Freeze = 20034;

         /// <summary>
         /// 无优惠券
         /// </summary>
         public const int NoCoupon = 20035;

         /// <summary>
         /// 激活类型错误
         /// </summary>
         public const int WrongActiveType = 20036;

        ///<summary>
        ///没有订单信息
        ///</summary>
        public const int NoSuchOrder = 30001;

        /// <summary>
        /// Codes in the 3xxxx range concern orders, coupons used on orders and payment for
        /// purchases.
        /// </summary>
        public const int NotEnoughWare = 30002;

        public const int CanNotBuyOwnGoods=30003;

        public const int WaresStatusAnomaly = 30004;

        public const int OrderStatusAnomaly = 30005;

        public const int RefundStatusAnomaly = 30006;

        public const int CouponOfDate=30007;

        public const int CouponUsed = 30008;

        public const int NotEnoughMoneyToBuy = 30009;

        /// <summary>
        /// 错误的SKUID
        /// </summary>
        public const int WrongSkuID = 30010;

         /// <summary>
        ///没有该货品信息
        /// </summary>
        public const int NoSuchWares = 40001;

        /// <summary>
        /// 接受者用户号为空
        /// </summary>
        public const int ReceiverEmpty = 60001;

        /// <summary>
        /// 不存在短信
        /// </summary>
        public const int NoSuchMessage = 60002;
    }
}
