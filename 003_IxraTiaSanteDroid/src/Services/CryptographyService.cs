using System;
using System.IO;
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
                RijndaelManaged algorithm = GetAlgorithm(key);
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

                return Convert.ToBase64String(encryptedBytes);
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
                RijndaelManaged algorithm = GetAlgorithm(key);
                if (string.IsNullOrEmpty(stringToDecrypt))
                {
                    return "";
                }

                byte[] decryptedBytes;
                using (ICryptoTransform decryptor = algorithm.CreateDecryptor(algorithm.Key, algorithm.IV))
                {
                    byte[] bytesEncrypted = Convert.FromBase64String(stringToDecrypt);
                    decryptedBytes = InMemoryCrypt(bytesEncrypted, decryptor);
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
        /// <returns>
        /// The <see cref="RijndaelManaged"/>.
        /// </returns>
        private RijndaelManaged GetAlgorithm(string encryptionPassword)
        {
            byte[] salt = Encoding.ASCII.GetBytes(encryptionPassword);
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
