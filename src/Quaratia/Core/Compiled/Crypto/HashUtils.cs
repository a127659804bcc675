using System;
using System.Security.Cryptography;
using System.Text;

namespace Quaratia.Core.Compiled.Crypto
{
    /// <summary>
    /// Hashing convenience class.
    /// </summary>
    public class HashUtils
    {
        /// <summary>
        /// Possible hashing algorithms.
        /// </summary>
        public enum ServiceProviderEnum
        {
            /// <summary>SHA1 </summary>
            SHA1,
            /// <summary>SHA256</summary>
            SHA256,
            /// <summary>SHA384</summary>
            SHA384,
            /// <summary>SHA512</summary>
            SHA512,
            /// <summary>MD5</summary>
            MD5
        }

        //interface to hashing algorithm
        private readonly HashAlgorithm hashAlgorithm;
        //holder for special key
        private string specialKey;

        /// <summary>
        /// Public constructor
        /// </summary>
        public HashUtils( )
        {
            //default to SHA1
            hashAlgorithm = new SHA1Managed( );
        }

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        /// <param name="serviceProvider">the seriviceProvider enum specifying the hashing algoritm to use</param>
        public HashUtils( ServiceProviderEnum serviceProvider )
        {
            //figure out which service provider
            switch ( serviceProvider )
            {
                case ServiceProviderEnum.SHA1:
                    hashAlgorithm = new SHA1Managed( );
                    break;
                case ServiceProviderEnum.SHA256:
                    hashAlgorithm = new SHA256Managed( );
                    break;
                case ServiceProviderEnum.SHA384:
                    hashAlgorithm = new SHA384Managed( );
                    break;
                case ServiceProviderEnum.SHA512:
                    hashAlgorithm = new SHA512Managed( );
                    break;
                case ServiceProviderEnum.MD5:
                    hashAlgorithm = new MD5CryptoServiceProvider( );
                    break;
            }
        }

        /// <summary>
        /// Overloaded constructor: tries to load the specified hashing algorithm from CryptoConfig.
        /// </summary>
        /// <param name="serviceProvider">the service provider (hashing algoritm) to try to load</param>
        /// <remarks>use the CryptoConfig file to make custom additions easy</remarks>
        public HashUtils( string serviceProvider )
        {
            //try to load the specified service provider
            hashAlgorithm = (HashAlgorithm) CryptoConfig.CreateFromName( serviceProvider.ToUpper( ) );
        }

        /// <summary>
        /// Generate hash from raw bytes.
        /// </summary>
        /// <param name="inBytes">bytes to be hashed</param>
        /// <returns>hashed byte array</returns>
        public byte[ ] HashBytes( byte[ ] inBytes )
        {
            return hashAlgorithm.ComputeHash( inBytes );
        }

        /// <summary>
        /// Generate hash from a string.
        /// </summary>
        /// <param name="s">data to be hashed</param>
        /// <returns>hashed string value</returns>
        public string HashString( string s )
        {
            //get string & convert to bytes
            var bStringIn = Encoding.ASCII.GetBytes( s + GetSpecialKey( ) );
            //hash bytes
            var bStringOut = hashAlgorithm.ComputeHash( bStringIn );
            //convert back to string and return
            return Convert.ToBase64String( bStringOut, 0, bStringOut.Length );
        }

        /// <summary>
        /// Return the special key. Serves as a supplemental salt value
        /// appended to the hashed string.
        /// </summary>
        public string GetSpecialKey( ) => specialKey;

        public void SetSpecialKey( string value ) => specialKey = value;
    }
}
