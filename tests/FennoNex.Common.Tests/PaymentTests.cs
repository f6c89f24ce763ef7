/*
 * Drives each payment gateway handler inside a simulated request from AspNet.Run: request handlers
 * get init, SetParameter and GetKey before GetRequestURL, and response handlers get a query string
 * or form and answer SignValidation. Each request test recomputes the expected MD5 sign from the
 * exact string the gateway signs, which pins field order, separators and the key suffix. Each
 * notify test signs a field set, expects it to pass, then changes one value and expects rejection.
 */
using System;
using System.Web;
using FennoNex.Common.Util;
using Xunit;

namespace FennoNex.Common.Tests
{
    public class PaymentTests
    {
        [Fact]
        public void TenpayRequestUrlCarriesEveryParameterAndItsSign()
        {
            AspNet.Run(_ =>
            {
                // A zone where it is afternoon now, so that a 12-hour timestamp shows.
                int offset = (15 - DateTime.UtcNow.Hour + 36) % 24 - 10;
                // Etc/GMT names invert the sign, so an offset east of UTC is written Etc/GMT-n;
                // ClearCachedData makes TimeZoneInfo.Local read the new TZ.
                Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
                TimeZoneInfo.ClearCachedData();
                var handler = new TenpayRequestHandler(AspNet.Request(""));
                // Fields the test never sets, such as requestType, timestamp, spname, fee_type and
                // return_url, come from the handler and appear in both the URL and the sign.
                handler.init();
                handler.SetParameter("subject", "book & pen");
                handler.SetParameter("out_trade_no", "1001");
                handler.SetParameter("total_fee", "100");
                handler.SetParameter("bargainor_id", "1900000109");
                handler.GetKey = ConfigHelper.TenpayKey;
                string url = handler.GetRequestURL();

                Assert.StartsWith("https://wap.tenpay.com/cgi-bin/wappayv2.0/wappay_init.cgi?", url);
                var query = HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?')));
                // The parameters set here, the handler's own fields and sign make 17; adding or
                // dropping a field changes the count.
                Assert.Equal(17, query.Count);
                Assert.Equal("book & pen", query["subject"]);
                string timestamp = query["timestamp"];
                // At 17:00 an hh rendering gives 05, which HH parses as 5 a.m., outside the last
                // minute.
                Assert.InRange(DateTime.ParseExact(timestamp, "yyyyMMddHHmmss", null), DateTime.Now.AddMinutes(-1), DateTime.Now);
                Assert.True(DateTime.Now.Hour >= 12);
                // Fields are signed in the gateway's order, not sorted, with empty values kept,
                // the subject unencoded and &key= last.
                Assert.Equal(AspNet.Md5("requestType=1&timestamp=" + timestamp + "&spname=&subject=book & pen&bargainor_id=1900000109"
                    + "&fee_type=1&out_trade_no=1001&total_fee=100&return_url=&key=tenpay-test-key"), query["sign"]);
            });
        }

        [Fact]
        public void TenpayNotifyValidatesItsSignAndRefusesAChangedField()
        {
            AspNet.Run(_ =>
            {
                // The trailing & lets key= follow directly; trade_state and sign sit outside the
                // hash.
                string fields = "spid=&trade_mode=1&transaction_id=42&pay_time=20261214100000&sp_order_no=1001&total_fee=100&fee_type=1&bargainor_id=1900000109&";
                string query = fields + "trade_state=0&sign=" + AspNet.Md5(fields + "key=tenpay-test-key").ToLower();
                var notify = new TenpayResponseHandler(AspNet.Request(query)) { GetKey = ConfigHelper.TenpayKey };
                Assert.True(notify.SignValidation());
                notify = new TenpayResponseHandler(AspNet.Request(query.Replace("total_fee=100", "total_fee=1"))) { GetKey = ConfigHelper.TenpayKey };
                Assert.False(notify.SignValidation());
            });
        }

        [Fact]
        public void GopayRequestUrlCarriesCallbackAndSignMsg()
        {
            AspNet.Run(_ =>
            {
                var handler = new GopayRequestHandler(AspNet.Request(""));
                handler.init();
                handler.SetParameter("MerUserName", "alice");
                handler.SetParameter("MerOrderNum", "2002");
                handler.SetParameter("OrderAmount", "9.90");
                handler.SetParameter("CommodityName", "pen");
                handler.SetParameter("CommodityPrice", "9.90");
                handler.GetKey = "gopay-key";
                var query = HttpUtility.ParseQueryString(new Uri(handler.GetRequestURL()).Query);

                Assert.Equal("http://shop.test/gopay/notify.aspx", query["RUrl"]);
                // Tagged values are signed in a fixed order, including empty optional tags and the
                // values the handler fills in, with the key as the last tag; the sign is
                // lower-case.
                Assert.Equal(AspNet.Md5("<MerUserName>alice</MerUserName><MerOrderNum>2002</MerOrderNum><CurType>156</CurType>"
                    + "<OrderAmount>9.90</OrderAmount><CommodityName>pen</CommodityName><CommodityExplain></CommodityExplain>"
                    + "<MerType>1</MerType><CommodityNum>1</CommodityNum><CommodityPrice>9.90</CommodityPrice><PayExpDate></PayExpDate>"
                    + "<SandPayExpDate></SandPayExpDate><MerRemark1></MerRemark1><MerRemark2></MerRemark2><Key>gopay-key</Key>").ToLower(), query["SignMsg"]);
            });
        }

