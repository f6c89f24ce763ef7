// Stand-in for the three SMS gateways that SendMessage calls (SMSType 1, 2 and 3), which can't be had here.
// A small HTTP server on this machine: the site's defaultProxy points every gateway request at it. It reads
// the number and the text from each gateway's own parameters, keeps each message it accepts and answers in
// the form that gateway answers.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace FennoNex.Stubs
{
    public class SmsGateway : IDisposable
    {
        public class Message
        {
            public int Type;
            public string Phone;
            public string Text;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly string configId;

        /// <summary>The messages accepted, decoded.</summary>
        public readonly List<Message> Sent = new List<Message>();

        public SmsGateway(int port, string configId)
        {
            this.configId = configId;
            listener.Prefixes.Add("http://+:" + port + "/");
            listener.Start();
            listener.BeginGetContext(Serve, null);
        }

        private void Serve(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(ar);
                listener.BeginGetContext(Serve, null);
            }
            catch (Exception)
            {
                return; // stopped
            }
            var query = HttpUtility.ParseQueryString(context.Request.Url.Query, Encoding.UTF8);
            string reply;
            if (query["smscontent"] != null)
            {
                reply = "<?xml version=\"1.0\" encoding=\"utf-8\"?><response><result><resultcode>"
                    + (Accept(1, query["cell"], query["smscontent"]) ? "0" : "1") + "</resultcode></result></response>";
            }
            else if (query["SmsInfo"] != null)
            {
                reply = "提交结果，" + (Accept(2, query["SmsPhone"], query["SmsInfo"]) ? "成功" : "失败");
            }
            else if (query["configid"] != configId)
            {
                reply = "指定的模版ID不归属当前用户";
            }
            else
            {
                Accept(3, query["to"], query["message"]);
                reply = "发送成功";
            }
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private bool Accept(int type, string phone, string text)
        {
            if (type != 3 && (phone == null || !Regex.IsMatch(phone, "^1[3-9][0-9]{9}$") || string.IsNullOrEmpty(text)))
            {
                return false;
            }
            lock (Sent)
            {
                Sent.Add(new Message { Type = type, Phone = phone, Text = text });
            }
            return true;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
