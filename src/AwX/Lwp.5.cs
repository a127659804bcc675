using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Quaratia.Platform;

namespace AwX
{
    public partial class Lwp
    {
        public static void ssSd(object a, object b, object c, object d)
        {
            // Enumerates entries for the data.js file under the folders taken from b then a, and
            // copies each one's path, remapped through c, within d.
            foreach (var item in EnumeratePackageEntries(new string[] { (string)b, (string)a, @"data.js" }, (GVD.dVe)d))
            {
                VV5.HVg kk = item.Key;
                string[] path = Prepend(c, StripRootFolder(kk.Path));
                {
                    jVp.hVW.pTPl(d, kk.Path, path);
                }
            }
        }
        public static string psS9(Quaratia.Platform.ShortcutFileType type)
        {
            switch (type)
            {
                case ShortcutFileType.TeamRp:
                    return @".rp";
                case ShortcutFileType.TeamLib:
                    return @".rplib";
                default:
                    // Only the two team file types have an extension; any other value throws
                    // instead of returning an empty extension.
                    throw new ArgumentOutOfRangeException(nameof(type), string.Format("未知のファイルタイプです。(value = {0})", type));
            }
        }

        private void esSH(bool a)
        {
            suppressMessages = a;
        }

        iw1.bw5 WsSF()
        {
            iw1.bw5 shareInfo = null;
            try
            {
                Hvl.kvr login = GetActiveAccount();
                string url = login.Host + @"api/Shortcuts/GetShare/" + this.GreetingResponse.Shortcut;
                iw1.bw5 share = null;
                // share is assigned inside the callback; if the callback never runs, share stays
                // null and the next line throws, which the catch logs and rethrows.
                mw7.WebRequestHelper.Send(url, request => share = ReadWorkspaceInfo(request, login), false);

                // The server's generated address only replaces the stored one when the check
                // passes, so a missing or rejected value keeps the local one.
                if (global::MelsaVan.StringExtensions.IsNotEmpty(share.AutoGenUrl))
                {
                    this.GreetingResponse.AutoGenUrl = share.AutoGenUrl;
                }

                // A null access setting from the server leaves the local setting unchanged.
                if (share.IsUserOnly.HasValue)
                {
                    this.GreetingResponse.IsUserOnly = share.IsUserOnly.Value;
                }
                shareInfo = share;
            }
            catch (Exception ex)
            {
                // The message is logged before the exception is rethrown to the caller, so callers
                // still see the original failure.
                UVR.EV6.nTiJ(@"axpr管理を解除します。(Source=""GetShortcutInfo"", Shortcut=" + this.GreetingResponse?.Shortcut + @", Error=""" + ex.Message);
                throw;
            }
            return shareInfo;
        }

        fXY.SXF wsSV(string[] a)
        {
            return new fXY.SXF(this.ksSa(a.Last()));
        }

        public class cxC9
        {
            public string Key { get; set; }
            public int Revision { get; set; }
            public string Url { get; set; }
            public string Checksum { get; set; }
            public string ZipChecksum { get; set; }
            public string PreUploadKey { get; set; }
            /// <summary>
            /// Recomputed from Key on every read; a null Key gives a null Path, which the checks
            /// below treat as false.
            /// </summary>
            public string[] Path { get { return Key == null ? null : SplitPath(Key); } }

            public bool qBwf()
            {
                if (VBwe())
                    return true;
                return rBwN();
            }

            public bool VBwe()
            {
                if (Path == null)
                    return false;
                // A data.js file counts as project data only when it is not a package dependency.
                if (Path.Last() == @"data.js")
                    return !jVp.hVW.IsPackageDependency(Path);
                return false;
            }

            public bool rBwN()
            {
                if (Path == null)
                    return false;
                return jVp.hVW.IsDesignDocument(Path);
            }

            public bool ABwn()
            {
                if (Path == null)
                    return false;
                return jVp.hVW.IsPackageDependency(Path);
            }
        }

        public class KxC2
        {
            string __hash;
            int _revCache;

            public string hBwz()
            {
                return __hash;
            }
            public void YBtw(string hash)
            {
                __hash = hash;
            }
            public string CommitAuthor { get; set; }
            public Guid CommitAuthorId { get; set; }
            public Guid RepositoryId { get; set; }
            public int Revision
            {
                get
                {
                    return _revCache;
                }
                set
                {
                    _revCache = value;
                }
            }
            public Dictionary<string, cxC9> KeyInfos { get; set; }
            public bool OutDate { get; set; }

            public cxC9 xBwj(string key)
            {
                cxC9 ret;
                // Returns null when the key is absent; KeyInfos must not be null.
                KeyInfos.TryGetValue(key, out ret);
                return ret;
            }
            public cxC9 hBwL(string[] path)
            {
                cxC9 ret;
                KeyInfos.TryGetValue(JoinPath(path), out ret);
                return ret;
            }
            public IEnumerable<string[]> Paths
            {
                get
                {
                    // Each path is rebuilt from its dictionary key, so the order follows the
                    // dictionary's enumeration.
                    return KeyInfos.Select(x => SplitPath(x.Key));
                }
            }
        }

        public class ExCv
        {
            public Guid rBtP;
            public string wBtk;
            public Guid lBt3;
        }

        private class zxCt : IEqualityComparer<string[]>
        {
            public bool Equals(string[] x, string[] y)
            {
                // Ordinal element-by-element comparison; paths of different length are never
                // equal.
                return x.SequenceEqual(y);
            }
            public int GetHashCode(string[] obj)
            {
                int hash = 0;
                for (int i = 0; i < obj.Length; i++)
                {
                    // Each segment's hash is XORed in, so order does not change the hash and equal
                    // segments cancel; Equals still compares in order, so reordered paths only
                    // collide in a bucket.
                    hash = hash ^ obj[i].GetHashCode();
                }
                return hash;
            }
        }
    }
}
