// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: keeps names and values in PlayerPrefs XORed
// with the current crypto key and Base64-encoded, so what was stored under another key reads as
// the default.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		private static string cryptoKey = "e806f6";

		public static void SetNewCryptoKey(string newKey)
		{
			cryptoKey = newKey;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static string GetString(string key, string defaultValue)
		{
			string name = Obscure(key);
			if (!PlayerPrefs.HasKey(name))
				return defaultValue;
			return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(PlayerPrefs.GetString(name))));
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(Obscure(key), Obscure(value));
		}

		private static string Obscure(string text)
		{
			return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
		}

		private static byte[] Xor(byte[] data)
		{
			byte[] key = Encoding.UTF8.GetBytes(cryptoKey);
			for (int i = 0; i < data.Length; i++)
				data[i] ^= key[i % key.Length];
			return data;
		}
	}
}
