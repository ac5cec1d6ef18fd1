using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The encrypted save format: AES-256-CBC with a key derived from the pass phrase (PBKDF2,
/// SHA-256, random salt); Base64 text of salt, IV and cipher text.
/// </summary>
public static class StringCipher
{
	private const int SALT_SIZE = 16;
	private const int IV_SIZE = 16;
	private const int KEY_SIZE = 32;
	private const int ITERATIONS = 1000;

	public static string Encrypt(string plainText, string passPhrase)
	{
		byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
		string result;
		// IOManager takes a file whose first five characters contain "xml" as plain XML, so a
		// salt that would give such a start is drawn again.
		do
		{
			byte[] salt = RandomNumberGenerator.GetBytes(SALT_SIZE);
			using (Aes aes = Aes.Create())
			{
				aes.Key = Rfc2898DeriveBytes.Pbkdf2(passPhrase, salt, ITERATIONS, HashAlgorithmName.SHA256, KEY_SIZE);
				aes.GenerateIV();
				byte[] cipherBytes = aes.EncryptCbc(plainBytes, aes.IV);
				byte[] all = new byte[SALT_SIZE + IV_SIZE + cipherBytes.Length];
				Buffer.BlockCopy(salt, 0, all, 0, SALT_SIZE);
				Buffer.BlockCopy(aes.IV, 0, all, SALT_SIZE, IV_SIZE);
				Buffer.BlockCopy(cipherBytes, 0, all, SALT_SIZE + IV_SIZE, cipherBytes.Length);
				result = Convert.ToBase64String(all);
			}
		}
		while (result.Substring(0, 5).Contains("xml"));
		return result;
	}

	/// <summary>
	/// Throws on text that is not Base64 or was not made with this pass phrase.
	/// </summary>
	public static string Decrypt(string cipherText, string passPhrase)
	{
		byte[] all = Convert.FromBase64String(cipherText);
		if (all.Length < SALT_SIZE + IV_SIZE)
		{
			throw new CryptographicException("StringCipher: text too short");
		}
		byte[] salt = new byte[SALT_SIZE];
		byte[] iv = new byte[IV_SIZE];
		byte[] cipherBytes = new byte[all.Length - SALT_SIZE - IV_SIZE];
		Buffer.BlockCopy(all, 0, salt, 0, SALT_SIZE);
		Buffer.BlockCopy(all, SALT_SIZE, iv, 0, IV_SIZE);
		Buffer.BlockCopy(all, SALT_SIZE + IV_SIZE, cipherBytes, 0, cipherBytes.Length);
		using (Aes aes = Aes.Create())
		{
			aes.Key = Rfc2898DeriveBytes.Pbkdf2(passPhrase, salt, ITERATIONS, HashAlgorithmName.SHA256, KEY_SIZE);
			return Encoding.UTF8.GetString(aes.DecryptCbc(cipherBytes, iv));
		}
	}
}
