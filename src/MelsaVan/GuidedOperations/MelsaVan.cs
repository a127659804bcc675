/*
 * Declares exception types for several MelsaVan areas and a static string-encryption helper. Most
 * of the exceptions only carry values set by a constructor or a setter. Two of them build readable
 * text from a list or a dictionary through private static helpers, taking every text fragment from
 * FxDB.bJku lookups. StringEncryption creates a new TripleDES object on each call through
 * CreateTripleDes, so Encrypt and Decrypt share only the fixed key and IV settings. Decrypt undoes
 * Encrypt by Base64-decoding before decrypting, while Hash stands apart as a salted SHA-512
 * digest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Quaratia.International;
using MelsaVan.Packages;
using wxDc;
#pragma warning disable 1591, 0114, 0108

namespace MelsaVan.GuidedOperations
{
    /// <summary>
    /// Adds no members to Exception, so callers can tell it apart only by its type.
    /// </summary>
    public class GuidedOperationFailureException : Exception
    {
    }
}

#pragma warning disable 1591, 0114, 0108

namespace MelsaVan.Javascript
{
    public class JavascriptProcessException : Exception
    {
        /// <summary>
        /// Builds the message from the file name, and adds the line and type only when no exception
        /// list is given. A non-string soureFileName makes the cast throw InvalidCastException.
        /// </summary>
        static string BuildMessage(List<string> exceptionList, object soureFileName, int lineNumber, int type)
        {
            if (exceptionList == null)
            {
                // The line text is built once and shared by every type branch below.
                string lineStr = String.Format(FxDB.bJku(215348), (lineNumber));

                switch (type)
                {
                    case 1:
                        return FxDB.bJku(215386) + ((string)soureFileName) + FxDB.bJku(93046) + lineStr;
                    case 2:
                        return FxDB.bJku(215504) + ((string)soureFileName) + FxDB.bJku(93046) + lineStr;
                    case 3: 
                        return FxDB.bJku(215620) + ((string)soureFileName) + FxDB.bJku(93046) + lineStr;
                    case 4: 
                        return FxDB.bJku(215754) + ((string)soureFileName) + FxDB.bJku(93046) + lineStr;
                    // Type 0 and any value outside 1 to 4 fall through to the same default
                    // wording.
                    case 0: 
                    default:
                        return FxDB.bJku(215896) + ((string)soureFileName) + FxDB.bJku(93046) + lineStr;
                }
            }
            else
            {

                // With a list present, lineNumber and type are ignored, and the result depends
                // only on this check and the list.
                if (Wgh.zgc.PTqx(exceptionList))
                {
                    // An extra fragment is inserted only when the list does not hold exactly one
                    // entry. A list of 3 gets it, and a list of 1 does not.
                    String message = FxDB.bJku(216036) + ((string)soureFileName) + FxDB.bJku(216122) + ((exceptionList.Count == 1) ? "" : FxDB.bJku(216194)) + FxDB.bJku(162);
                    // The lambda adds a separator and then each process name to the running text,
                    // starting from the header built above.
                    return Wgh.zgc.OT4v(exceptionList, message, (current, processName) => current + FxDB.bJku(2700) + processName);
                }
                else
                {
                    return FxDB.bJku(216036) + ((string)soureFileName) + FxDB.bJku(216058);
                }
            }
            
        }
    }
}

#pragma warning disable 1591, 0114, 0108

namespace MelsaVan.Notifications
{
    public class NotificationsException : Exception
    {
        static string FormatDetails(Dictionary<string, string> processList)
        {
            // Starts from an empty string and appends, for each entry, its key, a separator, its
            // value and a closing fragment, in the dictionary's enumeration order.
            return Wgh.zgc.OT4v(processList, "", (current, detail) => current + detail.Key + FxDB.bJku(105088) + detail.Value + FxDB.bJku(2700));
        }
    }
}

#pragma warning disable 1591, 0114, 0108

namespace MelsaVan.Valdero
{
    public class ValderoException : Exception
    {
        public readonly ValderoErrorType ErrorType;
        public readonly Guid? ItemId;

        /// <summary>
        /// ItemId and ProjectId keep their defaults here, so both are null.
        /// </summary>
        public ValderoException(ValderoErrorType type, string message) : base(message)
        {
            this.ErrorType = type;
        }

        /// <summary>
        /// The project the server error concerns, as the response names it; empty when none.
        /// </summary>
        public readonly string ProjectId;

        /// <summary>
        /// A server error as the response gives it: its type, its message, its id and the
        /// project it concerns.
        /// </summary>
        public ValderoException(ValderoErrorType type, string message, Guid? itemId, string projectId) : base(message)
        {
            this.ErrorType = type;
            this.ItemId = itemId;
            this.ProjectId = projectId;
        }

        /// <summary>
        /// True for an error the server did not classify (unknown, or a server error or exception
        /// of its own): such an error is also reported as an exception, not only shown.
        /// </summary>
        public bool KTsg()
        {
            return ErrorType == ValderoErrorType.UnKnown || ErrorType == ValderoErrorType.ValdeRoError || ErrorType == ValderoErrorType.ValdeRoException;
        }
    }
}

#pragma warning disable 1591, 0114, 0108

namespace MelsaVan.PackageManagement
{
    public class PackageManagerException : AggregateException
    {
        public PackageManagerException(IEnumerable<PackageException> exceptions) : base(exceptions)
        {
        }

        public PackageManagerException(string message, IEnumerable<PackageException> exceptions) : base(message, exceptions)
        {
        }

        /// <summary>
        /// Gives two lambdas to the Wgh.zgc calls: one keyed on each inner exception's PackageId
        /// and one that reads its friendly message.
        /// </summary>
        public IEnumerable<string> GetFriendlyMessages() { return Wgh.zgc.Select<PackageException, string>(
                Wgh.zgc.TTqj<PackageException, Guid>(Wgh.zgc.ATu5<PackageException>(base.InnerExceptions), p => p.PackageId),
                e => e.GetFriendlyMessage()); 
        }
    }
}

#pragma warning disable 1591, 0114, 0108

namespace MelsaVan.Packages
{
    public class PackageException : Exception
    {
        /// <summary>
        /// Stays null until SetFriendlyMessage is called, and GetFriendlyMessage then returns null.
        /// </summary>
        string friendlyMessage;
        /// <summary>
        /// Defaults to Guid.Empty until PackageId is assigned.
        /// </summary>
        Guid packageId;

        public PackageException(string message, Exception inner) : base(message, inner)
        {
        }

        public string GetFriendlyMessage()
        {
            return this.friendlyMessage;
        }

        public void SetFriendlyMessage(string value)
        {
           this.friendlyMessage = value;
        }

        public Guid PackageId
        {
            get { return this.packageId; }
            set
            {
                this.packageId = value;
            }
        }

    }
}
#pragma warning restore 1591, 0114, 0108


namespace MelsaVan.Crypto
{
    public class StringEncryption
    {
        /// <summary>
        /// Returns a configured but unused TripleDES object, and the caller must dispose it. The
        /// MD5 provider is disposed here in all cases, even if setup throws.
        /// </summary>
        private static System.Security.Cryptography.TripleDES CreateTripleDes()
        {
            System.Security.Cryptography.TripleDES tripleDES = null;
            MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider();
            try
            {
                md5CryptoServiceProvider.ComputeHash(Encoding.UTF8.GetBytes(""));
                TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider();
                // The MD5 digest is 16 bytes, which is a valid TripleDES key length.
                tripleDESCryptoServiceProvider.Key = md5CryptoServiceProvider.ComputeHash(Encoding.UTF8.GetBytes(""));
                // BitConverter turns the fixed long into 8 bytes, matching the 8-byte TripleDES
                // block size that CBC needs for its IV.
                tripleDESCryptoServiceProvider.IV = BitConverter.GetBytes(-2342334238429342342L);
                tripleDESCryptoServiceProvider.Mode = CipherMode.CBC;
                tripleDESCryptoServiceProvider.Padding = PaddingMode.PKCS7;
                tripleDES = tripleDESCryptoServiceProvider;
            }
            finally
            {
                if (md5CryptoServiceProvider != null)
                {
                    md5CryptoServiceProvider.Dispose();
                }
            }
            return tripleDES;
        }

        /// <summary>
        /// Errors are not caught here. A non-string value throws on the cast, and a null string
        /// throws ArgumentNullException from GetBytes. The cipher object is still disposed by the
        /// finally block.
        /// </summary>
        public static string Encrypt(object value)
        {
            string result = null;
            TripleDES tripleDES = CreateTripleDes();
            try
            {
                ICryptoTransform cryptoTransform = tripleDES.CreateEncryptor();
                byte[] bytes = Encoding.UTF8.GetBytes((string)value);
                // TransformFinalBlock pads with PKCS7, so 5 input bytes give 8 cipher bytes and 8
                // input bytes give 16. The Base64 form is what Decrypt expects back.
                result = Convert.ToBase64String(cryptoTransform.TransformFinalBlock(bytes, 0, bytes.Length));
            }
            finally
            {
                if (tripleDES != null)
                {
                    tripleDES.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Any failure is turned into an empty string, including a bad cast, invalid Base64 or
        /// wrong padding, so callers cannot tell a failure from an empty plaintext.
        /// </summary>
        public static string Decrypt(object value)
        {
            string result;
            try
            {
                TripleDES tripleDES = CreateTripleDes();
                try
                {
                    ICryptoTransform cryptoTransform = tripleDES.CreateDecryptor();
                    byte[] array = Convert.FromBase64String((string)value);
                    byte[] bytes = cryptoTransform.TransformFinalBlock(array, 0, array.Length);
                    result = Encoding.UTF8.GetString(bytes);
                }
                finally
                {
                    if (tripleDES != null)
                    {
                        tripleDES.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// The salt defaults to a looked-up string when none is passed. An explicit empty salt is
        /// kept as given, because only null is replaced.
        /// </summary>
        public static string Hash(object value, String salt = null)
        {
            if (salt == null)
            {
                salt = FxDB.bJku(215334);
            }
            // The salt is placed before the value, and the combined text is hashed as UTF-8 into a
            // 64-byte SHA-512 digest.
            var hash = new SHA512Managed().ComputeHash(Encoding.UTF8.GetBytes(salt + (string)value));
            String sha3 = "";
            // Each of the 64 digest bytes is formatted with a looked-up format string and appended
            // in order to the initially empty text.
            return hash.Aggregate(sha3, (current, b) => current + String.Format(FxDB.bJku(260968), b));

        }
    }
}
#pragma warning restore 1591, 0114, 0108
