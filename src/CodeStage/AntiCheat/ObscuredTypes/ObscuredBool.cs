using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>
	/// Drop-in replacement for a bool, which stores it's value in encrypted state and decrypts it only on demand.
	/// It partially exposes ObscuredBool's interface, so could be assigned in bool directly, passed to a function which accepts bool, etc.
	/// </summary>
	/// <inheritdoc cref="ObscuredInt"/>
	[Serializable]
	public struct ObscuredBool : IEquatable<ObscuredBool>
	{
		public static Action hashFailureEvent;

		private static byte defaultCryptoKey = 215;

		private byte currentCryptoKey;
		private int hiddenValue;
		private bool? fakeValue;
		private bool inited;

		#region Construction & Conversion
		private ObscuredBool(int value)
		{
			currentCryptoKey = defaultCryptoKey;
			hiddenValue = value;
			fakeValue = default;
			inited = true;
		}

		public static void SetNewCryptoKey(byte newKey) { defaultCryptoKey = newKey; }
		
		public int GetEncrypted()
		{
			if (currentCryptoKey != defaultCryptoKey)
			{
				var decrypted = InternalDecrypt();
				hiddenValue = Encrypt(decrypted, defaultCryptoKey);
				currentCryptoKey = defaultCryptoKey;
			}
			return hiddenValue;
		}

		public void SetEncrypted(int encrypted)
		{
			inited = true;
			currentCryptoKey = defaultCryptoKey;
			hiddenValue = encrypted;

#pragma warning disable CS0472
			if (hashFailureEvent != null) { fakeValue = InternalDecrypt(); }
#pragma warning restore CS0472
		}

		public static int Encrypt(bool value)
		{
			return Encrypt(value, 0);
		}

		public static int Encrypt(bool value, byte key)
		{
			if (key == 0) key = defaultCryptoKey;
			var result = value ? 213 : 181;
			result ^= key;
			return result;
		}

		public static bool Decrypt(int value)
		{
			return Decrypt(value, 0);
		}

		public static bool Decrypt(int value, byte key)
		{
			if (key == 0) key = defaultCryptoKey;
			value ^= key;
			return value != 181;
		}
		#endregion

		private bool InternalDecrypt()
		{
			if (!inited)
			{
				currentCryptoKey = defaultCryptoKey;
				hiddenValue = Encrypt(false);
				fakeValue = false;
				inited = true;
			}

			var key = defaultCryptoKey;
			if (currentCryptoKey != defaultCryptoKey)
			{
				key = currentCryptoKey;
			}

			var value = hiddenValue;
			value ^= key;
			var result = value != 181;
			
#pragma warning disable CS0472
			if (hashFailureEvent != null && fakeValue.HasValue && result != fakeValue.Value)
			{
				hashFailureEvent();
				hashFailureEvent = null;
			}
#pragma warning restore CS0472

			return result;
		}

		#region Overrides & Interface implementations
		/// <inheritdoc cref="ObscuredInt.Equals(object)"/>
		public override bool Equals(object obj)
		{
			if (!(obj is ObscuredBool)) return false;
			var other = (ObscuredBool)obj;
			return hiddenValue == other.hiddenValue;
		}

		/// <inheritdoc cref="ObscuredInt.Equals(ObscuredInt)"/>
		public bool Equals(ObscuredBool obscured)
		{
			return hiddenValue == obscured.hiddenValue;
		}

		/// <inheritdoc cref="ObscuredInt.GetHashCode()"/>
		public override int GetHashCode()
		{
			return InternalDecrypt().GetHashCode();
		}

		/// <inheritdoc cref="ObscuredInt.ToString()"/>
		public override string ToString()
		{
			return InternalDecrypt().ToString();
		}
		#endregion
		
		#region Operators
		public static implicit operator ObscuredBool(bool value)
		{
			var obscured = new ObscuredBool(Encrypt(value));
			if (hashFailureEvent != null) obscured.fakeValue = value;
			return obscured;
		}

		public static implicit operator bool(ObscuredBool value)
		{
			return value.InternalDecrypt();
		}
		#endregion
	}
}
