/*
 * Wraps an inner Instance as a member store keyed by name or by Type, where Type keys are turned
 * into the type's full name. Contains answers some resource-named keys by probing several inner
 * members, such as whether the first "downloadList" entry ends in ".xml". SetMemberImpl drops
 * nulls and sends PPPM.Value items to the abstract setObjectImpl. For other values it converts or
 * splits certain keys and skips the key from StringResources.Get(66266). Derived classes supply
 * the native object and the abstract conversion hooks.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Axiom88
{

    public abstract partial class MemberContainerWpf : MemberContainer, IMemberContainer
    {

        private readonly Instance inner;

        public abstract object NativeObject { get; }

        protected MemberContainerWpf(Instance a)
        {
            inner = a;
        }

        /// <summary>
        /// The getter returns null whenever Contains reports false, so GetMember is never reached
        /// for absent keys. The setter forwards to SetMemberImpl, so assigning null stores nothing.
        /// </summary>
        public object this[string a]
        {
            get
            {
                if (Contains(a))
                    return GetMember(a);
                return null;
            }
            set
            {
                SetMemberImpl(a, value);
            }
        }

        public object this[Type a]
        {
            get => GetMember(a);
            set => SetMemberImpl(a, value);
        }

        public object GetMember(Type a) => GetMember(a.FullName);

        #region methods


        protected abstract object createInstanceOfBinaryObject(object value, bool copy);
        protected abstract void setObjectImpl(string memberName, PPPM.Value value);
        protected abstract object GetMemberImp();


        /// <summary>
        /// Converts the first non-null of a and b, with the flag true only when a is a non-empty
        /// string. For example, a = null with b set converts b with false, and a = "x" converts "x"
        /// with true.
        /// </summary>
        private static object chooseBestFromTwo(object a, object b, List<byte[]> c)
        {
            return JSONValueConverter.createInstanceFromJSONValue(
                a ?? b, !string.IsNullOrEmpty((a as string)), c);
        }

        /// <summary>
        /// Splits the deserialized document into three inner members. The binary part is written
        /// only when its list is non-empty, so an earlier "XDXmlBinary" value then stays in place.
        /// </summary>
        private void LoadXmlDocs(JavaScriptObject[][] a)
        {
            JSONValueConverter.DeserializeXMLDoc(a, out var xmlDoc, out var xmlText, out var xmlBinary, out _);
            inner.SetMemberImpl("XD", xmlDoc);
            inner.SetMemberImpl("XDXmlText", xmlText);
            if (!ListHelper.IsEmpty(xmlBinary))
                inner.SetMemberImpl("XDXmlBinary", xmlBinary);
        }


        /// <summary>
        /// Needs "downloadList" to be a string[] with at least one entry, or the cast or index
        /// throws. A missing path gives null and a directory gives the path itself.
        /// </summary>
        private object LoadFirstDownload(bool a)
        {
            var filePath = ((string[]) inner.GetMember("downloadList"))[0];
            if (PathHelper.Exists(filePath)) { } else return null;
            if (!PathHelper.IsDirectory(filePath)) { } else return filePath;
            using (var fileStreamImpl = new FileStream(filePath, FileMode.Open))
            {
                // When a is true, the file's bytes are copied into a fresh stream from the factory
                // rather than parsed.
                if (a)
                {
                    var stream = Services.GetStreamFactory().CreateStream();
                    StreamHelper.Copy(fileStreamImpl, stream);
                    return stream;
                }

                try
                {
                    var iBinaryObjectWithRef =
                        Services.GetValueReader().Read(fileStreamImpl, false, true);
                    iBinaryObjectWithRef.Name = filePath;
                    return iBinaryObjectWithRef;
                }
                catch (ArgumentException)
                {
                    if (PathHelper.Exists(filePath)) { } else return null;
                    return filePath;
                }
            }
        }


        /// <summary>
        /// True if any one of the three XML-related inner members is present.
        /// </summary>
        private bool HasXmlData()
        {
            if (inner.Contains("XDXmlText")) return true;
            if (inner.Contains(StringResources.Get(79806))) return true;

            return inner.Contains("XD");
        }

        public bool Contains(string a)
        {
            if (a == StringResources.Get(66266))
            {
                if (ListHelper.Exists<string>(new[]
                    {
                        StringResources.Get(18688), StringResources.Get(563762), StringResources.Get(563712),
                        StringResources.Get(79806), "downloadList"
                    }, InnerContains))
                    return true;
                return inner.Contains(a);
            }

            // Takes the text after the last dot of the first path. "data/feed.xml" gives "xml" and
            // returns true, while "archive" has no dot and returns false. The comparison is
            // case-sensitive.
            if (a == StringResources.Get(68140))
            {
                if (!inner.Contains("downloadList")) return false;
                var list = (string[]) inner.GetMember("downloadList");
                if (list.Length == 0) return false;
                var c = list[0];
                var num = c.LastIndexOf('.');
                return num != -1 && c.Substring(num + 1) == "xml";
            }

            // The recursive call falls into the StringResources.Get(66266) branch above.
            if (a == StringResources.Get(116572))
                return HasXmlData() || Contains(StringResources.Get(66266));

            if (a == StringResources.Get(207990))
                return inner.Contains(StringResources.Get(198204));

            return inner.Contains(a);
        }

        /// <summary>
        /// Stores the value under the full name of its runtime type.
        /// </summary>
        public void SetMemberImpl(object a)
        {
            SetMemberImpl(a.GetType().FullName, a);
        }

        public void SetMemberImpl(string a, object b)
        {
            if (b == null)
                return;

            if (b is PPPM.Value binaryObject)
            {
                setObjectImpl(a, binaryObject);
                return;
            }

            // The cast means a non-string value under this key throws. The next branch uses "as",
            // so a value of the wrong type reaches LoadXmlDocs as null.
            if (a == StringResources.Get(79806))
                inner.SetMemberImpl(a, TextValueConverter.FromString((string) b));
            else if (a == StringResources.Get(116572))
                LoadXmlDocs(b as JavaScriptObject[][]);
            else if (a != StringResources.Get(66266))
                inner.SetMemberImpl(a, b);
        }

        public void SetMemberImpl(Type a, object b) => SetMemberImpl(a.FullName, b);

        public IEnumerable<string> GetMemberList() => inner.GetMemberList();

        private bool InnerContains(string a) => inner.Contains(a);

        #endregion

    }
}
