/*
 * Checks that QueryManager hands out BF2 for "BF2" and BF2142 for "2142", and throws an Exception
 * naming the module for an unlisted one such as bf1942.
 */
using System;
using IxtaTo.Query;
using Xunit;

namespace IxtaTo.Tests
{
	/// <summary>
	/// The query modules that Query.config names (QueryManager)
	/// </summary>
	public class QueryTest
	{
		public QueryTest()
		{
			Host.Prepare();
		}

		[Fact]
		public void QueryManagerServesTheModulesOfQueryConfigAndRefusesOthers()
		{
			QueryManager manager = new QueryManager();
			Assert.IsType<BF2>(manager.GetInterface("BF2"));
			Assert.IsType<BF2142>(manager.GetInterface("2142"));
			Assert.Equal("Kein Abfragemodul für bf1942 vorhanden", Assert.Throws<Exception>(() => manager.GetInterface("bf1942")).Message);
		}
	}
}
