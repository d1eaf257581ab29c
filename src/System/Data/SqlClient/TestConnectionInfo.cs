/*
 * Tests ConnectionInfo.Parse on a connection string that has spaces, synonym keys, a value
 * containing '=', an unknown key and an empty value. It also checks how ToString writes the
 * settings back.
 */
using NUnit.Framework;

namespace System.Data.SqlClient
{
	[TestFixture]
	public class TestConnectionInfo
	{
		[Test]
		public void TestParseThenToString()
		{
			ConnectionInfo info = new ConnectionInfo();
			info.Parse("server=(local)\\ATSII; Initial Catalog=ATSII;Database=Other;Trusted_Connection=yes;uid=sa;Pwd=a==b;Pooling=False;Unknown=1;Timeout=;");
			Assert.AreEqual("(local)\\ATSII", info.Server);
			// The password is split only at the first '=', so a==b stays whole.
			Assert.AreEqual("a==b", info.Pwd);
			Assert.AreEqual(ConnectionInfo.IntegratedSecurityArguments.Yes, info.Trusted_Connection);
			// Of each group of synonyms only the first that is set is written.
			Assert.AreEqual("Server=(local)\\ATSII;Initial Catalog=ATSII;Trusted_Connection=yes;Pwd=a==b;Uid=sa;Pooling=false;", info.ToString());
			info.DataSource = "host";
			info.IntegratedSecurity = ConnectionInfo.IntegratedSecurityArguments.SSPI;
			StringAssert.StartsWith("Data Source=host;Initial Catalog=ATSII;Integrated Security=sspi;", info.ToString());
		}

		[Test]
		public void TestParseStopsAtBadNumber()
		{
			ConnectionInfo info = new ConnectionInfo();
			info.Parse("Server=a;Connect Timeout=soon;Database=b");
			// Parsing stops at the value that isn't a number: Server, which comes before it, is
			// set, and Database, which comes after it, stays empty.
			Assert.AreEqual("a", info.Server);
			Assert.AreEqual("", info.Database);
		}
	}
}
