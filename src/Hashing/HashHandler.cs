namespace Hashing
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// HashHandler class
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Suppressed during FxCop conversion.")]
    public class HashHandler
    {
        private readonly HashAlgorithm hashAlgorithm;
        private string salt;

        /// <summary>
        /// Initialises Service Provider enumerator
        /// </summary>
        public enum ServiceProviderEnum
        {
            /// <summary>
            /// SHA1
            /// </summary>
            SHA1,

            /// <summary>
            /// SHA256
            /// </summary>
            SHA256,

            /// <summary>
            /// SHA384
            /// </summary>
            SHA384,

            /// <summary>
            /// SHA512
            /// </summary>
            SHA512,

            /// <summary>
            /// MD5
            /// </summary>
            MD5
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="HashHandler"/> class.
        /// </summary>
        [SuppressMessage("Security", "CA5350:Do Not Use Weak Cryptographic Algorithms", Justification = "Suppressed during FxCop conversion.")]
        public HashHandler()
        {
            this.hashAlgorithm = new SHA1Managed();
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="HashHandler"/> class.
        /// </summary>
        [SuppressMessage("Security", "CA5350:Do Not Use Weak Cryptographic Algorithms", Justification = "Suppressed during FxCop conversion.")]
        public HashHandler(ServiceProviderEnum serviceProvider)
        {
            switch (serviceProvider)
            {
                case ServiceProviderEnum.SHA1:
                    this.hashAlgorithm = new SHA1Managed();
                    break;
                case ServiceProviderEnum.SHA256:
                    this.hashAlgorithm = new SHA256Managed();
                    break;
                case ServiceProviderEnum.SHA384:
                    this.hashAlgorithm = new SHA384Managed();
                    break;
                case ServiceProviderEnum.SHA512:
                    this.hashAlgorithm = new SHA512Managed();
                    break;
                case ServiceProviderEnum.MD5:
                    this.hashAlgorithm = new MD5CryptoServiceProvider();
                    break;
            }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="HashHandler"/> class.
        /// </summary>
        [SuppressMessage("Security", "CA5350:Do Not Use Weak Cryptographic Algorithms", Justification = "Suppressed during FxCop conversion.")]
        public HashHandler(string serviceProvider)
        {
            this.hashAlgorithm = (HashAlgorithm)CryptoConfig.CreateFromName(serviceProvider.ToUpper());
        }

        /// <summary>
        /// Hashes a plain text byte array
        /// </summary>
        /// <param name="plainText">Plain text as a byte array</param>
        /// <returns>The hashed byte array</returns>
        public byte[] Hash(byte[] plainText)
        {
            return this.hashAlgorithm.ComputeHash(plainText);
        }

        /// <summary>
        /// Hashes a plain text string
        /// </summary>
        /// <param name="plainText">Plain text as a string</param>
        /// <returns>The hashed string</returns>
        public string Hash(string plainText)
        {
            var tempHashBytes = this.hashAlgorithm.ComputeHash(Encoding.ASCII.GetBytes(plainText + this.GetSalt()));

            return Convert.ToBase64String(tempHashBytes, 0, tempHashBytes.Length);
        }

        /// <summary>
        /// Gets the Salt Value
        /// </summary>
        /// <returns>The salt.</returns>
        public string GetSalt()
        {
            return this.salt;
        }

        /// <summary>
        /// Sets the Salt Value
        /// </summary>
        /// <param name="value">The new salt.</param>
        public void SetSalt(string value)
        {
            this.salt = value;
        }
    }
}
