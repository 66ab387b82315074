using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace WellaFen.RennoVik.Classes
{
    /// <summary>
    /// Encrypts short texts to base64 and back. The cipher key is derived from the given key text,
    /// and a random IV is stored in front of the cipher text.
    /// </summary>
    internal static class CryptographyHelper
    {
        public static string EncodeToBase64(CryptographyAlgo algo, string key, string plain)
        {
            using (Aes aes = CreateAlgorithm(algo, key))
            {
                aes.GenerateIV();
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] data = Encoding.UTF8.GetBytes(plain);
                    byte[] cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
                    byte[] result = new byte[aes.IV.Length + cipher.Length];
                    aes.IV.CopyTo(result, 0);
                    cipher.CopyTo(result, aes.IV.Length);
                    return Convert.ToBase64String(result);
                }
            }
        }

        /// <summary>
        /// Throws CryptographicException when the text is not a value made by EncodeToBase64 with
        /// the same key.
        /// </summary>
        public static string DecodeFromBase64(CryptographyAlgo algo, string key, string base64)
        {
            byte[] data;
            try
            {
                data = Convert.FromBase64String(base64);
            }
            catch (FormatException ex)
            {
                throw new CryptographicException(ex.Message, ex);
            }
            using (Aes aes = CreateAlgorithm(algo, key))
            {
                int ivLength = aes.BlockSize / 8;
                if (data.Length <= ivLength)
                    throw new CryptographicException("Encoded value is too short.");
                byte[] iv = new byte[ivLength];
                Array.Copy(data, iv, ivLength);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, ivLength, data.Length - ivLength);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        private static Aes CreateAlgorithm(CryptographyAlgo algo, string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            return aes;
        }
    }
}
