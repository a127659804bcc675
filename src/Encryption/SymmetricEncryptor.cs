namespace Encryption
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Encryption class
    /// </summary>
    public class SymmetricEncryptor
    {
        private readonly ServiceProviderEnum serviceProvider;

        private readonly SymmetricAlgorithm algorithm;
        private string key;
        private string salt;

        /// <summary>
        /// Initialise s Service Provider enumerator
        /// </summary>
        public enum ServiceProviderEnum
        {
            /// <summary>
            /// Rijndael
            /// </summary>
            Rijndael,

            /// <summary>
            /// RC2
            /// </summary>
            RC2,

            /// <summary>
            /// DES
            /// </summary>
            DES,

            /// <summary>
            /// TripleDES
            /// </summary>
            TripleDES
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Security.Cryptography.SymmetricAlgorithm.set_IV(System.Byte[])", Justification = "Suppressed during FxCop conversion.")]
        private void SetInitializationVector()
        {
            if (this.serviceProvider == ServiceProviderEnum.Rijndael)
            {
                this.algorithm.IV = new byte[] { 0x0f, 0x6f, 0x13, 0x2e, 0x35, 0xc2, 0xcd, 0xf9, 0x05, 0x46, 0x9c, 0xea, 0xa8, 0x4b, 0x73, 0xcc };
            }
            else
            {
                this.algorithm.IV = new byte[] { 0x0f, 0x6f, 0x13, 0x2e, 0x35, 0xc2, 0xcd, 0xf9 };
            }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="SymmetricEncryptor"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Suppressed during FxCop conversion.")]
        public SymmetricEncryptor()
        {
            this.key = string.Empty;
            this.salt = string.Empty;

            var cipher = new RijndaelManaged();
            cipher.Mode = CipherMode.CBC;

            this.algorithm = cipher;

            this.serviceProvider = ServiceProviderEnum.Rijndael;
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="SymmetricEncryptor"/> class.
        /// </summary>
        /// <param name="serviceProviderName">The name of the cryptographic service product/class to use.<br/>
        ///     Must be one of the names from the <see cref="ServiceProviderEnum"/> enumeration or
        ///     the name of a <see cref="SymmetricAlgorithm"/> class available in the underlying framework.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Suppressed during FxCop conversion.")]
        public SymmetricEncryptor(string serviceProviderName)
        {
            this.key = string.Empty;
            this.salt = string.Empty;

            var t = serviceProviderName.ToLower();
            if (t == "rijndael")
            {
                serviceProviderName = "Rijndael";
                this.serviceProvider = ServiceProviderEnum.Rijndael;
            }
            else if (t == "rc2")
            {
                serviceProviderName = "RC2";
                this.serviceProvider = ServiceProviderEnum.RC2;
            }
            else if (t == "des")
            {
                serviceProviderName = "DES";
                this.serviceProvider = ServiceProviderEnum.DES;
            }
            else if (t == "tripledes")
            {
                serviceProviderName = "TripleDES";
                this.serviceProvider = ServiceProviderEnum.TripleDES;
            }

            this.algorithm = (SymmetricAlgorithm)CryptoConfig.CreateFromName(serviceProviderName);

            this.algorithm.Mode = CipherMode.CBC;
        }

        /// <summary>
        /// Determines if the decryption key is legal for this kind of encryption or not.<br/>
        /// If not, we will pad it to some legal size
        /// </summary>
        /// <returns>A key that matches the rules (size etc) of this encryption type
        /// </returns>
        public virtual byte[] GetLegalKey()
        {
            if (this.algorithm.LegalKeySizes.Length != 0)
            {
                // Determine minimum and maximum lengths
                var i = this.Key.Length * 8; // 8 bits in a byte
                var minLength = this.algorithm.LegalKeySizes[0].MinSize;
                var maxLength = this.algorithm.LegalKeySizes[0].MaxSize;
                var skipSize = this.algorithm.LegalKeySizes[0].SkipSize;

                if (i > maxLength)
                {
                    this.Key = this.Key.Substring(0, maxLength / 8);
                }
                else if (i < maxLength)
                {
                    int j;
                    if (i <= minLength)
                    {
                        j = minLength;
                    }
                    else
                    {
                        j = i - (i % skipSize) + skipSize;
                    }

                    if (i < j)
                    {
                        this.Key = this.Key.PadRight(j / 8, '*');
                    }
                }
            }

            return new PasswordDeriveBytes(this.Key, Encoding.ASCII.GetBytes(this.GetSalt())).GetBytes(this.Key.Length);
        }

        /// <summary>
        /// Encrypts the given plaintext to a byte array using the Key/Salt
        /// </summary>
        /// <param name="plainText">Plain text</param>
        /// <returns>Byte array</returns>
        public virtual byte[] Encrypt(byte[] plainText)
        {
            // Make sure key is size/type appropriate
            this.algorithm.Key = this.GetLegalKey();

            this.SetInitializationVector();

            // Get the encryptor instance
            var encryptor = this.algorithm.CreateEncryptor();

            // Create a stream to use in encrypting
            var cipherStream = new MemoryStream();

            // Create a crypto stream to do the encryption
            var cryptoStream = new CryptoStream(cipherStream, encryptor, CryptoStreamMode.Write);

            // Do the encryption
            cryptoStream.Write(plainText, 0, plainText.Length);
            cryptoStream.FlushFinalBlock();

            // Convert the array back to byte array and return it
            return cipherStream.ToArray();
        }

        /// <summary>
        /// Encrypts the given plaintext string into a base64 encoded string using the key
        /// </summary>
        /// <param name="plainText">Plain text</param>
        /// <returns>Crypted text string in base64 encoded form</returns>
        public virtual string Encrypt(string plainText)
        {
            // Convert string to byte array
            var pText = Encoding.ASCII.GetBytes(plainText);

            // Encrypt the byte data
            var encrypted = this.Encrypt(pText);

            // Convert the encrypted byte array to a Base64 encoded string
            return Convert.ToBase64String(encrypted, 0, encrypted.GetLength(0));
        }

        /// <summary>
        /// Decrypt the cipher text, using the key/salt.
        /// </summary>
        /// <param name="cipherText">Encrypted text</param>
        /// <returns>Byte array</returns>
        public virtual byte[] Decrypt(byte[] cipherText)
        {
            // Make sure key is size/type appropriate
            this.algorithm.Key = this.GetLegalKey();

            this.SetInitializationVector();

            // Get the decryptor instance
            var decryptor = this.algorithm.CreateDecryptor();

            try
            {
                // Create a stream to use in decrypting
                var tempBuf = new MemoryStream(cipherText, 0, cipherText.Length);

                // Create a crypto stream to do the decryption
                Stream cryptStream = new CryptoStream(tempBuf, decryptor, CryptoStreamMode.Read);

                // Read the decoded text
                var b = new byte[1024];
                var i = cryptStream.Read(b, 0, 1024);
                cryptStream.Close();

                // Resize original data to remove string padding
                var c = new byte[i];
                Array.Copy(b, 0, c, 0, i);

                return c;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Decrypt the cipher text string, using the given key/salt
        /// </summary>
        /// <param name="cipherText">Encrypted text in base64 notation</param>
        /// <returns>The decrypted string</returns>
        public virtual string Decrypt(string cipherText)
        {
            // Decode the string back to a byte array
            var cipher = Convert.FromBase64String(cipherText);

            // Decrypt the decoded string
            var plain = this.Decrypt(cipher);

            // Convert the decrypted string back to normal representation and return it
            return Encoding.ASCII.GetString(plain);
        }

        /// <summary>
        /// Gets or sets the key
        /// </summary>
        public string Key
        {
            get
            {
                return this.key;
            }

            set
            {
                this.key = value;
            }
        }

        /// <summary>
        /// Gets the salt
        /// </summary>
        /// <returns>The salt.</returns>
        public string GetSalt()
        {
            return this.salt;
        }

        /// <summary>
        /// Sets the salt
        /// </summary>
        /// <param name="value">The new salt.</param>
        public void SetSalt(string value)
        {
            this.salt = value;
        }
    }
}
