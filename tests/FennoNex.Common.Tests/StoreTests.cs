/*
 * Checks the logistics company list and mail-number patterns, the per-request NHibernate session
 * and factory lifecycle, and the text OperationTimer prints on dispose. The timer test redirects
 * the process-wide console and counts garbage collections, so the class joins a collection that
 * runs apart from other tests.
 */
using System;
using System.IO;
using FennoNex.Common.FennoNexException;
using FennoNex.Common.Util;
using NHibernate;
using Xunit;

namespace FennoNex.Common.Tests
{
    /// <summary>Runs alone: the timer test reads the process-wide console and GC count.</summary>
    [CollectionDefinition("Alone", DisableParallelization = true)]
    public class AloneCollection
    {
    }

    [Collection("Alone")]
    public class StoreTests
    {
        [Fact]
        public void LogisticsCompaniesComeFromTheEmbeddedList()
        {
            var companies = LogisticsHelper.GetCompanyInfoList();
            // The list keeps its embedded order, and lookups by name or code share it.
            Assert.Equal(new[] { "EMS", "SF", "STO", "YTO", "ZTO", "YUNDA" }, companies.ConvertAll(c => c.Code));
            Assert.Equal("SF", LogisticsHelper.GetCompanyInfoByName("顺丰速运").Code);
            Assert.Equal(4, LogisticsHelper.GetCompanyInfoByCode("YTO").ID);
            // Unknown names and codes both throw with ExceptionCode=1.
            Assert.Contains("ExceptionCode=1", Assert.Throws<FennoNexOperateException>(() => LogisticsHelper.GetCompanyInfoByName("无此公司")).ToString());
            Assert.Contains("ExceptionCode=1", Assert.Throws<FennoNexOperateException>(() => LogisticsHelper.GetCompanyInfoByCode("NONE")).ToString());
        }

        [Fact]
        public void MailNumbersAreCheckedAgainstTheCompanyPattern()
        {
            Assert.True(LogisticsHelper.ValidateMailNo("EMS", "EA123456789CN"));
            Assert.False(LogisticsHelper.ValidateMailNo("EMS", "EA12345CN"));
            Assert.True(LogisticsHelper.ValidateMailNo("SF", "any number"));
            Assert.Throws<FennoNexOperateException>(() => LogisticsHelper.ValidateMailNo("NONE", "EA123456789CN"));
        }

        [Fact]
        public void EachRequestGetsItsOwnSessionOnTheDatabase()
        {
            AspNet.Run(_ =>
            {
                // Each Request call starts a new simulated request, and GetCurrentSession hands
                // out one session per request.
                AspNet.Request("");
                ISession first = NHibernateHelper.GetCurrentSession();
                Assert.Same(first, NHibernateHelper.GetCurrentSession());
                Assert.Equal(5, Convert.ToInt32(first.CreateSQLQuery("select :a + 3").SetParameter("a", 2).UniqueResult()));

                AspNet.Request("");
                ISession second = NHibernateHelper.GetCurrentSession();
                Assert.NotSame(first, second);
                // CloseSession closes the current request's session, so the next call opens a
                // fresh one.
                NHibernateHelper.CloseSession();
                Assert.False(second.IsOpen);
                Assert.NotSame(second, NHibernateHelper.GetCurrentSession());

                NHibernateHelper.CloseSessionFactory();
                Assert.True(second.SessionFactory.IsClosed);
            });
        }

        [Fact]
        public void OperationTimerReportsTimeCollectionsAndText()
        {
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                using (new OperationTimer("sort orders"))
                {
                    // Collecting generation 0 makes the timer's count exactly 1, and the 50 ms
                    // sleep sets the lower bound checked below.
                    GC.Collect(0);
                    System.Threading.Thread.Sleep(50);
                }
            }
            finally
            {
                // Restoring the console in finally keeps later tests off the StringWriter even if
                // the timer throws.
                Console.SetOut(console);
            }
            var match = System.Text.RegularExpressions.Regex.Match(output.ToString(), @"^(\d+[.,]\d{3})s \(GCs=1\) sort orders\r?\n$");
            Assert.True(match.Success, output.ToString());
            // A comma decimal separator is accepted for cultures that print one.
            Assert.InRange(double.Parse(match.Groups[1].Value.Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture), 0.05, 5);
        }
    }
}
