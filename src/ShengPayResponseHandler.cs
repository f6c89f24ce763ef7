/*
 * Checks a callback's MD5 signature. SignValidation joins a fixed list of parameters in order
 * without separators, appends GetKey and hashes the text with MD5Util in the response charset. It
 * then compares the result with the hmac parameter. As side effects, it stores the computed hash
 * under the bindingCard parameter and writes the signed text and hash to DebugInfo. Parameter
 * access, key and charset come from ResponseHandler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using System.Text;
using FennoNex.Common.Util;

public class ShengPayResponseHandler : ResponseHandler
{

    public ShengPayResponseHandler(HttpContext context)
        : base(context)
    {
    }
    //MD5签名验证
    public override bool SignValidation()
    {
        string hmac = GetParameter("hmac");
        // The order of the appended fields is fixed; changing it, or adding a separator, changes
        // the hash.
        StringBuilder sb = new StringBuilder();
        sb.Append(GetParameter("memberCode"));
        sb.Append(GetParameter("signType"));
        sb.Append(GetParameter("orderNo"));
        sb.Append(GetParameter("summary"));
        sb.Append(GetParameter("purchaser"));
        sb.Append(GetParameter("receiver"));
        sb.Append(GetParameter("tranAmt"));
        sb.Append(GetParameter("chargeAmt"));
        sb.Append(GetParameter("transDate"));
        sb.Append(GetParameter("sendTime"));
        sb.Append(GetParameter("tranStatus"));
        sb.Append(GetParameter("sendCount"));
        sb.Append(GetParameter("exchangeDate"));
        sb.Append(GetParameter("notificationType"));
        sb.Append(GetParameter("uniqueId"));
        sb.Append(GetParameter("sendIp"));
        sb.Append(GetParameter("rebJsonData"));
        sb.Append(GetParameter("bankSn"));
        sb.Append(GetParameter("orgTransDate"));
        sb.Append(GetKey);

        string md5Sign = MD5Util.GetMD5(sb.ToString(), GetCharset());
        // Overwrites any bindingCard value with the computed hash, whether or not the check
        // passes.
        SetParameter("bindingCard", md5Sign);
        DebugInfo = sb.ToString() + "\n" + "md5签名:" + md5Sign;
        // The comparison is ordinal and case-sensitive, so hmac must use the same letter case as
        // MD5Util's output.
        return hmac.Equals(md5Sign);
    }
}
