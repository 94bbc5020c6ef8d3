/*
 * Encrypts and decrypts strings with Triple DES in ECB mode with PKCS7 padding, and passes the
 * ciphertext around as Base64. Both methods derive the key the same way, so a string decrypts only
 * with the same key text and useHashing flag used to encrypt it.
 */
using System;

using System.Text;
using System.Security;
using System.Security.Cryptography;

namespace Tallavel.DCIP 
{
	public class CryptorEngine 
	{
		public static string Encrypt(string toEncrypt, string securitykey, bool useHashing) 
		{
			byte[] securityKeyArray;
			byte[] toEncryptUTF8Array = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

			// With hashing, the MD5 digest is always 16 bytes, a valid Triple DES key length
			// whatever the key text's length; without it, the raw UTF-8 bytes must total 16 or 24
			// or setting Key throws.
			if (useHashing) 
			{
				MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
				securityKeyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(securitykey));
				hashmd5.Clear();
			}
			else
				securityKeyArray = System.Text.Encoding.UTF8.GetBytes(securitykey);
			
			TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
			tdes.Key = securityKeyArray;
			tdes.Mode = CipherMode.ECB;
			// PKCS7 always adds 1 to 8 bytes, so a 5-byte input becomes one 8-byte block and an
			// 8-byte input becomes two.
			tdes.Padding = PaddingMode.PKCS7;

			ICryptoTransform cTransform = tdes.CreateEncryptor();
			byte[] resultArray = cTransform.TransformFinalBlock(toEncryptUTF8Array, 0, toEncryptUTF8Array.Length);
			tdes.Clear();

			string cypherString = Convert.ToBase64String(resultArray, 0, resultArray.Length);

			return cypherString;
		}

		public static string Decrypt(string cipherString, string securitykey, bool useHashing) 
		{
			byte[] securityKeyArray;
			// Invalid Base64 throws FormatException here, before any key is built.
			byte[] toDecryptArray = Convert.FromBase64String(cipherString);

			if (useHashing) 
			{
				MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
				securityKeyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(securitykey));
				hashmd5.Clear();
			}
			else
				securityKeyArray = System.Text.Encoding.UTF8.GetBytes(securitykey);
			
			TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
			tdes.Key = securityKeyArray;
			tdes.Mode = CipherMode.ECB;
			tdes.Padding = PaddingMode.PKCS7;

			ICryptoTransform cTransform = tdes.CreateDecryptor();
			// A wrong key or flag usually fails here with a CryptographicException from bad
			// padding.
			byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
			tdes.Clear();

			string toDecrypt = System.Text.Encoding.UTF8.GetString(resultArray);
			return toDecrypt;
		}
	}
}
