using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace bxAd
{
    /// <summary>
    /// A symmetric cipher keyed by a password and a salt (build C; the readable twin is
    /// Encryption.SymmetricCipher, which dxAu.IxAq uses for licence keys (Rijndael) and its
    /// stored dates (TripleDES)). The algorithm key is derived from the
    /// password and salt, and the IV is fixed for each algorithm.
    /// </summary>
    public class uxAx
    {
        public enum ServiceProviderEnum
        {
            Rijndael,
            RC2,
            DES,
            TripleDES
        }

        private readonly ServiceProviderEnum provider;
        private readonly SymmetricAlgorithm algorithm;
        private string key;
        private string salt;

        public uxAx(ServiceProviderEnum serviceProvider)
        {
            VxDz.txDm.oWct5B();
            key = string.Empty;
            salt = string.Empty;
            switch (serviceProvider)
            {
                case ServiceProviderEnum.RC2:
                    algorithm = new RC2CryptoServiceProvider();
                    break;
                case ServiceProviderEnum.DES:
                    algorithm = new DESCryptoServiceProvider();
                    break;
                case ServiceProviderEnum.TripleDES:
                    algorithm = new TripleDESCryptoServiceProvider();
                    break;
                default:
                    algorithm = new RijndaelManaged();
                    break;
            }
            provider = serviceProvider;
            algorithm.Mode = CipherMode.CBC;
        }

        private void SetIV()
        {
            if (provider == ServiceProviderEnum.Rijndael)
            {
                algorithm.IV = new byte[] { 0xf, 0x6f, 0x13, 0x2e, 0x35, 0xc2, 0xcd, 0xf9, 5, 70, 0x9c, 0xea, 0xa8, 0x4b, 0x73, 0xcc };
            }
            else
            {
                algorithm.IV = new byte[] { 15, 0x6f, 0x13, 0x2e, 0x35, 0xc2, 0xcd, 0xf9 };
            }
        }

        /// <summary>
        /// The password is cut or padded with '*' to a legal key size of the algorithm, then the
        /// key bytes are derived from it and the salt.
        /// </summary>
        private byte[] DeriveKey()
        {
            if (algorithm.LegalKeySizes.Length > 0)
            {
                int keyBits = Key.Length * 8;
                int minSize = algorithm.LegalKeySizes[0].MinSize;
                int maxSize = algorithm.LegalKeySizes[0].MaxSize;
                int skipSize = algorithm.LegalKeySizes[0].SkipSize;
                if (keyBits > maxSize)
                {
                    Key = Key.Substring(0, maxSize / 8);
                }
                else if (keyBits < maxSize)
                {
                    int validSize = keyBits <= minSize ? minSize : keyBits - (keyBits % skipSize) + skipSize;
                    if (keyBits < validSize)
                    {
                        Key = Key.PadRight(validSize / 8, '*');
                    }
                }
            }
            PasswordDeriveBytes bytes = new PasswordDeriveBytes(Key, Encoding.ASCII.GetBytes(salt));
            return bytes.GetBytes(Key.Length);
        }

        /// <summary>
        /// Decrypts the data (at most 1024 bytes of output); null when it does not decrypt with
        /// this key.
        /// </summary>
        public byte[] dCyM(byte[] input)
        {
            algorithm.Key = DeriveKey();
            SetIV();
            ICryptoTransform transform = algorithm.CreateDecryptor();
            try
            {
                CryptoStream stream = new CryptoStream(new MemoryStream(input, 0, input.Length), transform, CryptoStreamMode.Read);
                byte[] buffer = new byte[0x400];
                int length = stream.Read(buffer, 0, 0x400);
                stream.Close();
                byte[] result = new byte[length];
                Array.Copy(buffer, 0, result, 0, length);
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Decrypts base 64 text to ASCII text.
        /// </summary>
        public string dCyM(string text)
        {
            return Encoding.ASCII.GetString(dCyM(Convert.FromBase64String(text)));
        }

        public string Key
        {
            get { return key; }
            set { key = value; }
        }
    }
}
