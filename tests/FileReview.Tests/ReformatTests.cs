using Xunit;

namespace FileReview.Tests
{
    public class ReformatTests
    {
        [Fact]
        public void SqlComesBackReformatted()
        {
            string sql = new Reformat().ReformatSql("select a,b from t where a=1", 30);
            Assert.StartsWith("SELECT a,", sql);
            Assert.Contains("FROM t", sql);
            Assert.Contains("WHERE a = 1;", sql);
        }

        [Fact]
        public void FileOverOneMillionBytesOrWithASyntaxErrorComesBackUnchanged()
        {
            // The second argument is the size the test name compares with one million. At 1000001,
            // valid SQL comes back as given, and a where with no condition is a syntax error that
            // also comes back unchanged.
            Assert.Equal("select a,b from t", new Reformat().ReformatSql("select a,b from t", 1000001));
            Assert.Equal("select a,b from t where", new Reformat().ReformatSql("select a,b from t where", 23));
        }
    }
}
