/*
 * Checks how middleware replies are read and how MiddlewareException carries errors. A reply made
 * by XMLResultBuilder is loaded into XMLParser, and CheckResult then either passes or throws with
 * the reply's error. Separate tests send an exception chain through Serialize and DeSerialize, and
 * check which provider, number and message combinations IsRetryCondition treats as retryable.
 */
using Fact.Common;
using Xunit;

namespace FactCommon.Tests
{
    /// <summary>
    /// Reading the middleware's replies, and the exception that carries its errors.
    /// </summary>
    public class ReplyAndExceptionTests
    {
        [Fact]
        public void CheckResult_PassesOnZero_ReadsIdentityAndLastEditAt()
        {
            // Result code 0 means success, so CheckResult must not throw, and the second argument,
            // 42, comes back from GetIdentity.
            XMLResultBuilder reply = new XMLResultBuilder(0, 42);
            reply.AddResultParam("last_edit_at", "2026-12-13T10:00:00");
            XMLParser parser = new XMLParser();
            parser.LoadDoc(reply.Xml);

            parser.CheckResult();
            Assert.Equal(42, parser.GetIdentity());
            Assert.Equal("2026-12-13T10:00:00", parser.GetElemText("//last_edit_at"));
        }

        [Fact]
        public void CheckResult_ThrowsWithTheErrorOfTheReply()
        {
            XMLParser parser = new XMLParser();
            // Code -1 carries the message, number and source. The test expects the message and
            // source on the exception, while the number stays readable only in the XML under
            // error/number.
            parser.LoadDoc(new XMLResultBuilder(-1, "Lot L1 not found", 3365, "lot.update").Xml);

            MiddlewareException ex = Assert.Throws<MiddlewareException>(() => parser.CheckResult());
            Assert.Equal("Lot L1 not found", ex.Message);
            Assert.Equal("lot.update", ex.Source);
            Assert.Equal("3365", parser.GetElemText("//error/number"));
        }

        [Fact]
        public void SerializeDeSerialize_KeepsTheChain()
        {
            MiddlewareException inner = new MiddlewareException("deadlock victim", MiddlewareExceptionType.DB);
            inner.DbNumber = 1205;
            MiddlewareException outer = new MiddlewareException("update failed", MiddlewareExceptionType.MES, inner);

            // DbNumber on the inner exception must survive the round trip along with the messages,
            // or retry checks on a deserialized chain would see a different number.
            MiddlewareException back = MiddlewareException.DeSerialize(MiddlewareException.Serialize(outer));

            Assert.Equal("update failed", back.Message);
            Assert.Equal(MiddlewareExceptionType.MES, back.ExceptionType);
            Assert.NotNull(back.InnerException);
            Assert.Equal("deadlock victim", back.InnerException.Message);
            Assert.Equal(1205, back.InnerException.DbNumber);
        }

        /// <summary>
        /// SQL and Oracle cases turn on the number, and OLE DB on "Deadlock found" in the text.
        /// With no provider only the braced code in the message counts, so number 1205 alone gives
        /// false.
        /// </summary>
        [Theory]
        [InlineData(MiddlewareExceptionDBProvider.DBProviderSQL, 1205, "x", true)]
        [InlineData(MiddlewareExceptionDBProvider.DBProviderSQL, 547, "x", false)]
        [InlineData(MiddlewareExceptionDBProvider.DBProviderORCL, 60, "x", true)]
        [InlineData(MiddlewareExceptionDBProvider.DBProviderOLEDB, 0, "Deadlock found", true)]
        [InlineData(MiddlewareExceptionDBProvider.DBPProviderNone, 0, "busy {6015}", true)]
        [InlineData(MiddlewareExceptionDBProvider.DBPProviderNone, 1205, "x", false)]
        public void IsRetryCondition_RetriesDeadlocksOnly(MiddlewareExceptionDBProvider provider, int number, string message, bool retry)
        {
            MiddlewareException ex = new MiddlewareException(message, MiddlewareExceptionType.DB);
            ex.DbProvider = provider;
            ex.DbNumber = number;
            Assert.Equal(retry, ex.IsRetryCondition(0));
        }
    }
}
