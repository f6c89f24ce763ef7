/*
 * Sends mail through SmtpClient and text messages through one of three HTTP gateways chosen by the
 * SMSType setting. SendPhoneMsg builds a GET URL for the chosen gateway, reads the reply body and
 * judges success by rules specific to that gateway.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Web;
using FennoNex.Common.FennoNexException;
using FennoNex.Framework.Common;

namespace FennoNex.Common.Util
{
    /// <summary>
    /// 发送短息类
    /// </summary>
    public class SendMessage
    {
        /// <summary>
        /// 发送邮件信息
        /// </summary>
        /// <param name="email"></param>
        /// <param name="body"></param>
        public void SendEmailMsg(string email, string body)
        {
            // 发件人、SMTP服务器和端口取自配置文件的mailSettings
            using (SmtpClient client = new SmtpClient())
            using (MailMessage message = new MailMessage())
            {
                // Only the recipient and body are set, so the subject stays empty; exceptions from
                // Send reach the caller unchanged.
                message.To.Add(email);
                message.Body = body;
                client.Send(message);
            }
        }

        /// <summary>
        /// 发送短信息,调用了短信网关
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="body"></param>
        public bool SendPhoneMsg(string phone, string body)
        {
            int smsType = ConvertHelper.ToInt32(ConfigurationManager.AppSettings["SMSType"]);
            string url = "";

            bool result = false;
            // Both the prefixed message and the phone number are URL-encoded because they are
            // appended directly into the query string.
            string content = HttpUtility.UrlEncode("【示例支付】" + body);
            string cell = HttpUtility.UrlEncode(phone);
            try
            {
                // An SMSType outside 1 to 3 leaves url empty, so creating the request throws and
                // ends in the exception below.
                switch (smsType)
                {
                    case 1:
                        url = "http://www.900sms.com/smssender.aspx?key=YOUR_SMS_KEY&taskname=sms_send&smsid=YOUR_SMS_ID&cell=" + cell + "&smscontent=" + content;
                        break;
                    case 2:
                        url = "http://203.0.113.10/?M=Buss&F=SmsServer&SmsUser=YOUR_SMS_USER&SmsPswd=YOUR_SMS_PASSWORD&SmsPhone=" + cell + "&SmsInfo=" + content;
                        break;
                    case 3:
                        url = "http://10.2.112.183/Service.asmx/SendMessage?userkey=YOUR_USER_KEY&configid=YOUR_CONFIG_ID&to=" + cell + "&message=" + content;
                        break;
                }
                //httpwebrequest发起请求

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader content_reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    // From here on, the url variable holds the response text.
                    url = content_reader.ReadToEnd();
                }
                switch (smsType)
                {
                    case 1:
                        DataSet SmsDataSet = new DataSet();
                        // A leading byte-order mark is stripped before the reply is read as XML.
                        // Success requires resultcode 0 in the first row, and a reply with no rows
                        // leaves the result false.
                        SmsDataSet.ReadXml(new StringReader(url.Replace("\ufeff", "")));
                        if (SmsDataSet.Tables.Count > 0 && SmsDataSet.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToInt32(SmsDataSet.Tables[0].Rows[0]["resultcode"]).Equals(0))
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }

                        break;
                    case 2:
                        // Splits on the full-width comma and checks the second piece for 成功. A
                        // reply without that comma throws IndexOutOfRangeException, which becomes
                        // the exception below.
                        string[] strs = url.Split('，');                       
                        if (strs[1].Contains("成功"))
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                        break;
                    case 3:
                        // Any reply that lacks this one error text counts as success.
                        result = !url.Contains("指定的模版ID不归属当前用户");
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                // Every failure, whether network, parsing or index, is rethrown with the
                // NetworkAnomaly code. So false is returned only when a reply was parsed and
                // judged unsuccessful.
                throw new FennoNexOperateException("短信发送异常", FennoNexCustomerExceptionCode.NetworkAnomaly);
            }
            return result;
        }
    }
}
