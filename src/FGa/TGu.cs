/*
 * Abstract base for a project object that holds its project and global-variable file paths, a
 * name, a design document, an ordered list of PG7 items and three boolean flags, and leaves image,
 * key and id lookups to subclasses. Items enter only through Ht60, which binds each item to this
 * owner before storing it, and ct6T finds them again by scanning for a matching Guid. The static
 * helpers normalize path strings, and StYL builds labels whose handling depends on two of the
 * flags.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace FGa
{
    public abstract class TGu : Pwu.ewq, QtC.DtT, atK.ltS, IDisposable
    {
        private readonly string projectFile;

        private readonly string globalVariableFile;

        /// <summary>
        /// Filled only by Ht60 and kept in registration order, so ct6T returns the earliest item
        /// whose id matches.
        /// </summary>
        private readonly List<oGq.PG7> items = new List<oGq.PG7>();

        private VJc.ProjectDocument designDocument;

        private string name;

        public readonly Collections.UniqueList<zuJ.Duk> qt6C = new Collections.UniqueList<zuJ.Duk>();

        public ShortcutFileType yt67;

        public string Kt6o;

        private bool skipTranslation;

        private bool keepSourceText;

        private bool extraOption;

        public abstract pJE.tJh jC6t(oGq.PG7 item);

        public abstract ox7b.IImage dC6l(Guid id, bool flag = false);

        public abstract bool qC61(zuJ.Duk key);

        public abstract bool rC6G(zuJ.Duk key, bool flag);

        public abstract string yC6E(Guid id);

        public abstract I2Z.b24 fC6y(Guid id);

        protected abstract void Dispose(bool disposing);

        protected TGu(string projectFile, string globalVariableFile)
        {
            this.projectFile = projectFile;
            this.globalVariableFile = globalVariableFile;
        }

        /// <summary>
        /// Runs Ht6w first and nt6t second: a path such as a\b has its backslashes turned into
        /// slashes before zTxe sees it, and the nt6t replacement then applies to zTxe's result.
        /// </summary>
        public static string atYz(object obj)
        {
            return nt6t(Ht6w(obj));
        }

        /// <summary>
        /// The argument must be a string, because any other type fails the cast; a null argument
        /// fails at Replace.
        /// </summary>
        public static string Ht6w(object obj)
        {
            return IVT.HVG.zTxe(((string)obj).Replace('\\', '/'), false);
        }

        private static string nt6t(object obj)
        {
            return ((string)obj).Replace(wxDc.FxDB.bJku(32352), wxDc.FxDB.bJku(80228));
        }

        public string ft6M(Guid id)
        {
            return yC6E(id);
        }

        public string gt6y(Guid id)
        {
            return "";
        }

        /// <summary>
        /// Linear scan that returns null when no item matches, so callers must check the result.
        /// </summary>
        public oGq.PG7 ct6T(Guid id)
        {
            Guid guid = id;
            foreach (oGq.PG7 item in items)
            {
                if (item.ttY5() == guid)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// True only when qt6C has a first element whose Key equals key.Key; an empty collection
        /// leaves firstKey null and gives false.
        /// </summary>
        public bool ct6h(zuJ.Duk key)
        {
            Guid guid = key.Key;
            zuJ.Duk first = Wgh.zgc.RTqu<zuJ.Duk>(qt6C);
            Guid? firstKey = first?.Key;
            if (firstKey.HasValue)
            {
                return guid == firstKey.GetValueOrDefault();
            }
            return false;
        }

        /// <summary>
        /// Binds the item to this owner through GtY6 before storing it, and makes no duplicate
        /// check, so registering the same item twice stores it twice.
        /// </summary>
        protected void Ht60(oGq.PG7 item)
        {
            item.GtY6(this);
            items.Add(item);
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When neither Kt63 nor jt6g is set, both text and prefix are first passed through DT1g;
        /// setting either flag leaves them as given.
        /// </summary>
        protected string StYL(string text, string prefix)
        {
            if (!Kt63() && !jt6g())
            {
                text = hVv.VV2.DT1g(text);
                prefix = hVv.VV2.DT1g(prefix);
            }
            // Null or empty text yields the prefix alone, without the separator string.
            if (!string.IsNullOrEmpty(text))
            {
                return prefix + wxDc.FxDB.bJku(80218) + text;
            }
            return prefix;
        }

        /// <summary>
        /// True for exactly two shortcut types, TeamLib and Lib.
        /// </summary>
        public bool Bt6a()
        {
            if (yt67 == ShortcutFileType.TeamLib)
            {
                return true;
            }
            if (yt67 == ShortcutFileType.Lib)
            {
                return true;
            }
            return false;
        }

        public VJc.ProjectDocument DesignDocument
        {
            get
            {
                return designDocument;
            }
            set
            {
                designDocument = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Applies to Name the same replacement that atYz applies as its second step; a null Name
        /// throws at Replace.
        /// </summary>
        public string Dt6R()
        {
            return nt6t(Name);
        }

        public bool jt6g()
        {
            return skipTranslation;
        }

        public void wt6P(bool value)
        {
            skipTranslation = value;
        }

        public string wt6v()
        {
            return projectFile;
        }

        public string At6m()
        {
            return globalVariableFile;
        }

        public IEnumerable<oGq.PG7> Ht6B()
        {
            return items;
        }

        public bool Kt63()
        {
            return keepSourceText;
        }

        public void St61(bool value)
        {
            keepSourceText = value;
        }

        public bool St6Q()
        {
            return extraOption;
        }

        public void Yt6G(bool value)
        {
            extraOption = value;
        }
    }
}
