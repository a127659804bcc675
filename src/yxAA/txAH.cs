using System.Security.Cryptography;

namespace yxAA
{
    /// <summary>
    /// A hash of a chosen algorithm with a salt (build C; the readable twin is Hashing.Hasher):
    /// dxAu.IxAq checks with its MD5 that a licence key was made for its licensee. The salt is
    /// kept for salted text hashes; a byte hash does not use it.
    /// </summary>
    public class txAH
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
        private string salt;

        public txAH(ServiceProviderEnum provider)
        {
            VxDz.txDm.oWct5B();
            switch (provider)
            {
                case ServiceProviderEnum.SHA256:
                    algorithm = new SHA256Managed();
                    break;
                case ServiceProviderEnum.SHA384:
                    algorithm = new SHA384Managed();
                    break;
                case ServiceProviderEnum.SHA512:
                    algorithm = new SHA512Managed();
                    break;
                case ServiceProviderEnum.MD5:
                    algorithm = new MD5CryptoServiceProvider();
                    break;
                default:
                    algorithm = new SHA1Managed();
                    break;
            }
        }

        /// <summary>The hash of the bytes.</summary>
        public byte[] ImZP(byte[] data)
        {
            return algorithm.ComputeHash(data);
        }

        /// <summary>Sets the salt.</summary>
        public void SmZ1(string value)
        {
            salt = value;
        }
    }
}
