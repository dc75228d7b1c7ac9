using System;
using System.Security.Cryptography;
using System.Text;

namespace CryptoHelperClSln
{
    /// <summary>
    /// The encoding of the protocol and of the local files: AES with a fixed key and IV, written as
    /// hex so that it rides unescaped in URLs and forms. It is deterministic, since PlayerPrefs keys
    /// are Encrypt(name).
    /// </summary>
    public static class CryptoHelper
    {
        private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("ObvoLix.CryptoHelper.Key"));
        private static readonly byte[] IV = MD5.HashData(Encoding.UTF8.GetBytes("ObvoLix.CryptoHelper.IV"));

        public static string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return Convert.ToHexString(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText ?? ""), IV));
            }
        }

        /// <summary>Returns "0" for a text that Encrypt did not make.</summary>
        public static string Decrypt(string cipherText)
        {
            try
            {
                using (Aes aes = Aes.Create())
                {
                    aes.Key = Key;
                    return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromHexString(cipherText.Trim()), IV));
                }
            }
            catch (Exception)
            {
                return "0";
            }
        }
    }
}
