/*
 * Checks the common data helpers by example: string validators and generators, enum descriptions,
 * postage lookup, object copying and table mapping, XML and name-value serialization, and the SQL
 * condition builder. Each test calls a helper with fixed inputs and compares the result with an
 * exact expected value, so the expectations record the formats the helpers produce. Only the
 * object test runs inside the ASP.NET domain, through AspNet.Run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Ctrip.Common.Utility;
using FennoNex.Common.FennoNexEnum;
using FennoNex.Common.Util;
using Xunit;

namespace FennoNex.Common.Tests
{
    public class DataTests
    {
        [Fact]
        public void StringValidatorsAcceptAndRefuse()
        {
            Assert.True(StringHelper.IsNumeric("12.5"));
            // A trailing point with no digits after it is not numeric.
            Assert.False(StringHelper.IsNumeric("12."));
            Assert.True(StringHelper.IsDigits("0012"));
            // Only digits are allowed. Leading zeros pass, but a sign does not.
            Assert.False(StringHelper.IsDigits("-1"));
            Assert.True(StringHelper.IsDateTime("2026-12-14 18:05:00"));
            // A date with no time part is refused.
            Assert.False(StringHelper.IsDateTime("2026-12-14"));
            Assert.True(StringHelper.IsEmailFormat("li.lei@shop.test"));
            // A domain without a dotted suffix is refused, while a mixed-case domain with several
            // parts passes.
            Assert.False(StringHelper.IsEmailFormat("li.lei@shop"));
            Assert.True(StringHelper.IsEmailFormat("li.lei@Mail.Shop.com.cn"));
            Assert.True(StringHelper.IsPhoneNumber("13912345678"));
            // The number must be exactly eleven digits and begin with 1. A second digit of 4, a
            // letter, or a twelfth digit each fail.
            Assert.False(StringHelper.IsPhoneNumber("14912345678"));
            Assert.False(StringHelper.IsPhoneNumber("13x12345678"));
            Assert.False(StringHelper.IsPhoneNumber("139123456789"));
            // Chinese characters pass this check, but a space does not.
            Assert.True(StringHelper.ValidateEngligOrNumberSring("ab1中"));
            Assert.False(StringHelper.ValidateEngligOrNumberSring("a b"));
            Assert.True(StringHelper.ValidateEngligSring("abc"));
            Assert.False(StringHelper.ValidateEngligSring("ab1"));
            // The length bounds are inclusive: 3 is within 3..3, and 4 is outside 1..3.
            Assert.True(StringHelper.IsSpecifiedLength("abc", 3, 3));
            Assert.False(StringHelper.IsSpecifiedLength("abcd", 1, 3));
            // Six characters is the shortest accepted password; five is refused.
            Assert.True(StringHelper.IsValidatedPassword("123456"));
            Assert.False(StringHelper.IsValidatedPassword("12345"));
            Assert.True(StringHelper.IsValidatedUserName("a"));
            Assert.False(StringHelper.IsValidatedUserName(""));
            // Boolean text is matched regardless of case, and "1" is not a boolean.
            Assert.True(StringHelper.IsBoolean("FALSE"));
            Assert.False(StringHelper.IsBoolean("1"));
            // The arguments are value, upper bound, lower bound and type. 5 lies between 1 and 10,
            // 11 exceeds 10, and a string passes with null bounds.
            Assert.True(StringHelper.ScopeValidation(5m, 10m, 1m, typeof(decimal)));
            Assert.False(StringHelper.ScopeValidation(11, 10, 1, typeof(int)));
            Assert.True(StringHelper.ScopeValidation("any", null, null, typeof(string)));
        }

        [Fact]
        public void StringGeneratorsAndConversions()
        {
            // Generated codes are checked only against a pattern, since their characters are
            // random. The default code is six digits, BuildRandomStr gives digits of the requested
            // length, and CreateRandomNum mixes letters and digits.
            Assert.Matches("^[0-9]{6}$", StringHelper.CreateCode());
            Assert.Matches("^[0-9]{12}$", StringHelper.BuildRandomStr(12));
            Assert.Matches("^[0-9]{3}$", StringHelper.BuildRandomStr(3));
            Assert.Matches("^[a-zA-Z0-9]{8}$", StringHelper.CreateRandomNum(8));
            // Unparsable text gives 0 unless a default is passed, and null text returns that
            // default.
            Assert.Equal(1.5m, StringHelper.ToDecimal("1.5"));
            Assert.Equal(0m, StringHelper.ToDecimal("x"));
            Assert.Equal(7m, StringHelper.ToDecimal(null, 7m));
            // Cutting keeps the leading characters and leaves shorter text unchanged.
            Assert.Equal("abc", StringHelper.CutStringToLimitLength("abcdef", 3));
            Assert.Equal("ab", StringHelper.CutStringToLimitLength("ab", 3));
            // Empty pieces between adjacent separators are kept.
            Assert.Equal(new[] { "a", "", "b" }, StringHelper.SplitStrings("a||b", "|"));
            // Rounding is symmetric about zero: 1.26 to one place is 1.3, and -1.26 is -1.3.
            Assert.Equal(1.3, StringHelper.GetRound(1.26, 1));
            Assert.Equal(-1.3, StringHelper.GetRound(-1.26, 1));
        }

        [Fact]
        public void StatusDescriptionsNameTheirOwnStatus()
        {
            // Reads the DescriptionAttribute on the enum field of the same name. Indexing [0]
            // requires every tested member to carry one.
            Func<WaresStatus, string> description = status => ((DescriptionAttribute)typeof(WaresStatus).GetField(status.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false)[0]).Description;
            Assert.Equal("其他错误", description(WaresStatus.OtherError));
            Assert.Equal("推荐商品过多", description(WaresStatus.MuchShop));
        }

        [Fact]
        public void PostFeeTakesTheSegmentOfItsType()
        {
            // The fee string holds one '|'-separated segment per type, and the unit character
            // after the number is removed before parsing. Type 1 takes the first segment.
            Assert.Equal(5m, PostHelper.GetPostFee(1, "5元|10元|20"));
            Assert.Equal(10m, PostHelper.GetPostFee(2, "5元|10元|20"));
            Assert.Equal(20m, PostHelper.GetPostFee(3, "5元|10元|20"));
            // Equal values in the first two segments do not shift the lookup, so types 2 and 3
            // still get their own positions.
            Assert.Equal(10m, PostHelper.GetPostFee(2, "10元|10元|20"));
            Assert.Equal(20m, PostHelper.GetPostFee(3, "10元|10元|20"));
            // A type past the last segment throws FormatException instead of returning a default.
            Assert.Throws<FormatException>(() => PostHelper.GetPostFee(4, "5元|10元|20"));
        }

        [Fact]
        public void ObjectsAreCopiedComparedAndMappedByTable()
        {
            AspNet.Run(_ =>
            {
                var dest = new Order();
                ObjectConvertHelper.Convert(new Order { Id = 3, Name = "pen" }, dest);
                Assert.Equal(3, dest.Id);
                Assert.Equal("pen", dest.Name);
                // Lists each unset property with the 无 prefix, separated by spaces. Id and Name
                // were copied, so only Count and Child remain.
                Assert.Equal("无 Count无 Child", ObjectConvertHelper.FindPropertiesWithNull(dest));
                // Each changed property is written with its old and new value and a trailing
                // comma. The unset Count prints as empty, and the unchanged Id is not listed.
                Assert.Equal("Name从pen改为ink,Count从改为2,", ObjectConvertHelper.GetDiffDesc(dest, new Order { Id = 3, Name = "ink", Count = 2 }));

                var row = new Row { Title = "book" };
                var info = new Order();
                // Mapping by the table name "orders" copies Row.Title into Order.Name and back. An
                // unknown table name maps nothing, which leaves Name null.
                ObjectConvertHelper.ConvertToInfo("orders", row, info);
                Assert.Equal("book", info.Name);
                var entity = new Row();
                ObjectConvertHelper.ConvertToEntity("orders", info, entity);
                Assert.Equal("book", entity.Title);
                ObjectConvertHelper.ConvertToInfo("other", row, info = new Order());
                Assert.Null(info.Name);
            });
        }

        [Fact]
        public void XmlRoundTrips()
        {
            var order = new Order { Id = 3, Name = "pen & ink", State = OrderState.Paid };
            string xml = XmlHelper.Serialize(order);
            // Serialization escapes the ampersand, and deserialization restores it.
            Assert.Contains("<Name>pen &amp; ink</Name>", xml);
            Assert.Equal("pen & ink", ((Order)XmlHelper.DeSerialize(xml, typeof(Order))).Name);
            var clone = (Order)XmlHelper.CloneObject(order);
            // The clone is a separate instance that still keeps the enum state.
            Assert.NotSame(order, clone);
            Assert.Equal(OrderState.Paid, clone.State);

            var serializer = new XmlSerializer(typeof(SerializableDictionary<string, int>));
            // Both a filled and an empty dictionary must survive a round trip through
            // XmlSerializer, compared by contents.
            foreach (var dictionary in new[] { new SerializableDictionary<string, int> { { "a", 1 }, { "b", 2 } }, new SerializableDictionary<string, int>() })
            {
                var writer = new StringWriter();
                serializer.Serialize(writer, dictionary);
                Assert.Equal(dictionary, (SerializableDictionary<string, int>)serializer.Deserialize(new StringReader(writer.ToString())));
            }

            order.Count = 1;
            string plain = Serializer.SerialObject(order, typeof(Order));
            Assert.Contains("<Order>", plain);
            Assert.Equal(3, ((Order)Serializer.SerialXML(plain, typeof(Order))).Id);
        }

        [Fact]
        public void NameValueCollectionsCastToObjectsAndBytes()
        {
            var data = new NameValueCollection();
            Serializer.CastFlatObjectToNameValueCollection(new Order { Id = 3, Name = "pen" }, data);
            // Properties whose value is null, here Count and Child, are left out of the
            // collection.
            Assert.Equal(new[] { "Id", "Name", "Paid", "State" }, data.AllKeys);

            var order = new Order();
            // Values are parsed into each property's type, enum names included. An empty string
            // leaves Name null rather than empty.
            Serializer.CastNameValueCollectionToFlatObject(order, new NameValueCollection { { "Id", "4" }, { "Count", "2" }, { "State", "Paid" }, { "Name", "" } });
            Assert.Equal(4, order.Id);
            Assert.Equal(2, order.Count);
            Assert.Equal(OrderState.Paid, order.State);
            Assert.Null(order.Name);

            var values = new NameValueCollection { { "tag", "a" }, { "tag", "b" }, { "none", null } };
            // A repeated key keeps all of its values, and a null value survives as a key that
            // reads back null.
            var back = Serializer.CastByteArrayToNameValueCollection(Serializer.CastNameValueCollectionToByteArray(values));
            Assert.Equal(new[] { "a", "b" }, back.GetValues("tag"));
            Assert.True(back.AllKeys.Length == 2 && back["none"] == null);
            // Bytes that don't form a serialized collection give null instead of throwing.
            Assert.Null(Serializer.CastByteArrayToNameValueCollection(new byte[] { 9, 0, 0, 0, 1 }));
        }

        [Fact]
        public void QueryStringBuilderWritesEachConditionKind()
        {
            // Conditions accumulate in one string, read through condition.Where, and each kind has
            // its own format.
            var condition = new QueryCondition();
            var builder = condition.QueryBuilder;
            builder.AddLikeQueryString("name", "O'Neil");
            builder.AddDateRangeQueryString("created", "2026-01-02", "2026-01-31");
            builder.AddSmallerOrEqualQueryString("price", "9");
            builder.AddEqualQueryString("state", "1");
            builder.AddNotEqualQueryString("kind", "x");
            builder.AddInQueryString("id", "1,2");
            builder.AddNotInQueryString("shop", "7");
            // The like condition is written as name=value with its quotes doubled. A date range
            // gives a lower bound at midnight of the start day, plus an upper bound strictly
            // before midnight of the day after the end day; that upper part lands after the next
            // condition. The in and not-in lists quote each comma-separated value.
            Assert.Equal("name=O''Neil&created>='2026-01-02 00:00:00.000'&price <= '9' &created < '2026-02-01 00:00:00.000' &"
                + "state='1' &kind!='x' &id in ('1','2')&shop not in ('7')", condition.Where);

            // Lookup by name ignores case, returns the value and removes that condition. A second
            // call finds nothing and returns an empty string.
            Assert.Equal("1", builder.GetAndRemoveEqualQueryString("STATE"));
            Assert.DoesNotContain("state", condition.Where);
            Assert.Equal("", builder.GetAndRemoveEqualQueryString("state"));
            builder.Clear();
            // An empty start writes only the upper bound. For this end day, the bound stays on the
            // given day rather than moving to the next.
            builder.AddDateRangeQueryString("until", "", "9999-12-31");
            Assert.Equal("until < '9999-12-31 00:00:00.000' ", condition.Where);
            builder.Clear();
            Assert.Equal("", condition.Where);
            // When building from a parsed query, a name with no value is left out.
            Assert.Equal("name=pen", new QueryStringBuilder(System.Web.HttpUtility.ParseQueryString("name=pen&bare")).ToString());

            var columns = new ColumnValueBuilder();
            columns.SetColumnValue("Name", "pen");
            Assert.Equal("pen", columns.GetColumnValueCollection()["Name"]);
        }
    }

    /// <summary>
    /// Table-side type for the "orders" mapping; its Title pairs with Order.Name.
    /// </summary>
    public class Row
    {
        public string Title { get; set; }
    }
}
