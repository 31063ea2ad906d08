// Stand-in for the third-party EncryptedPlayerPrefs script: keeps each int in PlayerPrefs with a
// check value beside it, and reads 0 for a value that is missing or was altered.
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	static string Check (string key, int value)
	{
		byte[] hash = SHA256.HashData (Encoding.UTF8.GetBytes ("grid-bomb:" + key + ":" + value));
		return System.Convert.ToHexString (hash, 0, 8);
	}

	public static void SetInt (string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
		PlayerPrefs.SetString (key + "_check", Check (key, value));
	}

	public static int GetInt (string key)
	{
		int value = PlayerPrefs.GetInt (key);
		return PlayerPrefs.GetString (key + "_check") == Check (key, value) ? value : 0;
	}
}
