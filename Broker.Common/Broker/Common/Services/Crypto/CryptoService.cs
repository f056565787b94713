/*
 * Encrypts a string into one self-contained byte array and decrypts it back with the same
 * password. Each call derives a fresh 256-bit AES key from the password and a salt. So decryption
 * first reads the salt and IV from the front of the array, then the cipher text that follows.
 */
namespace Broker.Common.Services.Crypto {
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// AES-256-CBC with a key derived from the password (PBKDF2, random salt). The result is
    /// salt (16 bytes), IV (16 bytes) and cipher text.
    /// </summary>
    internal class CryptoService : ICryptoService {
        private const int SaltSize = 16;
        private const int Iterations = 10000;

        public byte[] AesEncrypt(string plainText, string password) {
            var salt = new byte[SaltSize];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);

            using var aes = CreateAes(password, salt);
            aes.GenerateIV();
            using var output = new MemoryStream();
            // Salt, then IV, are written unencrypted ahead of the cipher text; AesDecrypt reads
            // them back at offsets 0 and 16.
            output.Write(salt, 0, salt.Length);
            output.Write(aes.IV, 0, aes.IV.Length);
            using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write)) {
                // Null text is encrypted as an empty string; even then PKCS7 adds one full block,
                // so the output is 16 + 16 + 16 = 48 bytes.
                var bytes = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
                crypto.Write(bytes, 0, bytes.Length);
            }

            return output.ToArray();
        }

        public string AesDecrypt(byte[] cypherText, string password) {
            var salt = new byte[SaltSize];
            // The array must hold at least the 16-byte salt and the 16-byte IV, or Array.Copy
            // throws.
            Array.Copy(cypherText, salt, SaltSize);
            using var aes = CreateAes(password, salt);
            var iv = new byte[aes.BlockSize / 8];
            Array.Copy(cypherText, SaltSize, iv, 0, iv.Length);
            aes.IV = iv;

            var offset = SaltSize + iv.Length;
            using var input = new MemoryStream(cypherText, offset, cypherText.Length - offset);
            using var crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read);
            using var reader = new StreamReader(crypto, Encoding.UTF8);
            return reader.ReadToEnd();
        }

        private static Aes CreateAes(string password, byte[] salt) {
            using var derive = new Rfc2898DeriveBytes(password ?? string.Empty, salt, Iterations);
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = derive.GetBytes(32);
            return aes;
        }
    }
}
