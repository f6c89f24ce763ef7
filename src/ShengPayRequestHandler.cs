/*
 * Prepares the fields of a payment gateway request and signs them by joining values. The
 * constructor sets the gateway address, and init fills in defaults, with SubmitTime and
 * SPay_CreateTime both taken from the local clock in yyyyMMddHHmmss form. CreateSign then joins
 * seventeen field values in a fixed order with no separators, appends the key, and stores the MD5
 * digest in SPay_SignMsg.
 */
using FennoNex.Common.Util;
using System;
using System.Text;
using System.Web;
using System.Configuration;

public class ShengPayRequestHandler : RequestHandler
{
	#region 构造函数

	/**
	* 初始化函数。
	*/

	public ShengPayRequestHandler(HttpContext context) : base(context)
	{
		GetUrl = "https://pay.sdo.com/SdoGateWav20/pay/pay.do";
	}

    #endregion
    #region 相关操作

    /// <summary>
    /// 初始化请求
    /// </summary>
    public override void init()
	{
        SetParameter("send_type", "online");
		SetParameter("return_url", "http://shengpay.shengpay.com/return_url.php");
		SetParameter("notify_url", "http://shengpay.shengpay.com/notify_url.php");
        SetParameter("user_seller", "");
        SetParameter("SubmitTime", System.DateTime.Now.ToString("yyyyMMddHHmmss"));
        SetParameter("SPay_UserNumber", "");
        SetParameter("SPay_OrderNo","");
        // DateTime.Now is read a second time here, so this timestamp can be one second later than
        // SubmitTime if the clock ticks between the two calls.
        SetParameter("SPay_CreateTime", System.DateTime.Now.ToString("yyyyMMddHHmmss"));
        SetParameter("SPay_ExpireTime","30");
        SetParameter("SPay_PayChannel", "0");
        // Each of these settings is a format string whose {0} receives the Host setting. A missing
        // setting makes string.Format throw.
        SetParameter("SPay_BankCode",string.Format(System.Configuration.ConfigurationManager.AppSettings["SPay_BankCode"],System.Configuration.ConfigurationManager.AppSettings["Host"]));
        SetParameter("SPay_BankAccountType",string.Format(System.Configuration.ConfigurationManager.AppSettings["SPay_BankAccountType"],System.Configuration.ConfigurationManager.AppSettings["Host"]));
        SetParameter("SPay_PayerBankAccount","");
        SetParameter("SPay_CommodityName","充值");
        SetParameter("SPay_CommodityUrl","");
        SetParameter("SPay_InouPayto", "");
        SetParameter("SPay_Ext","web");
    }
	/// <summary>
	/// 创建MD5摘要,规则是:按固定顺序拼接参数值,最后拼接密钥。
	/// </summary>
	public override void CreateSign()
	{
        StringBuilder sb = new StringBuilder();
        // Values are joined with no separators, so the order of these calls alone fixes the signed
        // text; e.g. values A and 2.0 followed by key K give A2.0K.
        sb.Append(GetParameter("SPay_MerchantId"));
        sb.Append(GetParameter("SPay_Version"));
        sb.Append(GetParameter("SPay_VirtualUrl"));
        sb.Append(GetParameter("SPay_RedirectUrl"));
        sb.Append(GetParameter("SubmitTime"));
        sb.Append(GetParameter("SPay_UserNumber"));
        sb.Append(GetParameter("SPay_OrderNo"));
        sb.Append(GetParameter("SPay_CreateTime"));
        sb.Append(GetParameter("SPay_ExpireTime"));
        sb.Append(GetParameter("SPay_PayChannel"));
        sb.Append(GetParameter("SPay_PayLimit"));
        sb.Append(GetParameter("SPay_BankCode"));
        sb.Append(GetParameter("SPay_BankAccountType"));
        sb.Append(GetParameter("SPay_PayerBankAccount"));
        sb.Append(GetParameter("SPay_CommodityName"));
        sb.Append(GetParameter("SPay_CommodityUrl"));
        sb.Append(GetParameter("SPay_InouPayto"));
        sb.Append(GetKey);
        // Unlike the other handler, this digest is stored without lowercasing, in whatever case
        // MD5Util returns.
        string md5 = MD5Util.GetMD5(sb.ToString(), GetCharset());
        SetParameter("SPay_SignMsg", md5);

        // DebugInfo keeps the full signed text, key included, followed by the digest.
        this.DebugInfo = sb.ToString() + "\r\n md5=" + md5;
	}

    #endregion
}
