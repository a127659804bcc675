using System;

namespace zuJ
{
    /// <summary>
    /// A category of a widget library: a key, a title and a tooltip, and the folder it was read
    /// from (build B's twin is AnR.MnY).
    /// </summary>
    public class Duk
    {
        private readonly string _title;
        private readonly string _defaultToolTip;
        private string _toolTip;
        private readonly Guid _key;
        private readonly string _path;

        /// <summary>The title.</summary>
        public string itCz()
        {
            return _title;
        }

        /// <summary>The tooltip given when the category was made (else the title).</summary>
        public string Rtbt()
        {
            return _defaultToolTip;
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }

        public Guid Key
        {
            get { return _key; }
        }

        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// When tooltip is null, both the default and the current tooltip fall back to the title.
        /// </summary>
        public Duk(Guid key, string title, string tooltip = null, string path = null)
        {
            _key = key;
            _title = title;
            _defaultToolTip = tooltip ?? title;
            _path = path;
            ToolTip = tooltip ?? title;
        }

        /// <summary>
        /// Equality and hashing use only Key, so two instances with the same key but different
        /// titles count as the same category and share one dictionary slot.
        /// </summary>
        public override bool Equals(object obj)
        {
            Duk other = obj as Duk;
            return (object)other != null && Key.Equals(other.Key);
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        public static bool operator ==(Duk a, Duk b)
        {
            return (object)a == null ? (object)b == null : a.Equals(b);
        }

        public static bool operator !=(Duk a, Duk b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Shared instance keyed by Guid.Empty; it equals any other instance built with Guid.Empty.
        /// </summary>
        public static readonly Duk ftbv = new Duk(Guid.Empty, "", "");
    }
}
