/*
 * Checks that the SQL wrapper, when it cannot connect, records an error and makes every query
 * method return false or null instead of throwing.
 */
using SQL_space;
using Xunit;

namespace SQLspace.Tests
{
    public class SQLClassTests
    {
        [Fact]
        public void NoServerGivesFailedConnectionAndEmptyResults()
        {
            // Nothing listens on this loopback port.
            var sql = new SQL_Class("127.0.0.1,1", "edds", "sa", "secret");

            Assert.False(sql.ConnectionSuccess);
            Assert.False(string.IsNullOrEmpty(sql.sqlError));
            Assert.False(sql.ExecuteNonQuery("select 1"));
            Assert.False(sql.QueryReturnsRows("select 1"));
            Assert.Null(sql.QueryReturnsFirstCell("select 1"));
            Assert.Null(sql.QueryReturnsTable("select 1"));
        }
    }
}
