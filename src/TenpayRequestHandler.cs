/*
 * Builds a Tenpay WAP payment request on top of RequestHandler: the constructor sets the gateway
 * URL, init fills default parameters, and CreateSign derives an MD5 sign from selected parameters
 * plus the key. CreateSign reads values that init sets, so init comes first.
 */
using System;
using System.Text;
using System.Web;
using System.Security.Cryptography;
using FennoNex.Common.Util;

public class TenpayRequestHandler : RequestHandler
{
    public TenpayRequestHandler(System.Web.HttpContext context) : base(context)
    {
        //获取入口地址,不包含参数值
        this.GetUrl = "https://wap.tenpay.com/cgi-bin/wappayv2.0/wappay_init.cgi";
    }

    /**
    *初始化函数。
    */
    public override void init()
    {
     
        //设置package的默认值
        SetParameter("requestType", "1");
        // Local time as yyyyMMddHHmmss, fixed when init runs and included in the signed text.
        SetParameter("timestamp",DateTime.Now.ToString("yyyyMMddHHmmss"));
        SetParameter("uid", "");
        SetParameter("subject", "");    //商品名称，必填
        SetParameter("body", "");       //商品描述, 自定义项
        SetParameter("price", "");      //商品总金额,以分为单位，必填
        SetParameter("payment_type", "1");// 目前只支持即时到帐功能
        SetParameter("bargainor_id", "");
        SetParameter("spid", "");
        SetParameter("noturl", "");     //通知URL ,必填
        SetParameter("return_url", "");  //返回URL ,自定义项
        SetParameter("fee_type", "1");
        SetParameter("input_charset", "UTF-8");
        SetParameter("spbill_create_ip", "");
    }


    /**
     * 创建签名SIGN
     */
    public override void CreateSign()
    {
        string requestType= GetParameter("requestType");
        string timestamp = GetParameter("timestamp");
        // spname, out_trade_no and total_fee are not among init's defaults, so their values must
        // come from parameters set elsewhere before signing.
        string spname= GetParameter("spname");
        string subject= GetParameter("subject");
        string bargainor_id=  GetParameter("bargainor_id");
        string fee_type = GetParameter("fee_type");
        string out_trade_no= GetParameter("out_trade_no");
        string total_fee = GetParameter("total_fee");
        string return_url= GetParameter("return_url");
        string spbill_create_ip = GetParameter("spbill_create_ip");
        StringBuilder sb = new StringBuilder();

        sb.Append("requestType=" + requestType + "&");
        sb.Append("timestamp=" + timestamp + "&");
        sb.Append("spname=" + spname + "&");
        sb.Append("subject=" + subject + "&");
        sb.Append("bargainor_id=" + bargainor_id + "&");
        sb.Append("fee_type=" + fee_type + "&");
        sb.Append("out_trade_no=" + out_trade_no + "&");
        sb.Append("total_fee=" + total_fee + "&");
        sb.Append("return_url=" + return_url + "&");
        // Empty fields still appear as "name=&", except spbill_create_ip, which is left out
        // entirely when empty; the field order and this omission rule are part of the signed text,
        // so changing either changes the sign.
        if (!string.IsNullOrEmpty(spbill_create_ip))
        {
            sb.Append("spbill_create_ip=" + spbill_create_ip + "&");
        }
        string signSource = sb.ToString();
        sb.Append("key=" + this.GetKey);


        // Hashes the text with the key appended, encoded in the handler's charset.
        string sign = MD5Util.GetMD5(sb.ToString(), GetCharset());
        //debug信息

        this.SetParameter("sign", sign);


        // DebugInfo gets the signed text with the key replaced by asterisks, followed by the
        // resulting sign.
        this.DebugInfo = signSource + "key=******" + " => sign:" + sign;
    }
}
