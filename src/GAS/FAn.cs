/*
 * Defines an abstract content tree node that keeps its full path, its file name, an owned list of
 * child entries, a list of recent changes and shared, read-only and marked flags. Children join
 * only through sjXa, which first hands each child this node and then appends it, so PjXM can find
 * it by id. ujXP compares a change's key with the entry that FHt.jHD.Q2eO picks from sjBE.
 * Subclasses supply change handling, child lookup by id and disposal through the abstract members,
 * and Dispose(bool) is reached through the public Dispose.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;

namespace GAS
{
    /// <summary>
    /// A content tree node with a (possibly empty) list of children.
    /// </summary>
    public abstract class FAn : rjb.YjV, rOA.lOg, GOQ.cOm, IDisposable
    {
        readonly string fullPath;
        readonly string fileName;
        readonly List<GAx.QAb> children = new List<GAx.QAb>();

        /// <summary>
        /// Recent changes; ujXP reads this list to decide whether a change matches the highlighted
        /// entry.
        /// </summary>
        public readonly Quaratia.Collections.RecentItemsList<AnR.MnY> sjBE = new Quaratia.Collections.RecentItemsList<AnR.MnY>();

        CRD.DesignDocument designDocument;

        string name;

        public ShortcutFileType RjBu;

        public string pjBl;

        [System.Runtime.CompilerServices.SpecialName]
        public string zjXH() => fullPath;

        [System.Runtime.CompilerServices.SpecialName]
        public string cjXD() => fileName;

        [System.Runtime.CompilerServices.SpecialName]
        public IEnumerable<GAx.QAb> gjXv() => children;

        public CRD.DesignDocument DesignDocument
        {
            get => designDocument;
            set
            {
                designDocument = value;
            }
        }

        bool isReadOnly;

        public string Name
        {
            get => name;
            set
            {
                name = value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string ejXC() => gjXZ(Name);

        /// <summary>
        /// Joins two strings with a separator, second then first, for example ("b", "a") gives "a",
        /// separator, "b".
        /// </summary>
        protected string vjXK(string first, string second)
        {
            // Both parts pass through DfF.nf1.i2JE only when the node is neither shared nor
            // read-only.
            if (!HjBG() && !mjBr())
            {
                first = DfF.nf1.i2JE(first);
                second = DfF.nf1.i2JE(second);
            }

            // With an empty or null first part, only the second part comes back, with no
            // separator.
            if (string.IsNullOrEmpty(first))
            {
                return second;
            }

            return string.Concat(second, fraD.xraI.qESJ(79830), first);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool fjXt()
        {
            // Counts as a library for both the Lib and TeamLib shortcut types, and for no other
            // type.
            if (RjBu == Quaratia.Platform.ShortcutFileType.Lib)
            {
                return true;
            }
            return RjBu == Quaratia.Platform.ShortcutFileType.TeamLib;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool mjBr() => isReadOnly;
        [System.Runtime.CompilerServices.SpecialName]
        public void QjBj(bool value)
        {
            isReadOnly = value;
        }

        protected FAn(string path, string file)
        {
            fullPath = path;
            fileName = file;
        }

        /// <summary>
        /// Normalises the path with PjXT, then applies the same replacement that ejXC applies to
        /// Name.
        /// </summary>
        public static string JjXf(object path) => gjXZ(PjXT(path));

        /// <summary>
        /// Turns backslashes into forward slashes before Gfg.FileHelper.UrlFileName runs, so both
        /// kinds of separator give the same result; a non-string argument throws
        /// InvalidCastException.
        /// </summary>
        public static string PjXT(object path) => Gfg.FileHelper.UrlFileName(((string)path).Replace('\\', '/'), false);

        private static string gjXZ(object text) => ((string)text).Replace(fraD.xraI.qESJ(32078), fraD.xraI.qESJ(79840));

        bool isShared;
        [System.Runtime.CompilerServices.SpecialName]
        public bool HjBG() => isShared;
        [System.Runtime.CompilerServices.SpecialName]
        public void jjBO(bool value)
        {
            isShared = value;
        }

        bool isMarked;
        [System.Runtime.CompilerServices.SpecialName]
        public bool ajBg() => isMarked;
        [System.Runtime.CompilerServices.SpecialName]
        public void MjBq(bool value)
        {
            isMarked = value;
        }

        public bool ujXP(AnR.MnY change)
        {
            System.Guid theKey = change.Key;

            // Picks the entry to compare against from the recent-changes list.
            var foundAnnotation = FHt.jHD.Q2eO<AnR.MnY>(sjBE);
            System.Guid? guidForHighlighting;

            if (foundAnnotation != null)
            {
                guidForHighlighting = foundAnnotation.Key;
            }
            else
            {
                guidForHighlighting = null;
            }

            // With no entry picked, no change matches, so the method returns false.
            if (guidForHighlighting == null)
            {
                return false;
            }

            return theKey == guidForHighlighting.GetValueOrDefault();
        }
        public string GjXW(System.Guid id) => NFIt(id);
        /// <summary>
        /// Returns an empty string for every id.
        /// </summary>
        public string GjXw(System.Guid id) => "";

        /// <summary>
        /// Linear search over the children in the order they were added; the first child whose
        /// HjX4() equals the id wins, and null means no match.
        /// </summary>
        public GAx.QAb PjXM(System.Guid id)
        {
            foreach (var item in children)
            {
                if (item.HjX4() == id)
                {
                    return item;
                }
            }
            return null;
        }

        protected void sjXa(GAx.QAb child)
        {
            // The child gets this node through PjXm before it is added to the list.
            child.PjXm(this);

            children.Add(child);
        }

        public abstract mRL.NRt AFIa(GAx.QAb child);

        public abstract BrbP.Jrb4 mFIf(System.Guid id, bool bForceReload = false);

        public abstract bool eFI4(AnR.MnY change);

        public abstract bool XFI2(AnR.MnY change, bool ignoreHighlight);

        public abstract string NFIt(System.Guid id);

        protected abstract void Dispose(bool disposing);

        /// <summary>
        /// Runs the subclass cleanup with disposing set to true, then stops finalization of this
        /// object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
