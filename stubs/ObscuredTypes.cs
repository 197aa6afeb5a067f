// Stand-in for Anti-Cheat Toolkit (CodeStage.AntiCheat.ObscuredTypes): ObscuredInt, ObscuredString
// and ObscuredPrefs as the game calls them. No encryption: values are kept plain and ObscuredPrefs
// stores through UnityEngine.PlayerPrefs under the same keys. (DeviceLockLevel is in src.)
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	/// <summary>An int in all but name: converts to and from int and prints as an int would.</summary>
	public struct ObscuredInt : IFormattable, IEquatable<ObscuredInt>, IComparable<ObscuredInt>, IComparable<int>, IComparable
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

		public static ObscuredInt operator -- (ObscuredInt x)
		{
			return new ObscuredInt (x.value - 1);
		}

		public override string ToString ()
		{
			return value.ToString ();
		}

		public string ToString (string format, IFormatProvider provider)
		{
			return value.ToString (format, provider);
		}

		public bool Equals (ObscuredInt other)
		{
			return value == other.value;
		}

		public override bool Equals (object obj)
		{
			if (obj is ObscuredInt) return value == ((ObscuredInt)obj).value;
			if (obj is int) return value == (int)obj;
			return false;
		}

		public override int GetHashCode ()
		{
			return value.GetHashCode ();
		}

		public int CompareTo (ObscuredInt other)
		{
			return value.CompareTo (other.value);
		}

		public int CompareTo (int other)
		{
			return value.CompareTo (other);
		}

		public int CompareTo (object obj)
		{
			if (obj == null) return 1;
			if (obj is ObscuredInt) return value.CompareTo (((ObscuredInt)obj).value);
			if (obj is int) return value.CompareTo ((int)obj);
			throw new ArgumentException ("Argument must be an int or ObscuredInt");
		}
	}

	/// <summary>A string in all but name: converts to and from string.</summary>
	public struct ObscuredString : IEquatable<ObscuredString>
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

		public override string ToString ()
		{
			return value;
		}

		public bool Equals (ObscuredString other)
		{
			return string.Equals (value, other.value);
		}

		public override bool Equals (object obj)
		{
			if (obj is ObscuredString) return Equals ((ObscuredString)obj);
			if (obj is string) return string.Equals (value, (string)obj);
			return false;
		}

		public override int GetHashCode ()
		{
			return value == null ? 0 : value.GetHashCode ();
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
