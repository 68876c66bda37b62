// Stand-in for AvoEx EncryptPrefs: values encrypted with .NET's AES, stored through PlayerPrefs.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace AvoEx
{
	public static class EncryptPrefs
	{
		static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("maze-race EncryptPrefs"));

		static string Encrypt(string plain)
		{
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				aes.GenerateIV();
				byte[] data = aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), aes.IV);
				byte[] all = new byte[aes.IV.Length + data.Length];
				aes.IV.CopyTo(all, 0);
				data.CopyTo(all, aes.IV.Length);
				return Convert.ToBase64String(all);
			}
		}

		static string Decrypt(string cipher)
		{
			try
			{
				byte[] all = Convert.FromBase64String(cipher);
				using (Aes aes = Aes.Create())
				{
					aes.Key = key;
					return Encoding.UTF8.GetString(aes.DecryptCbc(all.AsSpan(16).ToArray(), all.AsSpan(0, 16).ToArray()));
				}
			}
			catch (Exception e) when (e is FormatException || e is CryptographicException || e is ArgumentException)
			{
				return null;
			}
		}

		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, Encrypt(value)); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v = PlayerPrefs.HasKey(key) ? Decrypt(PlayerPrefs.GetString(key)) : null;
			return v ?? defaultValue;
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return int.TryParse(GetString(key, null), out v) ? v : defaultValue;
		}

		public static void Save() { PlayerPrefs.Save(); }
	}
}
