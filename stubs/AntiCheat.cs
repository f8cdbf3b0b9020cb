// Stand-in for the Anti-Cheat Toolkit's obscured types: plain values, prefs kept in PlayerPrefs.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		int value;

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
		public static implicit operator int(ObscuredInt value) { return value.value; }
	}

	public struct ObscuredBool
	{
		bool value;

		public static implicit operator ObscuredBool(bool value) { return new ObscuredBool { value = value }; }
		public static implicit operator bool(ObscuredBool value) { return value.value; }
	}

	public static class ObscuredPrefs
	{
		/// <summary>
		/// Key and value reach PlayerPrefs unchanged here; the toolkit's ObscuredPrefs stores both
		/// encrypted.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static bool GetBool(string key, bool defaultValue = false) { return GetInt(key, defaultValue ? 1 : 0) == 1; }
		public static void SetBool(string key, bool value) { SetInt(key, value ? 1 : 0); }
	}
}
