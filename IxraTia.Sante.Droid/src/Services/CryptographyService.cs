using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using IxraTia.Sante.Droid.Services;
using IxraTia.Sante.Services.Interfaces;
using Xamarin.Forms;
using IxraTia.Sante.Commons;

[assembly: Dependency(typeof(CryptographyService))]

namespace IxraTia.Sante.Droid.Services
{
    public class CryptographyService : IxraTia.Sante.Services.Interfaces.ICryptographyService
    {
        private const int SaltSize = 16;

        /// <summary>
        /// The encrypt.
        /// </summary>
        /// <param name="stringToEncrypt">
        /// The string to encrypt.
        /// </param>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string Encrypt(string stringToEncrypt, string key)
        {
            try
            {
                // A new random salt for each value, kept in front of the result, so the key and IV
                // differ each time, even for the same value and password.
                byte[] salt = new byte[SaltSize];
                using (var random = RandomNumberGenerator.Create())
                    random.GetBytes(salt);
                RijndaelManaged algorithm = GetAlgorithm(key, salt);
                if (string.IsNullOrEmpty(stringToEncrypt))
                {
                    return "";
                }

                byte[] encryptedBytes;
                using (ICryptoTransform encryptor = algorithm.CreateEncryptor(algorithm.Key, algorithm.IV))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(stringToEncrypt);
                    encryptedBytes = InMemoryCrypt(bytes, encryptor);
                }

                return Convert.ToBase64String(salt.Concat(encryptedBytes).ToArray());
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                DependencyService.Get<ILoggerService>().Error(null, ex);

                return "";
            }
        }

        /// <summary>
        /// The decrypt.
        /// </summary>
        /// <param name="stringToDecrypt">
        /// The string to decrypt.
        /// </param>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string Decrypt(string stringToDecrypt, string key)
        {
            try
            {
                if (string.IsNullOrEmpty(stringToDecrypt))
                {
                    return "";
                }

                byte[] bytesEncrypted = Convert.FromBase64String(stringToDecrypt);
                RijndaelManaged algorithm = GetAlgorithm(key, bytesEncrypted.Take(SaltSize).ToArray());
                byte[] decryptedBytes;
                using (ICryptoTransform decryptor = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV))
                {
                    decryptedBytes = InMemoryCrypt(bytesEncrypted.Skip(SaltSize).ToArray(), decryptor);
                }

                return Encoding.UTF8.GetString(decryptedBytes);
            }
            catch (Exception ex)
            {
                Constants.Exception = ex;
                DependencyService.Get<ILoggerService>().Error(null, ex);

                return "";
            }
        }
        
        /// <summary>
        /// The in memory crypt.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="transform">
        /// The transform.
        /// </param>
        /// <returns>
        /// The <see cref="byte"/> array.
        /// </returns>
        private byte[] InMemoryCrypt(byte[] data, ICryptoTransform transform)
        {
            MemoryStream memory = new MemoryStream();
            using (Stream stream = new CryptoStream(memory, transform, CryptoStreamMode.Write))
            {
                stream.Write(data, 0, data.Length);
            }

            return memory.ToArray();
        }
        
        /// <summary>
        /// The get algorithm.
        /// </summary>
        /// <param name="encryptionPassword">
        /// The encryption password.
        /// </param>
        /// <param name="salt">
        /// The salt stored in front of the encrypted value.
        /// </param>
        /// <returns>
        /// The <see cref="RijndaelManaged"/>.
        /// </returns>
        private RijndaelManaged GetAlgorithm(string encryptionPassword, byte[] salt)
        {
            Rfc2898DeriveBytes bytes = new Rfc2898DeriveBytes(encryptionPassword,
                                                           salt);
            RijndaelManaged algorithm = new RijndaelManaged();
            int keyBytes = algorithm.KeySize / 8;
            int ivBytes = algorithm.BlockSize / 8;
            algorithm.Mode = CipherMode.CBC;
            algorithm.Key = bytes.GetBytes(keyBytes);
            algorithm.IV = bytes.GetBytes(ivBytes);
            return algorithm;
        }
    }
}
