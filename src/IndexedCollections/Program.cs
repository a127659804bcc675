/*
 * Keeps an indexed list whose items live in a List<T> alongside a Dictionary from each item to a
 * recorded position, with weak-event notifications when items are inserted or removed. The file
 * also holds a static TripleDES string cipher with a salted SHA-512 hash, and several exception
 * types that format candidate lists, detail dictionaries and package names. In the list, Add calls
 * Insert, Remove finds the position with IndexOf and then calls RemoveAt, and the indexer's setter
 * runs RemoveAt then Insert, so every change made through these paths raises its events in that
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using lIy9;
using LVWU;

namespace IndexedCollections {


    public class IndexedList<T> : IList<T>, IDisposable
    {
        /// <summary>
        /// Holds the actual order of items; IndexOf, the enumerator, CopyTo and Sort all read or
        /// change only this list.
        /// </summary>
        private List<T> items;
        /// <summary>
        /// Maps each item to the position recorded by Insert or ReplaceAll; Contains and
        /// StoredIndexOf read it, and RemoveAt deletes the item's key.
        /// </summary>
        private Dictionary<T, int> indexes; 
        private WeakEvent<GVWy<T>> addHandlers;
        private WeakEvent<GVWy<T>> removeHandlers;
        public IndexedList()
        {
            items = new List<T>();
            indexes = new Dictionary<T, int>();
        }

        /// <summary>
        ///     Create a IndexedList from existing values.
        /// </summary>
        public IndexedList(IEnumerable<T> enumerable)
        {
            items = new List<T>();
            indexes = new Dictionary<T, int>();
            foreach (var x in enumerable)
                Add(x);
        }

        /// <summary>
        /// Handler storage is created lazily on the first subscription, so a list nobody listens to
        /// raises nothing, because OnItemAdded uses a null-conditional call.
        /// </summary>
        public event EventHandler<GVWy<T>> ListAdd
        {
            add
            {
                if (addHandlers == null)
                    addHandlers = new WeakEvent<GVWy<T>>();
                addHandlers.Add(value, true);
            }
            remove
            {
                addHandlers?.Remove(value);
            }
        }

        public event EventHandler<GVWy<T>> ListRemove
        {
            add
            {
                if (removeHandlers == null)
                    removeHandlers = new WeakEvent<GVWy<T>>();
                removeHandlers.Add(value, true);
            }
            remove
            {
                removeHandlers?.Remove(value);
            }
        }


        private void OnItemAdded(int index, T value)
        {
            addHandlers?.Raise(this, new GVWy<T>(index, value));
        }

        private void OnItemRemoved(int index, T value)
        {
            removeHandlers?.Raise(this, new GVWy<T>(index, value));
        }

        /// <summary>
        /// Passes the list itself to eVaz.mVap.qVk1 and disposes each IDisposable it yields, then
        /// suppresses finalization.
        /// </summary>
        public virtual void Dispose()
        {
            foreach (var idisposable in eVaz.mVap.qVk1<IDisposable>(this))
                idisposable.Dispose();
            GC.SuppressFinalize(this);
        }

        #region  IList<T> Implementation

        /// <summary>
        /// Empties both collections together and raises no ListRemove events.
        /// </summary>
        public void Clear()
        {
            items.Clear();
            indexes.Clear();
        }

        public virtual bool Contains(T item)
        {
            return indexes.ContainsKey(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            var x = IndexOf(item);
            if (x < 0)
                return false;
            RemoveAt(x);
            return true;
        }

        public int Count => items.Count;

        public bool IsReadOnly => false;

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }
        /// <summary>
        /// Reads the dictionary, so it returns the position recorded at the item's last Insert or
        /// ReplaceAll, and throws KeyNotFoundException for an item that has no entry.
        /// </summary>
        public int StoredIndexOf(T item) {
            return indexes[item];
        } 

        public virtual void Add(T item)
        {
            Insert(items.Count, item);
        }

        /// <summary>
        /// The item goes into the list first, then its position is recorded, and only then are
        /// handlers told, so a handler sees the list already updated.
        /// </summary>
        public virtual void Insert(int index, T item)
        {
            items.Insert(index, item);
            indexes[item] = index;
            OnItemAdded(index, item);
        }

        /// <summary>
        /// Reads the item before removing it so that the dictionary key and the ListRemove event
        /// both get the removed value.
        /// </summary>
        public void RemoveAt(int index)
        {
            var x = this[index];
            items.RemoveAt(index);
            indexes.Remove(x);
            OnItemRemoved(index, x);
        }

        public T this[int index]
        {
            get { return items[index]; }
            set
            {
                // Setting an equal value does nothing and raises no events; otherwise the old item
                // is removed and the new one inserted at the same index, so handlers see
                // ListRemove then ListAdd with that index.
                if (!Equals(items[index], value))
                {
                    RemoveAt(index);
                    Insert(index, value);
                }
            }
        }

        public void Move(int from, int to)
        {
            if (from == to)
                return;
            var item = items[from];

            // Count is read after the removal, so with three items Move(0, 5) passes 2 as the
            // upper bound and the item lands at the end; Move raises no events.
            items.RemoveAt(from);
            items.Insert(global::Utilities.Numerics.NumericExtensions.Clamp(to, 0, Count), item);
        }

        /// <summary>
        /// Rebuilds both collections without events; counter gives each item its position, and a
        /// duplicate item keeps the position of its last occurrence.
        /// </summary>
        public void ReplaceAll(IEnumerable<T> newItems)
        {
            items.Clear();
            indexes.Clear();
            var counter = 0;
            foreach (var item in newItems)
            {
                items.Add(item);
                indexes[item] = counter++;
            }
        }
        /// <summary>
        /// Reorders only the list, and raises no events.
        /// </summary>
        public void Sort(IComparer<T> comparer)
        {
            items.Sort(comparer);
        }

        /// <summary>
        /// Yields straight from the inner list, so changing the list during enumeration makes
        /// List&lt;T&gt;'s enumerator throw InvalidOperationException.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            foreach (var obj in items)
                yield return obj;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}

namespace Encryption
{
    using System.Security.Cryptography;
    using System.Text;

    public class StringCipher
    {
        /// <summary>
        /// Builds a fresh TripleDES instance per call, so Encrypt and Decrypt never share transform
        /// state. The key is the 16-byte MD5 digest of a constant string, and the IV is the 8 bytes
        /// of a long, which matches the 8-byte block size. Both use CBC with PKCS7 padding.
        /// </summary>
        private static TripleDES CreateTripleDes()
        {
            using (var md5 = new MD5CryptoServiceProvider())
            {
                md5.ComputeHash(Encoding.UTF8.GetBytes(""));

                return new TripleDESCryptoServiceProvider
                {
                    Key = md5.ComputeHash(Encoding.UTF8.GetBytes("Quaratia")), IV = BitConverter.GetBytes(-2342334238429342342L)
                    , Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7
                };
            }
        }

        /// <summary>
        /// The argument is cast to string, so any other type throws InvalidCastException; the
        /// ciphertext is returned as Base64.
        /// </summary>
        public static string Encrypt(object toEncrypt)
        {
            using (var tripleDes = CreateTripleDes())
            {
                var cTransform = tripleDes.CreateEncryptor();
                var toEncryptArray = Encoding.UTF8.GetBytes((string) toEncrypt);
                return Convert.ToBase64String(cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length));
            }
        }

        /// <summary>
        /// Any failure, such as invalid Base64, a padding error or a non-string argument, returns
        /// an empty string, so callers cannot tell a failure from an encrypted empty string.
        /// </summary>
        public static string Decrypt(object toDecrypt)
        {
            try
            {
                using (var tripleDes = CreateTripleDes())
                {
                    var cTransform = tripleDes.CreateDecryptor();
                    var toDecryptArray = Convert.FromBase64String((string) toDecrypt);
                    var resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                    return Encoding.UTF8.GetString(resultArray);
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// A null salt is replaced by a built-in default. The salt is prepended to the input before
        /// SHA-512, and the 64-byte digest becomes 128 lowercase hex characters, two per byte.
        /// </summary>
        public static string Hash(object toEncrypt, string salt = null)
        {
            if (salt == null)
            {
                salt = "Vba2927rySFgJmrMGhlaP86zSuNpcifreAxQK";
            }
            var sha = new SHA512Managed();
            var toEncryptArray = Encoding.UTF8.GetBytes(salt + (string) toEncrypt);
            var hash = sha.ComputeHash(toEncryptArray);
            return hash.Aggregate("", (current, b) => current + $"{b:x2}");
        }
    }
}

namespace GeneralErrors
{
    public class GeneralException : System.Exception
    {
    }
}


namespace CandidateErrors
{
    public class CandidateException : System.Exception
    {
        /// <summary>
        /// With null candidates, node values 1 to 4 pick a specific usage message and any other
        /// value the general one, with "v" plus strVersion on the next line, so 3 gives "v3". A
        /// non-empty list yields a header, pluralised and marked ambiguous unless there is exactly
        /// one candidate, followed by each name on its own line. Because the header already ends
        /// with a newline, a blank line comes before the first name. An empty list yields the NO
        /// CANDIDATE line.
        /// </summary>
        private static string DescribeCandidates(List<string> candidates, object name, int strVersion, int node)
        {
            string pidForKill;
            if (candidates == null)
            {
                var strError = $"v{strVersion}";
                switch (node)
                {
                    case 1: return $"Uploading killQuaratia requires {(string) name} arguments{Environment.NewLine}{strError}";
                    case 2: return $"Check killQuaratia requires {(string) name} arguments{Environment.NewLine}{strError}";
                    case 3: return $"Clean killQuaratia requires {(string) name} arguments{Environment.NewLine}{strError}";
                    case 4: return $"FixedAxurerp requires {(string) name} arguments{Environment.NewLine}{strError}";
                    default: return $"killQuaratia requires {(string) name} arguments{Environment.NewLine}{strError}";
                }
            }
            else if (candidates.Any())
            {
                pidForKill = "    " + (string) name + " CANDIDATE"
                                                      + (candidates.Count != 1
                                                          ? "S (AMBIGUOUS)"
                                                          : "")
                                                      + ":" + Environment.NewLine;
                return candidates.Aggregate(pidForKill, (current, processName) => current + Environment.NewLine + processName);
            }
            else return "    " + (string) name + " " + "NO CANDIDATE";
        }
    }
}


namespace DetailErrors
{
    public class DetailedException : System.Exception
    {
        /// <summary>
        /// Writes each pair as key:value followed by a newline, in the dictionary's enumeration
        /// order; an empty dictionary gives an empty string.
        /// </summary>
        private static string FormatDetails(Dictionary<string, string> errDetails)
        {
            return errDetails.Aggregate("", (current, detail) => current + (detail.Key + ':' + detail.Value) + Environment.NewLine);
        }
    }
}


namespace ValderoErrors
{
    using Quaratia.International;

    public class ValderoException : System.Exception
    {
        public readonly ValderoErrorType ErrorType;

        public readonly Guid? ItemId;

        /// <summary>
        /// The message goes to the base Exception, and ErrorType keeps the code.
        /// </summary>
        public ValderoException(ValderoErrorType code, string message) : base(message)
        {
            ErrorType = code;
        }
    }
}


namespace PackageAggregates
{
    using PackageErrors;

    public class PackageAggregateException : System.AggregateException
    {
        /// <summary>
        /// Passes the inner exceptions through eVaz.mVap.qVk1 for PackageException, then
        /// eVaz.mVap.yVCy keyed on PackageId, and maps each result to its package name.
        /// </summary>
        public IEnumerable<String> GetPackageNames() {
            var packageErrors = eVaz.mVap.qVk1<PackageException>(base.InnerExceptions);
            var byPackage = eVaz.mVap.yVCy<PackageException, Guid>(packageErrors, p => p.PackageId);
            return eVaz.mVap.Select<PackageException, string>(byPackage, e => e.GetPackageName());
        }

        public PackageAggregateException(IEnumerable<PackageException> e) : base(e)
        {
        }

        public PackageAggregateException(string message, IEnumerable<PackageException> e) : base(message, e)
        {
        }
    }
}

namespace PackageErrors
{
    public class PackageException : System.Exception
    {
        /// <summary>
        /// Stays null until SetPackageName is called, so GetPackageName can return null.
        /// </summary>
        private string packageName;

        public System.Guid PackageId { get; set; }

        public String GetPackageName() {
            return packageName;
        }
        public void SetPackageName(String a) {
                packageName = a;
        }

        public PackageException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

}
