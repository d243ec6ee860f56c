using System.Linq;
using Newtonsoft.Json.Linq;
namespace GameServer
{
	public static partial class Http
	{
		static void RegisterScratch()
		{
			foreach (JObject res in Tables.Rows("RES_Costume").OfType<JObject>())
				foreach (string g in new[] { "C", "B", "A", "S", "SS" }) Bundle("character/" + (string)res["Model_" + g]);
		}
	}
}
