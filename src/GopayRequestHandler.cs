/*
 * Prepares the fields of a payment gateway request and signs them with MD5. The constructor sets
 * the gateway address, and init fills the request fields with fixed defaults or empty strings.
 * CreateSign reads values back through GetParameter, so any field changed after init, such as
 * MerOrderNum or OrderAmount, must be changed before CreateSign is called. The signature covers a
 * fixed subset of fields wrapped in XML-like tags in a set order and ending with the key. The
 * digest is stored in SignMsg.
 */
using FennoNex.Common.Util;
using System;
using System.Text;
using System.Web;
using System.Configuration;

/// <summary>
/// 支付请求处理程序
/// </summary>
public class GopayRequestHandler : RequestHandler
{
	#region 构造函数

	/**
	* 初始化函数。
	*/

	public GopayRequestHandler(HttpContext context) : base(context)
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
        SetParameter("OrderType","6000602");
        SetParameter("Version","V3.0");
        SetParameter("CharSet","UTF-8");
        SetParameter("Language","1");
        SetParameter("CurType","156");

		SetParameter("MerUserName","");
		SetParameter("MerOrderNum","");
		SetParameter("OrderAmount","");

        SetParameter("PayType","1");
        SetParameter("BankCode","ALL");

		SetParameter("BUrl","http://www.merchant.example/gopay/return.aspx");
        // The configured setting is a format string whose {0} placeholder receives the host name
        // from ConfigHelper. A missing setting makes string.Format throw ArgumentNullException.
        SetParameter("RUrl",string.Format(System.Configuration.ConfigurationManager.AppSettings["SPayCallBackUrl"],ConfigHelper.EnvironmentHostName));

		SetParameter("CommodityName","");
		SetParameter("MerchantId","YOUR_MERCHANT_ID");
		SetParameter("CommodityExplain","");
        SetParameter("EncodeType","1");
        SetParameter("CommodityNum","1");
        SetParameter("MerType","1");
        SetParameter("GatewayType","0");
        SetParameter("SignType","MD5");
        SetParameter("extension","");
        SetParameter("pt_username","");
        SetParameter("MerRemark1","");
        SetParameter("IsRepeat","0");
        // Starts empty and is filled by CreateSign.
        SetParameter("SignMsg","");
	}

    public override void CreateSign()
	{
string merUserName = this.GetParameter("MerUserName");
string merOrderNum = this.GetParameter("MerOrderNum");    
string curType = this.GetParameter("CurType");
string orderAmount = this.GetParameter("OrderAmount");
string commodityName = this.GetParameter("CommodityName");
string commodityExplain = this.GetParameter("CommodityExplain");
string commodityNum = this.GetParameter("CommodityNum");
string commodityPrice = this.GetParameter("CommodityPrice");
string merType = this.GetParameter("MerType");
string merRemark1 = this.GetParameter("MerRemark1");

    StringBuilder sb = new StringBuilder();
    // Values are inserted raw, with no escaping, in the tag order below. Reordering, renaming or
    // adding a tag changes the digest; e.g. MerUserName u1 gives <MerUserName>u1</MerUserName>.
    sb.Append("<MerUserName>"+merUserName+"</MerUserName>");
    sb.Append("<MerOrderNum>"+merOrderNum+"</MerOrderNum>");
    sb.Append("<CurType>"+curType+"</CurType>");
    sb.Append("<OrderAmount>"+orderAmount+"</OrderAmount>");
    sb.Append("<CommodityName>"+commodityName+"</CommodityName>");
    sb.Append("<CommodityExplain>"+commodityExplain+"</CommodityExplain>");
    sb.Append("<MerType>"+merType+"</MerType>");
    sb.Append("<CommodityNum>"+commodityNum+"</CommodityNum>");
    sb.Append("<CommodityPrice>"+commodityPrice+"</CommodityPrice>");
    // PayExpDate, SandPayExpDate and MerRemark2 are always signed as empty elements, whatever
    // those parameters hold.
    sb.Append("<PayExpDate></PayExpDate>");
    sb.Append("<SandPayExpDate></SandPayExpDate>");
    sb.Append("<MerRemark1>"+merRemark1+"</MerRemark1>");
    sb.Append("<MerRemark2></MerRemark2>");
    // The key appears only inside the signed text; it is not set as a parameter here.
    sb.Append("<Key>"+this.GetKey+"</Key>");


     string param = sb.ToString();
        // The charset comes from GetCharset, and the digest is lowercased before it is stored.
        string sign = MD5Util.GetMD5(param,this.GetCharset()).ToLower();
        SetParameter("SignMsg",sign);
// DebugInfo keeps the full signed text, key included.
this.DebugInfo = sb.ToString() + " =>  MD5 =  " + sign; 
	}

    #endregion
}
