/*
 * Pins how SignUtils builds and checks MD5 signs over parameter sets, URLs and raw bodies, how it
 * flattens an object into name/value pairs, and what each MD5Util helper returns. Most tests run
 * inside AspNet.Run and set the static SignUtils.ClientKey first, because the key-less overloads
 * sign with it.
 */
using System.Collections.Generic;
using System.Text;
using FennoNex.Common.Util;
using Xunit;

namespace FennoNex.Common.Tests
{
    public class SignTests
    {
        [Fact]
        public void SignedParasCarryTheirSignAndPassTheServiceCheck()
        {
            AspNet.Run(_ =>
            {
                SignUtils.ClientKey = "service-key";
                var paras = new Dictionary<string, string> { { "b", "2" }, { "a", "1" }, { "C", "3" }, { "empty", "" }, { "key", "k" } };
                // Names sort with upper case first, entries with empty values or named key are
                // dropped, and the key follows the last pair with no separator.
                Assert.Equal("C=3&a=1&b=2service-key", SignUtils.GetSignedParasStringBuilder(paras, "service-key").ToString());
                var signed = SignUtils.GetSignedParas(paras);
                Assert.Equal(AspNet.Md5("C=3&a=1&b=2service-key").ToLower(), signed["sign"]);
                Assert.True(SignUtils.SignValidation(new Dictionary<string, string> { { "a", "1" }, { "C", "3" }, { "b", "2" } }, signed["sign"]));
                Assert.True(SignUtils.SignValidation(signed, signed["sign"]));
                // A jtnid entry, like sign itself, is left out when the check rebuilds the sign,
                // so adding it keeps the sign valid.
                signed["jtnid"] = "left out";
                Assert.True(SignUtils.SignValidation(signed, signed["sign"]));
                signed["b"] = "3";
                Assert.False(SignUtils.SignValidation(signed, signed["sign"]));
                Assert.False(SignUtils.SignValidation(signed, null));
            });
        }

        [Fact]
        public void SignedUrlIsSortedEncodedAndSigned()
        {
            SignUtils.ClientKey = "client-key";
            string url = SignUtils.GetSignedUrl(new Dictionary<string, string> { { "name", "张 三" }, { "id", "7" } }, "http://svc.test/api");
            // The sign is taken over the raw text, while the URL carries UTF-8 percent-encoding
            // with + for the space.
            Assert.Equal("http://svc.test/api?id=7&name=%e5%bc%a0+%e4%b8%89&sign=" + AspNet.Md5("id=7&name=张 三client-key").ToLower(), url);
        }

        [Fact]
        public void BodySignDropsStripTokens()
        {
            AspNet.Run(_ =>
            {
                string sign = SignUtils.CreateSign("<a>STRIP_TOKEN_1x STRIP_TOKEN_2STRIP_TOKEN_3</a>", "service-key");
                // Every strip token is removed before hashing: STRIP_TOKEN_1x
                // STRIP_TOKEN_2STRIP_TOKEN_3 leaves x and its space.
                Assert.Equal(AspNet.Md5("<a>x </a>service-key").ToLower(), sign);
                Assert.True(SignUtils.SignValidation("<a>x </a>", sign));
                Assert.False(SignUtils.SignValidation("<a>y </a>", sign));
            });
        }

        [Fact]
        public void PropertyNameValuesTakeValueAndStringProperties()
        {
            var values = SignUtils.GetPropertyNameValues(new Order { Id = 3, Name = "pen", Count = 2, Child = new Order { Name = "inner", Count = 1 } });
            // Child is absent, a nullable int is kept, a bool reads False and an enum reads by its
            // name.
            Assert.Equal(new Dictionary<string, string> { { "Id", "3" }, { "Name", "pen" }, { "Paid", "False" }, { "Count", "2" }, { "State", "New" } }, values);
            Assert.Null(SignUtils.GetPropertyNameValues(null));
            Assert.Equal("", SignUtils.GetPropertyNameValues(new Order())["Name"]);
            Assert.Equal("book", SignUtils.GetPropertyNameValues(new { Id = 1, Row = new Row { Title = "book" } })["Title"]);
            // For a list, the first element's Title and the list's own Count both appear.
            var list = SignUtils.GetPropertyNameValues(new List<Row> { new Row { Title = "pen" } });
            Assert.Equal("pen", list["Title"]);
            Assert.Equal("1", list["Count"]);
        }

        [Fact]
        public void Md5HelpersHashInTheNamedCharset()
        {
            AspNet.Run(_ =>
            {
                Assert.Equal(AspNet.Md5("中文"), MD5Util.GetMD5("中文", "utf-8"));
                byte[] gb = Encoding.GetEncoding("GB2312").GetBytes("中文");
                string gbHash = System.BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(gb)).Replace("-", "");
                // An unknown charset name falls back to GB2312 bytes.
                Assert.Equal(gbHash, MD5Util.GetMD5("中文", "no-such-charset"));
                Assert.Equal(AspNet.Md5("abc").ToLower(), MD5Util.SignTopRequest("abc"));
                Assert.Equal(AspNet.Md5("abc"), MD5Util.Create32MD5("abc"));
                // CreateMD5 is the middle 16 hex characters of the 32-character hash.
                Assert.Equal(AspNet.Md5("abc").Substring(8, 16), MD5Util.CreateMD5("abc"));
            });
        }
    }

    /// <summary>
    /// Covers an int, a string, a bool, a nullable int, an enum and a nested reference of the same
    /// type for the flattening test.
    /// </summary>
    public class Order
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Paid { get; set; }
        public int? Count { get; set; }
        public OrderState State { get; set; }
        public Order Child { get; set; }
    }

    public enum OrderState { New, Paid }
}
