/*
 * Encrypts and decrypts payloads with AES-256 in CBC mode with PKCS7 padding, using a 32-byte key
 * built by SetAESKey from the logged-in user's secret key string. The two directions are not
 * symmetric. Encryption returns raw ciphertext bytes, while decryption expects that ciphertext as
 * Base64 text and returns the UTF-8 string it decodes to.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnUse;
using UnityEngine;

public class AES256
{
	// 암호화 키
    public static byte[] AESEncrypt256(byte[] data)
    {
        // Null or empty input returns null rather than an empty array, so callers must null-check
        // the result.
        if (data == null || data.Length <= 0) { return null; }

		byte[] secretData;
		var userSecretKey = SingletonGO<UserAccount>.Instance.UserLogin.UserSecretKey;
		
		SetAESKey(userSecretKey, out secretData);

		// 암호화 시작
        using (RijndaelManaged rijAlg = new RijndaelManaged())
        {
            rijAlg.KeySize = 256;
            rijAlg.BlockSize = 128;
            rijAlg.Mode = CipherMode.CBC;
            rijAlg.Padding = PaddingMode.PKCS7;
            rijAlg.Key = secretData;
            // Both methods must set the same key size, block size, mode, padding and IV, or
            // ciphertext from one cannot be read by the other.
            rijAlg.IV = new byte[16];
            
            ICryptoTransform encryptor = rijAlg.CreateEncryptor(rijAlg.Key, rijAlg.IV);
    
            byte[] encrypt = null;
    
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(data, 0, data.Length);
                }
                encrypt = memoryStream.ToArray();
            }
    
            return encrypt;
        }
    }

	// 복호화 키 - 암호화 키와 동일
	public static string AESDecrypt256(string data)
	{
		if (data == null || data.Length <= 0) { return string.Empty; }

		byte[] secretData;
		var userSecretKey = SingletonGO<UserAccount>.Instance.UserLogin.UserSecretKey;

		SetAESKey(userSecretKey, out secretData);

		// 복호화 시작
		using (RijndaelManaged rijAlg = new RijndaelManaged())
		{
			rijAlg.KeySize = 256;
			rijAlg.BlockSize = 128;
			rijAlg.Mode = CipherMode.CBC;
			rijAlg.Padding = PaddingMode.PKCS7;
			rijAlg.Key = secretData;
			rijAlg.IV = new byte[16];

			ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);

			byte[] decrypt = null;

			using (MemoryStream memoryStream = new MemoryStream())
			{
				using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Write))
				{
					byte[] data2 = System.Convert.FromBase64String(data);

					cryptoStream.Write(data2, 0, data2.Length);
				}
				// The inner using must end before ToArray: disposing the CryptoStream processes
				// the final block and strips the PKCS7 padding, so reading earlier would miss the
				// last bytes.
				decrypt = memoryStream.ToArray();
			}

			string text = Encoding.UTF8.GetString(decrypt);
			return text;
		}
	}

	// 암호화 키를 32byte 로 고정.
    public static void SetAESKey(string str, out byte[] _bKey)
    {
        // The key buffer is always 32 bytes, and a shorter UTF-8 key fills it from the start; a
        // 20-byte key, for example, fills bytes 0 to 19.
        _bKey = new byte[32];

        byte[] byteText = Encoding.UTF8.GetBytes(str);
        // 바로 32byte로 사이즈 할당.
        System.Buffer.BlockCopy(byteText, 0, _bKey, 0, byteText.Length);
    }
    /// <summary>
    /// Logs each byte as two lowercase hex digits and a space, so {0x0A, 0xFF} logs as "0a ff ".
    /// </summary>
    public static void ByteLog(byte[] _b)
    {
        StringBuilder sb = new StringBuilder();

        foreach (byte item in _b)
        {
            sb.AppendFormat("{0:x2} ", item);
        }

        Debugger.Log(sb.ToString(), Debugger.DebugLevel.All);
    }
}
