/*
 * Checks SendMessage's SMS and mail sending against local servers: SmsGateway on the port the
 * site's proxy sends gateway requests to, and an SMTP server process that stores each mail as a
 * file. Send switches the SMSType setting inside the ASP.NET domain before every call, so the
 * tests walk through gateways 1 to 3 and the unknown type 4. Results are compared either as the
 * returned value or as the operate exception's text.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using FennoNex.Common.FennoNexException;
using FennoNex.Common.Util;
using FennoNex.Stubs;
using Xunit;

namespace FennoNex.Common.Tests
{
    public class MessageTests
    {
        /// <summary>Sends with the SMSType setting switched in the site's configuration; gives the result or the exception's text.</summary>
        private static object Send(string smsType, string phone, string body)
        {
            // Runs in the site domain so that SendMessage reads that domain's configuration. The
            // three arguments travel as one string array because Get passes a single object.
            return AspNet.Get(args =>
            {
                var a = (string[])args;
                // The setting stays in the shared domain, so every call sets it before sending.
                ConfigurationManager.AppSettings.Set("SMSType", a[0]);
                try
                {
                    return new SendMessage().SendPhoneMsg(a[1], a[2]);
                }
                catch (FennoNexOperateException e)
                {
                    // The exception text, including its code, is returned so the assertions can
                    // compare it.
                    return e.ToString();
                }
            }, new[] { smsType, phone, body });
        }

        [Fact]
        public void SmsReachesEachGatewayWithTheWholeText()
        {
            // The port is the one the site's proxy setting points at. The id must match the site's
            // configuration for gateway 3 to accept.
            using (var gateway = new SmsGateway(48231, "YOUR_CONFIG_ID"))
            {
                Assert.Equal(true, Send("1", "13912345678", "A&B #1+2 ok"));
                Assert.Equal(true, Send("2", "13912345678", "二"));
                Assert.Equal(true, Send("3", "13912345678", "三"));
                // Each gateway receives the whole text with a bracketed prefix added. '&', '#' and
                // '+' arrive intact, which only happens if they were URL-encoded.
                Assert.Equal(new[] { "1 13912345678 【示例支付】A&B #1+2 ok", "2 13912345678 【示例支付】二", "3 13912345678 【示例支付】三" },
                    gateway.Sent.ConvertAll(m => m.Type + " " + m.Phone + " " + m.Text));
            }
        }

        [Fact]
        public void SmsRefusalsAndFailuresAreReported()
        {
            using (var gateway = new SmsGateway(48231, "OTHER_CONFIG_ID"))
            {
                // Gateways 1 and 2 refuse the malformed number, and gateway 3 refuses a
                // configuration id it does not own. Each refusal comes back as false, and nothing
                // is stored.
                Assert.Equal(false, Send("1", "12345", "text"));
                Assert.Equal(false, Send("2", "12345", "text"));
                Assert.Equal(false, Send("3", "13912345678", "text"));
                Assert.Empty(gateway.Sent);
                // An SMSType outside 1 to 3 raises the operate exception with the same code as an
                // unreachable gateway.
                Assert.Equal("短信发送异常__ExceptionCode=20027__", Send("4", "13912345678", "text"));
            }
            // After disposal nothing listens on the gateway port, so the send fails with that
            // exception.
            Assert.Equal("短信发送异常__ExceptionCode=20027__", Send("1", "13912345678", "gateway down"));
        }

        [Fact]
        public void MailGoesToTheConfiguredSmtpServer()
        {
            // A fresh directory for each run. The mailbox handler writes each message as a file
            // under its "new" subfolder.
            string dir = Path.Combine(Path.GetTempPath(), "fennonex-mail-" + Guid.NewGuid().ToString("N"));
            using (var smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:48232 -c aiosmtpd.handlers.Mailbox " + dir) { UseShellExecute = false }))
            {
                try
                {
                    // Polls for about ten seconds at most until the server accepts connections,
                    // and only then sends.
                    for (int i = 0; !Listening(48232); i++)
                    {
                        Assert.True(i < 100, "the SMTP server did not start");
                        System.Threading.Thread.Sleep(100);
                    }
                    AspNet.Run(_ => new SendMessage().SendEmailMsg("buyer@shop.test", "Your order 1001 has shipped."));
                    // The From address comes from the site's configuration rather than from the
                    // call.
                    string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(dir, "new"))[0]);
                    Assert.Contains("From: shop@shop.test", mail);
                    Assert.Contains("To: buyer@shop.test", mail);
                    Assert.Contains("Your order 1001 has shipped.", mail);
                }
                finally
                {
                    // Killed in finally, so a failed assertion does not leave the server running.
                    smtp.Kill();
                }
            }
        }

        private static bool Listening(int port)
        {
            try
            {
                // A successful connect means the port accepts connections; the client is closed at
                // once.
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
