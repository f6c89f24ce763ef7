/*
 * Subclass of ResponseHandler that only passes the HttpContext to the base constructor and
 * overrides nothing.
 */
using System.Web;
using System.Web.Security;
using System.Security.Cryptography;
using FennoNex.Common.Util;

public class AlipayWithdrawResponseHandler : ResponseHandler
{

    public AlipayWithdrawResponseHandler(HttpContext context)
        : base(context)
    {
    }
}
