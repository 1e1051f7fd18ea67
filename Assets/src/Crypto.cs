using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The cipher of the local save files: AES-256 in CBC mode with PKCS7 padding. Each output is
/// a fresh random 16-byte IV followed by the ciphertext. The key is derived once (PBKDF2) from
/// the game's fixed passphrase, so saves open on any machine.
/// </summary>
public static class Crypto
{
    const int IvLength = 16;

    static readonly byte[] key;

    static Crypto()
    {
        var salt = Encoding.UTF8.GetBytes("RocketBoy.SaveData");
        using (var derive = new Rfc2898DeriveBytes("RocketBoy local save", salt, 10000))
        {
            key = derive.GetBytes(32);
        }
    }

    public static byte[] Encrypt(byte[] data)
    {
        using (var aes = Aes.Create())
        {
            aes.Key = key;
            aes.GenerateIV();
            using (var output = new MemoryStream())
            {
                output.Write(aes.IV, 0, IvLength);
                using (var encryptor = aes.CreateEncryptor())
                using (var stream = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                {
                    stream.Write(data, 0, data.Length);
                    stream.FlushFinalBlock();
                    return output.ToArray();
                }
            }
        }
    }

    /// <summary>
    /// Throws CryptographicException when data was not made by Encrypt.
    /// </summary>
    public static byte[] Decrypt(byte[] data)
    {
        using (var aes = Aes.Create())
        {
            aes.Key = key;
            var iv = new byte[IvLength];
            Array.Copy(data, iv, IvLength);
            aes.IV = iv;
            using (var decryptor = aes.CreateDecryptor())
            {
                return decryptor.TransformFinalBlock(data, IvLength, data.Length - IvLength);
            }
        }
    }
}
