using System;

namespace AnR
{
    public class MnY
    {
        private readonly string _title;
        private readonly string _defaultToolTip;
        private string _toolTip;
        private readonly Guid _key;
        private readonly string _path;

        public bool wjmB;

        public string jjmf() => _title;

        public string HjmZ() => _defaultToolTip;

        public string? ToolTip
        {
            get => _toolTip;
            set
            {
                _toolTip = value;
            }
        }

        public Guid Key => _key;

        public string Path => _path;

        /// <summary>
        /// When tooltip is null, both the default and the current tooltip fall back to the title.
        /// </summary>
        public MnY(Guid key, string title, string tooltip = null, string path = null)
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
        public override bool Equals(object obj) => obj is MnY info && Key.Equals(info.Key);
        public override int GetHashCode() => Key.GetHashCode();

        public static bool operator ==(MnY a, MnY b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(MnY a, MnY b) => !(a == b);

        /// <summary>
        /// Shared instance keyed by Guid.Empty; it equals any other instance built with Guid.Empty.
        /// </summary>
        public static readonly MnY gjmH = new(Guid.Empty, "", "");
    }
}
