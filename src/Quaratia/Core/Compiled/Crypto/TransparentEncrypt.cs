using System;
using System.Security.Cryptography;
using System.Text;

namespace Quaratia.Core.Compiled.Crypto
{
    /// <summary>
    /// Provider class for transparent encryption and decryption.
    /// </summary>
    public class TransparentEncrypt
    {
        /// <summary>
        /// Possible symmetric cryptographic service provider encryption algorithms.
        /// </summary>
        public enum ServiceProviderEnum
        {
            /// <summary>AES algorithm ( recommended )</summary>
            Rijndael,
            /// <summary>RC2 algorithm</summary>
            RC2,
            /// <summary>DES algorithm</summary>
            DES,
            /// <summary>TripleDES algorithm</summary>
            TripleDES
        }


        //interface to SymmetricAlgorithm
        private readonly SymmetricAlgorithm algorithm;
        //holder for key
        private string key;
        //holder for salt value
        private string salt;
        //selected service provider
        private readonly ServiceProviderEnum providerType;

        /// <summary>
        /// Method to setup the IV
        /// </summary>
        private void SetupIV( )
        {
            //call function based on type of service provider
            switch( providerType )
            {
                case ServiceProviderEnum.Rijndael:
                    algorithm.IV = new byte[ ] { 0xf, 0x6f, 0x13, 0x2e, 0x35,
                                          0xc2, 0xcd, 0xf9, 0x05, 0x46,
                                          0x9c, 0xea, 0xa8, 0x4b, 0x73,
                                          0xcc};
                    break;
                default:
                    //all others are 64-bit "blocksize"
                    algorithm.IV = new byte[ ] {0xf, 0x6f, 0x13, 0x2e, 0x35,
                                         0xc2, 0xcd, 0xf9};
                    break;
            }
        }

