/*
 * Keeps one persistent instance plus two static strings that serve as the Rijndael IV (k1) and key
 * (k2). DoString encrypts UTF-16 text to Base64 and UndoString reverses it, both reading the
 * current static values. Any change through DoIt, Music1 or Music2 applies to all later calls, and
 * text encrypted under the old values will not decode under the new ones.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

[System.Serializable]
public class PPL : MonoBehaviour {

	public static PPL instance;

	/// <summary>
	/// Its ASCII bytes become the IV, which must be 16 bytes to match the default 128-bit block.
	/// </summary>
	static string k1 = "REPLACE_WITH_16C";

	/// <summary>
	/// Its ASCII bytes become the key; 32 characters give a 256-bit key, and 16 or 24 are also
	/// accepted.
	/// </summary>
	static string k2 = "REPLACE_WITH_32_CHARACTER_KEY___";

	/// <summary>
	/// The first instance is kept and later ones destroyed; it is unparented because
	/// DontDestroyOnLoad works on root objects.
	/// </summary>
	public virtual void Awake () {
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;

			transform.parent = null;
			DontDestroyOnLoad (gameObject);
		}


	}

	public virtual void DoIt (string d1, string d2) {

		k1 = d1;
		k2 = d2;
	}

	/// <summary>
	/// Replaces only the IV; Music2 replaces only the key.
	/// </summary>
	public virtual void Music1 (string key) {
		DoIt (key, k2);
	}

	public virtual void Music2 (string key) {
		DoIt (k1, key);
	}

	public static string DoString (string data) {
		if (string.IsNullOrEmpty(data))
			return string.Empty;
		Rijndael rijndael = Rijndael.Create();
		rijndael.Padding = PaddingMode.PKCS7;
		                                                                       
		rijndael.IV = Encoding.ASCII.GetBytes(k1);
		
		rijndael.Key = Encoding.ASCII.GetBytes (k2);
		
		// Two bytes per character: "abc" gives 6 bytes, PKCS7 pads that to 16, and Base64 turns it
		// into 24 characters.
		byte[] input = Encoding.Unicode.GetBytes(data);
		
		MemoryStream memoryStream = new MemoryStream();
		
		CryptoStream cryptoStream = new CryptoStream(memoryStream,
			rijndael.CreateEncryptor(),
			CryptoStreamMode.Write);
		
		cryptoStream.Write(input, 0, input.Length);
		
		// Writes the padded last block, so it must come before ToArray.
		cryptoStream.FlushFinalBlock();
		cryptoStream.Close();
		          
		byte[] output = memoryStream.ToArray();
		
		memoryStream.Close();
		
		return Convert.ToBase64String(output);
		}
	                        
	public static string UndoString (string data) {
		if (string.IsNullOrEmpty(data))
			return string.Empty;
                        
		byte[] input = Convert.FromBase64String(data);
		
		// Shorter input is rejected; real ciphertext here is a multiple of 16 bytes.
		if (input.Length < 8)
			throw new ArgumentException("Invalid input data");
		
		Rijndael rijndael = Rijndael.Create();
		rijndael.Padding = PaddingMode.PKCS7;
		
		rijndael.IV = Encoding.ASCII.GetBytes(k1);
		
		rijndael.Key = Encoding.ASCII.GetBytes (k2);
		
		MemoryStream memoryStream = new MemoryStream();
		
		CryptoStream cryptoStream = new CryptoStream(memoryStream,
			rijndael.CreateDecryptor(),
			CryptoStreamMode.Write);
		
		cryptoStream.Write(input, 0, input.Length);
		
		// Padding is checked here, so a wrong key or IV usually throws CryptographicException at
		// this point.
		cryptoStream.FlushFinalBlock();
		cryptoStream.Close();
		
		byte[] output = memoryStream.ToArray();
		
		memoryStream.Close();
		
		return Encoding.Unicode.GetString(output);
	}

}
