using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// PlayerPrefs under a key hashed with the password and a value encrypted with it, so a secure key
/// never meets a plain key of the same name and the stored values can't be read or edited.
/// </summary>
public class SecurePlayerPrefs {

	public static void SetString (string key, string value, string password) {
		using (Aes aes = Cipher (password)) {
			byte[] data = Encoding.UTF8.GetBytes (value);
			byte[] encrypted = aes.CreateEncryptor ().TransformFinalBlock (data, 0, data.Length);
			PlayerPrefs.SetString (Hash (key, password), Convert.ToBase64String (aes.IV) + ":" + Convert.ToBase64String (encrypted));
		}
	}

	public static string GetString (string key, string defaultValue, string password) {
		string stored = PlayerPrefs.GetString (Hash (key, password), "");
		if (stored == "")
			return defaultValue;
		string[] parts = stored.Split (':');
		using (Aes aes = Cipher (password)) {
			aes.IV = Convert.FromBase64String (parts [0]);
			byte[] data = Convert.FromBase64String (parts [1]);
			return Encoding.UTF8.GetString (aes.CreateDecryptor ().TransformFinalBlock (data, 0, data.Length));
		}
	}

	public static int GetInt (string key, string defaultValue, string password) {
		return int.Parse (GetString (key, defaultValue, password));
	}

	// A fresh random IV each time; the key is the password's SHA-256.
	static Aes Cipher (string password) {
		Aes aes = Aes.Create ();
		aes.Key = Sha256 (password);
		return aes;
	}

	static string Hash (string key, string password) {
		return Convert.ToBase64String (Sha256 (password + "/" + key));
	}

	static byte[] Sha256 (string text) {
		using (SHA256 sha = SHA256.Create ()) {
			return sha.ComputeHash (Encoding.UTF8.GetBytes (text));
		}
	}
}
