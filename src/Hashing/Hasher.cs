/*
 * Computes hashes with SHA1, SHA256, SHA384, SHA512 or MD5, chosen by enum, by name or by default
 * as SHA1. ComputeHash hashes raw bytes without the salt. HashString appends the salt to the text,
 * hashes its ASCII bytes and returns Base64; SHA256, for example, gives 32 bytes, or 44 Base64
 * characters.
 */
namespace Hashing
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public class Hasher
    {
        public enum ServiceProviderEnum
        {
            SHA1,
            SHA256,
            SHA384,
            SHA512,
            MD5
        }

        private readonly HashAlgorithm algorithm;
        /// <summary>
        /// Starts null. Appending a null salt in HashString adds nothing, so the text is hashed
        /// alone.
        /// </summary>
        private string salt;

        public Hasher()
        {
            this.algorithm = new SHA1Managed();
        }

        public Hasher(Hasher.ServiceProviderEnum provider)
        {
            // An enum value outside the five members leaves algorithm null, and later hashing
            // throws NullReferenceException.
            switch (provider)
            {
                case ServiceProviderEnum.SHA1:
                    this.algorithm = new SHA1Managed();
                    break;

                case ServiceProviderEnum.SHA256:
                    this.algorithm = new SHA256Managed();
                    break;

                case ServiceProviderEnum.SHA384:
                    this.algorithm = new SHA384Managed();
                    break;

                case ServiceProviderEnum.SHA512:
                    this.algorithm = new SHA512Managed();
                    break;

                case ServiceProviderEnum.MD5:
                    this.algorithm = new MD5CryptoServiceProvider();
                    break;
            }
        }

        public Hasher(string name)
        {
            // The name is upper-cased before lookup. An unknown name yields null from
            // CryptoConfig, so the failure appears only at the first hash call.
            this.algorithm = (HashAlgorithm)CryptoConfig.CreateFromName(name.ToUpper());
        }

        public byte[] ComputeHash(byte[] data)
        {
            return this.algorithm.ComputeHash(data);
        }


        public string HashString(string text)
        {
            // Salt comes after the text. Non-ASCII characters become '?' before hashing.
            byte[] inArray = this.algorithm.ComputeHash(Encoding.ASCII.GetBytes(text + this.GetSalt()));
            return Convert.ToBase64String(inArray, 0, inArray.Length);
        }

        public string GetSalt()
        {
            return this.salt;
        }

        public void SetSalt(string value)
        {
            this.salt = value;
        }
    }

}