        /// <summary>
        /// Public constructor.
        /// </summary>
        public TransparentEncrypt( )
        {
            Key = string.Empty;
            SetSalt( string.Empty );
            //default to Rijndael
            algorithm = new RijndaelManaged( )
            {
                Mode = CipherMode.CBC //CBC mode is best to combine a secret with a non-secret pattern.
            };
            providerType = ServiceProviderEnum.Rijndael;
        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="serviceProvider">Cryptographic Service Provider 
        /// to be used for encryption.</param>
        public TransparentEncrypt( ServiceProviderEnum serviceProvider )
        {
            //set salt and key
            Key = string.Empty;
            SetSalt( string.Empty );
            switch( serviceProvider )
            {
                //case for Rijndael
                case ServiceProviderEnum.Rijndael:
                    algorithm = new RijndaelManaged( );
                    providerType = ServiceProviderEnum.Rijndael;
                    break;
                //case for RC2
                case ServiceProviderEnum.RC2:
                    algorithm = new RC2CryptoServiceProvider( );
                    providerType = ServiceProviderEnum.RC2;
                    break;
                //case for DES
                case ServiceProviderEnum.DES:
                    algorithm = new DESCryptoServiceProvider( );
                    providerType = ServiceProviderEnum.DES;
                    break;
                //case for TripleDES
                case ServiceProviderEnum.TripleDES:
                    algorithm = new TripleDESCryptoServiceProvider( );
                    providerType = ServiceProviderEnum.TripleDES;
                    break;
            }

            //CBC mode is best to combine a secret with a non-secret pattern.
            algorithm.Mode = CipherMode.CBC;
        }

        /// <summary>
        /// Overloaded constructor--attempts to create the specific
        /// cryptographic service provider being requested.
        /// </summary>
        /// <param name="serviceProvider">Cryptographic Service Provider 
        /// to be used for encryption.</param>
        public TransparentEncrypt( string serviceProvider )
        {
            //set salt and key
            Key = string.Empty;
            SetSalt( string.Empty );
            //re-write passed provider name
            string sProvider = serviceProvider.ToLower( );

            //determine which service provider is being requested
            if( sProvider == lLQ0.ELQe.ULf1(425232) )
            {
                serviceProvider = lLQ0.ELQe.ULf1(425294);
                providerType = ServiceProviderEnum.Rijndael;
            }
            else if( sProvider == lLQ0.ELQe.ULf1(425252) )
            {
                serviceProvider = lLQ0.ELQe.ULf1(425314);
                providerType = ServiceProviderEnum.RC2;
            }
            else if( sProvider == lLQ0.ELQe.ULf1(425262) )
            {
                serviceProvider = lLQ0.ELQe.ULf1(425324);
                providerType = ServiceProviderEnum.DES;
            }
            else if( sProvider == lLQ0.ELQe.ULf1(425272) )
            {
                serviceProvider = lLQ0.ELQe.ULf1(425334);
                providerType = ServiceProviderEnum.TripleDES;
            }
            //otherwise the passed name is used as it is

            //attempt to create from config
            algorithm = (SymmetricAlgorithm)CryptoConfig.CreateFromName( serviceProvider );
            //CBC mode is best to combine a secret with a non-secret pattern.
            algorithm.Mode = CipherMode.CBC;
        }

        /// <summary>
        /// Method to generate the appropriate key size based on inputs.
        /// </summary>
        /// <returns>the generated key byte array</returns>
        public virtual byte[ ] GenerateKey( )
        {
            //are there valid key sizes?
            if( algorithm.LegalKeySizes.Length != 0 )
            {
                //get the current key size in bits
                var lKeyLen = Key.Length * 8;
                //get min, max and step key size
                int iMinKeySize = algorithm.LegalKeySizes[ 0 ].MinSize;
                int iMaxKeySize = algorithm.LegalKeySizes[ 0 ].MaxSize;
                int iStepKeySize = algorithm.LegalKeySizes[ 0 ].SkipSize;

                //are we too big?
                if( lKeyLen > iMaxKeySize )
                {
                    Key = Key.Substring( 0, iMaxKeySize / 8 );
                }
                //make sure it fits within the valid range.
                else if( lKeyLen < iMaxKeySize )
                {
                    //lower end of range, or the next step above the current size
                    var i = lKeyLen <= iMinKeySize ? iMinKeySize : lKeyLen - lKeyLen % iStepKeySize + iStepKeySize;
                    if( lKeyLen < i )
                    {
                        //key is too small, re-size
                        Key = Key.PadRight( i / 8, '*' );
                    }
                }
            }

            //get key bytes
            return new PasswordDeriveBytes( Key, Encoding.ASCII.GetBytes( GetSalt( ) ) ).GetBytes( Key.Length );
        }

        /// <summary>
        /// Method to perform transparent encryption based on 
        /// cryptographic key and service provider selected.
        /// </summary>
        /// <param name="inBytes">data to be encrypted</param>
        /// <returns>encrypted byte array</returns>
        public virtual byte[ ] Encrypt( byte[ ] inBytes )
        {
            //get the key
            var rgbKey = GenerateKey( );
            //set key and IV
            algorithm.Key = rgbKey;
            SetupIV( );

            //setup the encryptor
            var encryptor = algorithm.CreateEncryptor( );

            //create output stream
            var memStream = new System.IO.MemoryStream( );
            //create crypto stream
            var encStream = new CryptoStream( memStream, encryptor, CryptoStreamMode.Write );
            //encrypt
            encStream.Write( inBytes, 0, inBytes.Length );
            encStream.FlushFinalBlock( );

            return memStream.ToArray( );
        }

        /// <summary>
        /// Overload to accept and return string values.
        /// </summary>
        /// <param name="inString">data to be encrypted</param>
        /// <returns>encrypted string value</returns>
        public virtual string Encrypt( string inString )
        {
            //convert incoming string to byte array
            var bytIn = Encoding.ASCII.GetBytes( inString );
            //encrypt, then convert resulting byte array to string 
            //and return
            var bytOut = Encrypt( bytIn );
            return Convert.ToBase64String( bytOut, 0, bytOut.GetLength( 0 ) );
        }

        /// <summary>
        /// Method to perform transparent decryption based on 
        /// cryptographic key and service provider selected.
        /// </summary>
        /// <param name="bytInStream">data to be decrypted</param>
        /// <returns>decrypted byte array</returns>
        public virtual byte[ ] Decrypt( byte[ ] bytInStream )
        {
            //get the key
            var rgbKey = GenerateKey( );
            //set the key and IV
            algorithm.Key = rgbKey;
            SetupIV( );

            //setup decryptor
            var decryptor = algorithm.CreateDecryptor( );

            //something bad happened? Return Null.
            try
            {
                //put encrypted data into memory stream
                var memory = new System.IO.MemoryStream( bytInStream, 0, bytInStream.Length );
                //decrypt into crypto stream
                var cryptoStream = new CryptoStream( memory, decryptor, CryptoStreamMode.Read );

                //read decrypted value into byte array
                byte[ ] tmp = new byte[ 0x400 ];
                //populate and return
                var lRead = cryptoStream.Read( tmp, 0, 0x400 );
                cryptoStream.Close( );

                byte[ ] ret = new byte[ lRead ];
                Array.Copy( tmp, 0, ret, 0, lRead );
                return ret;
            }
            catch
            {
                //if decryption failed, do not return a value
                return null;
            }
        }

        /// <summary>
        /// Overload to accept and return string values.
        /// </summary>
        /// <param name="inString">data to be dencrypted</param>
        /// <returns>decrypted string value</returns>
        public virtual string Decrypt( string inString )
        {
            //convert incoming string to byte array
            var bytIn = Convert.FromBase64String( inString );
            //decrypt, then convert resulting byte array to string 
            //and return
            return Encoding.ASCII.GetString( Decrypt( bytIn ) );
        }

        /// <summary>
        /// Cryptographic key (password) to be used for encryption/decryption.
        /// </summary>
        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        /// <summary>
        /// Returns the salt value used for key derivation.
        /// </summary>
        public string GetSalt( ) => salt;

        /// <summary>
        /// Sets the salt value used for key derivation.
        /// </summary>
        public void SetSalt( string value ) => salt = value;

    }
}
