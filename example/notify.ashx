<%@ WebHandler Language="C#" Class="Notify" %>
using System.Web;
using FennoNex.Common.Util;

// Checks a Tenpay notify and answers success or fail.
public class Notify : IHttpHandler
{
    public bool IsReusable { get { return false; } }

    public void ProcessRequest(HttpContext context)
    {
        TenpayResponseHandler handler = new TenpayResponseHandler(context);
        handler.GetKey = ConfigHelper.TenpayKey;
        handler.DoShow(handler.SignValidation() ? "success" : "fail");
    }
}
