/*
 * Encrypts text to Base64 and back with AES in CBC mode under a fixed key and IV held as UTF-8
 * bytes. decryptData undoes encryptData and throws on text that is not Base64 or was not made
 * under this key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class EncryptDecryptSystem
{
	private static byte[] key = Encoding.UTF8.GetBytes("r7Qm2xVb9LkT4wZp8NcY3hJf6DsA1gUe");
	private static byte[] iv = Encoding.UTF8.GetBytes("Hq5Tz8Wm2Rk7Xv4C");

	public static string encryptData(string text)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = key;
			return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv));
		}
	}

	public static string decryptData(string text)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = key;
			return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), iv));
		}
	}
}
