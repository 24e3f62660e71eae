// Stand-in for Unity's Java bridge (AndroidJavaClass/AndroidJavaObject) as the game reaches the
// channel's payment SDK through it. Call("SDKRequest_BuyItem", item, name, channel, price) records
// and logs the request. The SDK answers unpaid (nothing comes back) unless a test sets Paid; then
// it answers as the SDK does, sending Request_BuyItem(channel) to the object named "Pay".
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// Purchase requests made, each { item, name, channel, price } as passed to Call.
		public static List<object[]> Requests = new List<object[]>();
		// Only a test sets this: the player pays for every request.
		public static bool Paid;

		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName != "SDKRequest_BuyItem")
				return;
			Requests.Add(args);
			Engine.Log("Billing SDKRequest_BuyItem item=" + args[0] + " name=" + args[1] + " channel=" + args[2]
				+ " price=" + args[3] + (Paid ? " paid" : " unpaid"));
			GameObject pay = GameObject.Find("Pay");
			if (Paid && pay != null)
				pay.SendMessage("Request_BuyItem", args[2]);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return (FieldType)(object)new AndroidJavaObject(fieldName);
		}
	}
}
