// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): ObscuredInt, ObscuredString
// and ObscuredPrefs as the game calls them. No encryption: values are kept plain and ObscuredPrefs
// stores through UnityEngine.PlayerPrefs under the same keys. (DeviceLockLevel is in src.)
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>An int in all but name: converts to and from int and prints as an int would.</summary>
	public struct ObscuredInt : IFormattable
	{
		readonly int value;

		ObscuredInt (int value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredInt (int value)
		{
			return new ObscuredInt (value);
		}

		public static implicit operator int (ObscuredInt value)
		{
			return value.value;
		}

		public static ObscuredInt operator ++ (ObscuredInt x)
		{
			return new ObscuredInt (x.value + 1);
		}

		public override string ToString ()
		{
			return value.ToString ();
		}

		public string ToString (string format, IFormatProvider provider)
		{
			return value.ToString (format, provider);
		}
	}

	/// <summary>A string in all but name: converts to and from string.</summary>
	public struct ObscuredString
	{
		readonly string value;

		ObscuredString (string value)
		{
			this.value = value;
		}

		public static implicit operator ObscuredString (string value)
		{
			return new ObscuredString (value);
		}

		public static implicit operator string (ObscuredString value)
		{
			return value.value;
		}
	}

	/// <summary>PlayerPrefs under the same keys (no encryption).</summary>
	public static class ObscuredPrefs
	{
		public static int GetInt (string key, int defaultValue)
		{
			return PlayerPrefs.GetInt (key, defaultValue);
		}

		public static void SetInt (string key, int value)
		{
			PlayerPrefs.SetInt (key, value);
		}
	}
}
