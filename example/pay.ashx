<%@ WebHandler Language="C#" Class="Pay" %>
using System.Web;
using FennoNex.Common.Util;

// Builds the Tenpay pay request for out_trade_no, total_fee and subject and writes its URL.
public class Pay : IHttpHandler
{
    public bool IsReusable { get { return false; } }

    public void ProcessRequest(HttpContext context)
    {
        if (ConfigHelper.IsTenpayMaintain)
        {
            context.Response.Write("Tenpay is under maintenance.");
            return;
        }
        TenpayRequestHandler handler = new TenpayRequestHandler(context);
        handler.init();
        handler.SetParameter("out_trade_no", context.Request.QueryString["out_trade_no"]);
        handler.SetParameter("total_fee", context.Request.QueryString["total_fee"]);
        handler.SetParameter("subject", context.Request.QueryString["subject"]);
        handler.GetKey = ConfigHelper.TenpayKey;
        context.Response.Write(handler.GetRequestURL());
    }
}
