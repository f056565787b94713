/*
 * Password-keyed AES encryption of strings to bytes and decryption back.
 */
namespace Broker.Common.Services.Crypto {
    public interface ICryptoService {
        byte[] AesEncrypt(string plainText, string password);
        string AesDecrypt(byte[] cypherText, string password);
    }
}
