using System.Configuration;
using Xunit;

namespace AlraDex.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ReadsConnString()
        {
            Assert.Contains("alradex", ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString);
        }
    }
}
