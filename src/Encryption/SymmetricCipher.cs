/*
 * Encrypts and decrypts byte arrays or ASCII strings with Rijndael, RC2, DES or TripleDES in CBC
 * mode, using a key derived from the Key string and the salt. A constructor fixes the algorithm
 * and the provider. Each Encrypt or Decrypt call first runs DeriveKey, which may pad or truncate
 * Key in place, then installs the derived key and a constant IV before running a CryptoStream. The
 * string overloads wrap the byte versions with ASCII and Base64, so both sides need the same
 * provider, key and salt.
 */
namespace Encryption
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public class SymmetricCipher
    {
        public enum ServiceProviderEnum
        {
           Rijndael,
           RC2,
           DES,
           TripleDES
        }

        /// <summary>
        /// Fixed once by a constructor; SetIV reads it so the IV length fits the cipher's block
        /// size.
        /// </summary>
        private readonly ServiceProviderEnum provider;
        private readonly SymmetricAlgorithm algorithm;
        /// <summary>
        /// Read and rewritten by DeriveKey, so after a call the Key property returns the padded or
        /// truncated value.
        /// </summary>
        private string key;
        private string salt;


        /// <summary>
        /// Sets a constant IV chosen by provider: 16 bytes for Rijndael, whose 128-bit block it
        /// uses here, and 8 bytes for the three 64-bit block ciphers.
        /// </summary>
        private void SetIV()
        {
            switch (this.provider)
            {
                case ServiceProviderEnum.Rijndael:
                    this.algorithm.IV = new byte[]
                    {
                        0xf,
                        0x6f, 
                        0x13,
                        0x2e,
                        0x35,
                        0xc2, 
                        0xcd,
                        0xf9,
                        5,
                        70,
                        0x9c,
                        0xea, 
                        0xa8,
                        0x4b,
                        0x73,
                        0xcc
                    };
                    break;

                case ServiceProviderEnum.RC2:
                case ServiceProviderEnum.DES:
                case ServiceProviderEnum.TripleDES:
                    this.algorithm.IV = new byte[] { 15, 0x6f, 0x13, 0x2e, 0x35, 0xc2, 0xcd, 0xf9 };
                    break;
            }
        }

        /// <summary>
        /// Same result as passing Rijndael to the enum constructor: RijndaelManaged in CBC mode
        /// with an empty key and salt.
        /// </summary>
        public SymmetricCipher()
        {
            this.key = string.Empty;
            this.salt = string.Empty;
            this.provider = ServiceProviderEnum.Rijndael;
            this.algorithm = new RijndaelManaged();
            this.algorithm.Mode = CipherMode.CBC;
        }

        public SymmetricCipher(ServiceProviderEnum icCrypt)
        {
            this.key = String.Empty;
            this.salt = String.Empty;

            // A value outside the four enum members leaves algorithm null, so the Mode assignment
            // below throws NullReferenceException.
            switch (icCrypt)
            {
                case ServiceProviderEnum.Rijndael:
                    this.algorithm = new RijndaelManaged();
                    this.provider = ServiceProviderEnum.Rijndael;
                    break;

                case ServiceProviderEnum.RC2:
                    this.algorithm = new RC2CryptoServiceProvider();
                    this.provider = ServiceProviderEnum.RC2;
                    break;

                case ServiceProviderEnum.DES:
                    this.algorithm = new DESCryptoServiceProvider();
                    this.provider = ServiceProviderEnum.DES;
                    break;

                case ServiceProviderEnum.TripleDES:
                    this.algorithm = new TripleDESCryptoServiceProvider();
                    this.provider = ServiceProviderEnum.TripleDES;
                    break;
            }

            this.algorithm.Mode = CipherMode.CBC;
        }

        public SymmetricCipher(string SpName)
        {
            this.key = String.Empty;
            this.salt = String.Empty;

            // Known names match case-insensitively and are rewritten to the enum spelling for
            // CryptoConfig. Other names pass through unchanged while provider keeps its default,
            // Rijndael, so SetIV gives them the 16-byte IV.
            switch (SpName.ToLower())
            {
                case "rijndael":
                    SpName = ServiceProviderEnum.Rijndael.ToString();
                    this.provider = ServiceProviderEnum.Rijndael;
                    break;

                case "rc2":
                    SpName = ServiceProviderEnum.RC2.ToString();
                    this.provider = ServiceProviderEnum.RC2;
                    break;

                case "des":
                    SpName = ServiceProviderEnum.DES.ToString();
                    this.provider = ServiceProviderEnum.DES;
                    break;

                case "tripledes":
                    SpName = ServiceProviderEnum.TripleDES.ToString();
                    this.provider = ServiceProviderEnum.TripleDES;
                    break;
            }

            // CryptoConfig returns null for a name it does not know, and the next line then
            // throws.
            this.algorithm = (SymmetricAlgorithm)CryptoConfig.CreateFromName(SpName);
            this.algorithm.Mode = CipherMode.CBC;
        }

        /// <summary>
        /// Treats each key character as 8 bits and fits that to the first legal key size range. For
        /// RijndaelManaged (128 to 256 bits, step 64), a 6-character key is padded with '*' to 16
        /// characters, a 20-character key (160 bits) becomes 24 characters, and a 40-character key
        /// is cut to 32. A key exactly at the maximum is left alone.
        /// </summary>
        public virtual byte[] DeriveKey()
        {
            if (this.algorithm.LegalKeySizes.Length > 0)
            {
                int keyBits = this.Key.Length * 8;
                int minSize = this.algorithm.LegalKeySizes[0].MinSize;
                int maxSize = this.algorithm.LegalKeySizes[0].MaxSize;
                int skipSize = this.algorithm.LegalKeySizes[0].SkipSize;
                if (keyBits > maxSize)
                {
                    this.Key = this.Key.Substring(0, maxSize / 8);
                }
                else if (keyBits < maxSize)
                {
                    int validSize;
                    if (keyBits <= minSize)
                    {
                        validSize = minSize;
                    }
                    else
                    {
                        // Rounds up past the next step: 160 bits gives 160 - 32 + 64 = 192. A
                        // length already on a step moves one step higher, so 192 becomes 256.
                        validSize = keyBits - (keyBits % skipSize) + skipSize;
                    }
                    if (keyBits < validSize)
                    {
                        this.Key = this.Key.PadRight(validSize / 8, '*');
                    }
                }
            }
            // Asking for Key.Length bytes yields validSize / 8 bytes. That is a size the algorithm
            // accepts, such as 16 bytes for 128 bits.
            PasswordDeriveBytes bytes = new PasswordDeriveBytes(this.Key, Encoding.ASCII.GetBytes(this.GetSalt()));
            return bytes.GetBytes(this.Key.Length);
        }

        public virtual byte[] Encrypt(byte[] InputData)
        {
            // Holds the derived key, not an IV.
            byte[] rgbIV = this.DeriveKey();
            this.algorithm.Key = rgbIV;
            this.SetIV();
            ICryptoTransform transform = this.algorithm.CreateEncryptor();
            MemoryStream stream = new MemoryStream();
            CryptoStream stream2 = new CryptoStream(stream, transform, CryptoStreamMode.Write);
            stream2.Write(InputData, 0, InputData.Length);
            // Writes the last block with its padding. Without it, ToArray would lack the final
            // block.
            stream2.FlushFinalBlock();
            return stream.ToArray();
        }

        public virtual string Encrypt(string InputText)
        {
            // ASCII turns every non-ASCII character into '?', so such text does not come back
            // unchanged.
            byte[] bytes = Encoding.ASCII.GetBytes(InputText);
            byte[] inArray = this.Encrypt(bytes);
            return Convert.ToBase64String(inArray, 0, inArray.GetLength(0));
        }

        public virtual byte[] Decrypt(byte[] InputData)
        {
            byte[] rgbIV = this.DeriveKey();
            this.algorithm.Key = rgbIV;
            this.SetIV();
            ICryptoTransform transform = this.algorithm.CreateDecryptor();
            try
            {
                byte[] buffer3;
                CryptoStream stream = new CryptoStream(new MemoryStream(InputData, 0, InputData.Length), transform, CryptoStreamMode.Read);

                // Makes one Read of at most 1024 bytes and sizes the result to the count that Read
                // returned.
                byte[] buffer = new byte[0x400];
                int length = stream.Read(buffer, 0, 0x400);
                stream.Close();
                byte[] buffer2 = new byte[length];
                Array.Copy(buffer, 0, buffer2, 0, length);
                buffer3 = buffer2;
                return buffer3;
            }
            catch
            {
                // Any failure, such as a padding error from a wrong key or salt, returns null
                // instead of throwing.
                return null;
            }
        }

        public virtual string Decrypt(string InputText)
        {
            // Bad Base64 throws FormatException here. A null result from Decrypt makes GetString
            // throw ArgumentNullException.
            byte[] inArray = Convert.FromBase64String(InputText);
            byte[] bytes = this.Decrypt(inArray);
            return Encoding.ASCII.GetString(bytes);
        }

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
