/*
 * Checks a callback's MD5 signature. SignValidation builds name=value pairs for eight parameters
 * joined by "&" and appends key=GetKey. It hashes that text with MD5Util in the response charset
 * and compares the result with the upper-cased sign parameter. DebugInfo receives the signed text,
 * the computed hash and the received sign. Parameter access, key and charset come from
 * ResponseHandler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using System.Text;
using FennoNex.Common.Util;

public class TenpayResponseHandler : ResponseHandler
{

    public TenpayResponseHandler(HttpContext context)
        : base(context)
    {
    }
    
    //MD5签名验证
    public override bool SignValidation()
    {
        string spid = GetParameter("spid");
        string trade_mode = GetParameter("trade_mode");
        string transaction_id = GetParameter("transaction_id");
        string pay_time = GetParameter("pay_time");
        string sp_order_no = GetParameter("sp_order_no");
        string total_fee = GetParameter("total_fee");
        string fee_type = GetParameter("fee_type");
        string bargainor_id = GetParameter("bargainor_id");
        // The received sign is upper-cased but the computed hash is not, so they match only when
        // MD5Util returns upper-case hex.
        string sign = GetParameter("sign").ToUpper();
        string key = GetKey;

        // Builds, for example, "spid=1&trade_mode=...&bargainor_id=...&key=K"; empty values still
        // yield "name=" pairs in this fixed order.
        StringBuilder sb = new StringBuilder();
        sb.Append("spid" + "=" + spid + "&");
        sb.Append("trade_mode" + "=" + trade_mode + "&");
        sb.Append("transaction_id" + "=" + transaction_id + "&");
        sb.Append("pay_time" + "=" + pay_time + "&");
        sb.Append("sp_order_no" + "=" + sp_order_no + "&");
        sb.Append("total_fee" + "=" + total_fee + "&");
        sb.Append("fee_type" + "=" + fee_type + "&");
        sb.Append("bargainor_id" + "=" + bargainor_id + "&");

        sb.Append("key" + "=" + key);
        string md5Sign = MD5Util.GetMD5(sb.ToString(), GetCharset());
        DebugInfo = sb.ToString() + "\n" + "md5签名:" + md5Sign + "&tenpaysign=" + sign;
        // Ordinal comparison of the computed hash with the upper-cased received sign.
        return md5Sign.Equals(sign);
    }
}
