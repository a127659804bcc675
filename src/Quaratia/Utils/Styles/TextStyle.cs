/*
 * Defines a widget text style whose lookups check an empty ValueDefaults table before deferring to
 * the base, and whose DefaultStyle is DefaultObj. PopulateCachedProperties first clears the
 * fill-color and line-color capability flags. Then, only while caching, it caches each name in
 * WidgetStyleBase.CommonPropNames.
 */
namespace Quaratia.Utils.Styles
{
    using Quaratia.Constants;
    using Quaratia.Platform.Controls;
    using Quaratia.Styles;
    using Intellipen;
    using System;
    using System.Collections.Generic;
    using Util;

    public class TextStyle : WidgetStyleBase
    {
        public static readonly FrozenList<PName> ApplicablePropNames;

        /// <summary>
        /// The table is never filled here, so GetStyleValue always falls through to the base
        /// lookup.
        /// </summary>
        private static readonly Dictionary<PName, object> ValueDefaults = new Dictionary<PName, object>();

        public static readonly TextStyle DefaultObj;

        protected override object GetStyleValue(PName propName)
        {
            if (ValueDefaults.ContainsKey(propName))
            {
                return ValueDefaults[propName];
            }

            return base.GetStyleValue(propName);
        }

        public override Style DefaultStyle => DefaultObj;

        public TextStyle(IIntelliModel parent, string name, bool isDefault = false) : base(parent, name, isDefault)
        {
        }

        public TextStyle(IIntelliModel parent, Guid guid) : base(parent, guid)
        {
        }

        public override string TypeName => "TextStyle";

        public override void PopulateCachedProperties()
        {
            // These flags are cleared on every call, even when caching is off and nothing is
            // cached.
            this.Capabilities = this.Capabilities & ~Capabilities.HAS_FILL_COLOR;
            this.Capabilities = this.Capabilities & ~Capabilities.HAS_LINE_COLOR;
            if (this.IsCaching)
            {
                foreach (PName current in WidgetStyleBase.CommonPropNames)
                {
                    // Cached values are labelled with the same EncodedStrings prefix plus Name
                    // that TextFormatStyle uses.
                    this.CacheProperty(CachedProperty.Create(current, this.GetStyleValue(current), EncodedStrings.Get(407902) + this.Name));
                }
            }
        }
    }
}
