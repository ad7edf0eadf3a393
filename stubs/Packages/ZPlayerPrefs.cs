// Replacement for ZPlayerPrefs (encrypted PlayerPrefs, an outside package that isn't served here).
// Written from its callers: keys and values are encrypted with AES under a key derived from the
// password and salt given to Initialize, and stored through PlayerPrefs.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ZPlayerPrefs
{
	static byte[] key, iv;

	public static void Initialize(string password, string salt)
	{
		using (var derive = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(salt), 1000))
		{
			key = derive.GetBytes(32);
			iv = derive.GetBytes(16);
		}
	}

	static string Encrypt(string plain)
	{
		using (var aes = Aes.Create())
		using (ICryptoTransform enc = aes.CreateEncryptor(Key, iv))
		{
			byte[] bytes = Encoding.UTF8.GetBytes(plain);
			return Convert.ToBase64String(enc.TransformFinalBlock(bytes, 0, bytes.Length));
		}
	}

	static string Decrypt(string cipher)
	{
		using (var aes = Aes.Create())
		using (ICryptoTransform dec = aes.CreateDecryptor(Key, iv))
		{
			byte[] bytes = Convert.FromBase64String(cipher);
			return Encoding.UTF8.GetString(dec.TransformFinalBlock(bytes, 0, bytes.Length));
		}
	}

	static byte[] Key
	{
		get
		{
			if (key == null) throw new InvalidOperationException("ZPlayerPrefs.Initialize has not been called");
			return key;
		}
	}

	static bool TryGet(string name, out string value)
	{
		value = null;
		string k = Encrypt(name);
		if (!PlayerPrefs.HasKey(k)) return false;
		value = Decrypt(PlayerPrefs.GetString(k));
		return true;
	}

	public static bool HasKey(string name) { return PlayerPrefs.HasKey(Encrypt(name)); }
	public static void DeleteKey(string name) { PlayerPrefs.DeleteKey(Encrypt(name)); }
	public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
	public static void Save() { PlayerPrefs.Save(); }

	public static void SetString(string name, string value) { PlayerPrefs.SetString(Encrypt(name), Encrypt(value)); }
	public static void SetInt(string name, int value) { SetString(name, value.ToString(CultureInfo.InvariantCulture)); }
	public static void SetFloat(string name, float value) { SetString(name, value.ToString("R", CultureInfo.InvariantCulture)); }

	public static string GetString(string name) { return GetString(name, ""); }
	public static string GetString(string name, string defaultValue) { return TryGet(name, out string v) ? v : defaultValue; }
	public static int GetInt(string name) { return GetInt(name, 0); }
	public static int GetInt(string name, int defaultValue)
	{
		return TryGet(name, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
	}
	public static float GetFloat(string name) { return GetFloat(name, 0f); }
	public static float GetFloat(string name, float defaultValue)
	{
		return TryGet(name, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
	}
}