        [Fact]
        public void GopayNotifyValidatesGetAndPost()
        {
            AspNet.Run(_ =>
            {
                string fields = "v_oid=2002&v_pmode=bank&v_pstatus=20&v_pstring=ok&v_amount=9.90&v_moneytype=0&remark2=&v_md5info=x&remark1=&v_idx=&pathUser=&orderid=7&v_isUseGoPayCode=0&";
                // Here the key carries a trailing &, and v_md5str itself is left out of the hash.
                string signed = fields + "v_md5str=" + AspNet.Md5(fields + "key=gopay-key&").ToLower();
                // The same fields arrive once as a query string and once as a form body; both must
                // validate.
                Assert.True(new GopayResponseHandler(AspNet.Request(signed)) { GetKey = "gopay-key" }.SignValidation());
                Assert.True(new GopayResponseHandler(AspNet.Request("", signed)) { GetKey = "gopay-key" }.SignValidation());
                Assert.False(new GopayResponseHandler(AspNet.Request("", signed.Replace("9.90", "0.01"))) { GetKey = "gopay-key" }.SignValidation());
            });
        }

        [Fact]
        public void ShengPayRequestUrlCarriesBankSettingsAndSignMsg()
        {
            AspNet.Run(_ =>
            {
                var handler = new ShengPayRequestHandler(AspNet.Request(""));
                handler.init();
                handler.SetParameter("SPay_MerchantId", "M1");
                handler.SetParameter("SPay_Version", "3.0");
                handler.SetParameter("SPay_OrderNo", "3003");
                handler.GetKey = ConfigHelper.ShengpayKey;
                var query = HttpUtility.ParseQueryString(new Uri(handler.GetRequestURL()).Query);

                Assert.Equal("ICBC-pay.shop.test", query["SPay_BankCode"]);
                // Values are joined with no names or separators; SubmitTime and SPay_CreateTime
                // are read back from the URL because the handler stamps them while building it.
                Assert.Equal(AspNet.Md5("M13.0" + query["SubmitTime"] + "3003" + query["SPay_CreateTime"] + "300ICBC-pay.shop.testPC-pay.shop.test充值shengpay-test-key"),
                    query["SPay_SignMsg"]);
            });
        }

        [Fact]
        public void ShengPayNotifyValidatesHmac()
        {
            AspNet.Run(_ =>
            {
                // The hmac hashes the field values in order plus the key; replacing =01 changes
                // tranStatus and must fail.
                string query = "memberCode=M1&signType=MD5&orderNo=3003&tranAmt=10.00&tranStatus=01&hmac=" + AspNet.Md5("M1MD5300310.0001shengpay-test-key");
                Assert.True(new ShengPayResponseHandler(AspNet.Request(query)) { GetKey = ConfigHelper.ShengpayKey }.SignValidation());
                Assert.False(new ShengPayResponseHandler(AspNet.Request(query.Replace("=01", "=00"))) { GetKey = ConfigHelper.ShengpayKey }.SignValidation());
            });
        }

        [Fact]
        public void AlipayWithdrawNotifyValidatesSortedFormAndAnswers()
        {
            AspNet.Run(_ =>
            {
                // The sign covers fields sorted by name, skipping the empty b, sign and sign_type,
                // joined with & and followed by the key with no separator.
                string form = "c=3&b=&a=1&sign_type=MD5&sign=" + AspNet.Md5("a=1&c=3alipay-key").ToLower();
                Assert.False(new AlipayWithdrawResponseHandler(AspNet.Request("", form.Replace("a=1", "a=2"))) { GetKey = "alipay-key" }.SignValidation());
                var notify = new AlipayWithdrawResponseHandler(AspNet.Request("", form)) { GetKey = "alipay-key" };
                Assert.True(notify.SignValidation());
                // DoShow writes into the response buffer, so the text shows in AspNet.Output only
                // after the flush.
                notify.DoShow("success");
                HttpContext.Current.Response.Flush(); // as the server does at the end of the request
                Assert.Equal("success", AspNet.Output.ToString());
                // A_c sorts ahead of a and b, so ordering is by character code, upper case first.
                string mixed = "b=2&A_c=3&a=1&sign=" + AspNet.Md5("A_c=3&a=1&b=2alipay-key").ToLower();
                Assert.True(new AlipayWithdrawResponseHandler(AspNet.Request("", mixed)) { GetKey = "alipay-key" }.SignValidation());
            });
        }

        [Fact]
        public void ConfigHelperReadsEachSwitchAndKeyUnderItsOwnName()
        {
            AspNet.Run(_ =>
            {
                Assert.True(ConfigHelper.IsTenpayMaintain);
                Assert.True(ConfigHelper.IsAlipayMaintain);
                Assert.False(ConfigHelper.IsGopayMaintain);
                Assert.False(ConfigHelper.IsShengpayMaintain); // "yes" is no boolean text
                Assert.False(ConfigHelper.IsNormalWithdrawMaintain); // missing
                Assert.Equal("tenpay-test-key", ConfigHelper.TenpayKey);
                Assert.Equal("shop.test", ConfigHelper.EnvironmentHostName);
                Assert.Equal("", ConfigHelper.RunEnvironment);
                Assert.Equal(new[] { "00-11", "22-33" }, ConfigHelper.WhiteMacAddressArr);
            });
        }
    }
}
