// Stand-in for the Umeng analytics SDK: each event the scripts report is written to the log.
using UnityEngine;

namespace Umeng
{
	public static class GA
	{
		public static void Use(string item, int amount, double price)
		{
			Engine.Log("Umeng GA.Use item=" + item + " amount=" + amount + " price=" + price);
		}

		public static void Pay(double cash, int source, double coin)
		{
			Engine.Log("Umeng GA.Pay cash=" + cash + " source=" + source + " coin=" + coin);
		}
	}

	public static class Analytics
	{
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
		{
			Engine.Log("Umeng Analytics.Start appKey=" + appKey + " channel=" + channelId);
		}

		public static void SetLogEnabled(bool value)
		{
			Engine.Log("Umeng Analytics.SetLogEnabled " + value);
		}
	}
}
