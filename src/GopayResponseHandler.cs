/*
 * Checks the signature on a payment notification. SignValidation reads the returned fields through
 * the inherited GetParameter and joins them in a fixed order as name=value& pairs, ending with
 * key=GetKey&. It hashes that text with MD5Util.GetMD5 in the charset from GetCharset and compares
 * the lower-case result with v_md5str. The computed sign is also stored as the md5encripyvalue
 * parameter, and the hashed text with its result goes to DebugInfo.
 */
using System;
using System.Text;
using System.Web;
using FennoNex.Common.Util;

public class GopayResponseHandler : ResponseHandler
{
	public GopayResponseHandler(HttpContext context):base(context)
	{
		
	}
	
	/// <summary>
	/// 判断签名及加密签名
	/// </summary>
	/// <returns>boolean</returns>
	public override bool SignValidation()
	{
		
		String v_oid = GetParameter("v_oid");    // 商户系统订单号
		String v_pmode = GetParameter("v_pmode");	 // 支付方式中文描述	
		String v_pstatus = GetParameter("v_pstatus");    //支付状态
		String v_pstring = GetParameter("v_pstring");    //支付状态描述
		String v_amount = GetParameter("v_amount"); //  订单实际支付金额
		String v_moneytype = GetParameter("v_moneytype"); //    订单实际支付币种
		String v_md5info = GetParameter("v_md5info");
		String remark1 = GetParameter("remark1"); //    备用字段1
		String remark2 = GetParameter("remark2"); //    备用字段2
		String v_idx = GetParameter("v_idx");		//商户自定义字段
		String pathUser = GetParameter("pathUser");
		String orderid = GetParameter("orderid");
		String v_isUseGoPayCode = GetParameter("v_isUseGoPayCode");
		String v_md5str = GetParameter("v_md5str");	//签名值

		StringBuilder md5src = new StringBuilder();      
		// Unlike SignUtils, the fields are not sorted: the order is fixed, with remark2 placed
		// before v_md5info and remark1. Every field is included even when empty, and v_md5str
		// itself is left out.
		md5src.Append("v_oid=" + v_oid + "&");
		md5src.Append("v_pmode=" + v_pmode + "&");
		md5src.Append("v_pstatus=" + v_pstatus + "&");
		md5src.Append("v_pstring=" + v_pstring + "&");
		md5src.Append("v_amount=" + v_amount + "&");
		md5src.Append("v_moneytype=" + v_moneytype + "&");
		md5src.Append("remark2=" + remark2 + "&");
		md5src.Append("v_md5info=" + v_md5info + "&");
		md5src.Append("remark1=" + remark1 + "&");
		md5src.Append("v_idx=" + v_idx + "&");
		md5src.Append("pathUser=" + pathUser + "&");
		md5src.Append("orderid=" + orderid + "&");
		md5src.Append("v_isUseGoPayCode=" + v_isUseGoPayCode + "&");
		// The key goes in as a "key=" pair with a trailing "&", whereas SignUtils appends the bare
		// key.
		md5src.Append("key=" + this.GetKey + "&");

		String sign = MD5Util.GetMD5(md5src.ToString(), GetCharset()).ToLower();
        this.SetParameter("md5encripyvalue", sign);
		DebugInfo = md5src.ToString() + " => md5value = " + sign;
        // The sign is lower-cased and compared exactly, so v_md5str must be lower-case hex. A null
        // v_md5str fails.
        return FixedTimeEquals(v_md5str, sign);
	}

	/// <summary>
	/// Same comparison as in SignUtils: any length or character difference makes diff non-zero, and
	/// the loop runs over the shared length wherever the first mismatch falls.
	/// </summary>
	private static bool FixedTimeEquals(string a, string b)
	{
		if (a == null || b == null)
		{
			return false;
		}
		int diff = a.Length ^ b.Length;
		for (int i = 0; i < a.Length && i < b.Length; i++)
		{
			diff |= a[i] ^ b[i];
		}
		return diff == 0;
	}
}
