/*
 * Keeps a repository of styles of one type: a default style, a registered Styles list, an
 * UnregistedStyles list, and DuplicateStyleIds mapping an id to the id that replaces it. Lookups
 * by id go through GetStyle, which memoises FindStyle results in one dictionary per
 * createIfNotFound mode. FindStyle applies the duplicate mapping first and then searches Styles,
 * reaching UnregistedStyles only when createIfNotFound is true. OnStyleChange empties both caches
 * before raising StyleChanged, and OnLoadComplete swaps each mapped style in Styles for its
 * replacement.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.Types.Repositorydef
{
	public abstract class StyleReposity<Style_type> : pxsC.gxsT where Style_type : XxxR.jxx6
    {
		private Style_type _defaultStyle;
		public List<Style_type> Styles;
		public List<Style_type> UnregistedStyles;
        /// <summary>
        /// An id with no entry here resolves to itself; see ConvertDuplicateStyleId.
        /// </summary>
        public Dictionary<Guid, Guid> DuplicateStyleIds;
        /// <summary>
        /// Null results are stored too, so a style added after a miss stays invisible to GetStyle
        /// until ClearCachedStyles or OnStyleChange runs.
        /// </summary>
        private readonly Dictionary<Guid, Style_type> _cachedStylesAfterFindStyle;
        /// <summary>
        /// Kept apart from the other cache so that a null cached without creation never answers a
        /// lookup that may also search UnregistedStyles.
        /// </summary>
        private readonly Dictionary<Guid, Style_type> _cachedStylesAfterFindStyleNotCreate;
        private readonly rVz.qVm _eventHandlerList;
        private string _mockupFilePathWithoutExt;

        public abstract Style_type CreateStyle(Style_type refStyle = null);

        protected StyleReposity(gzw.qzn m) : base(m)
        {
            Styles = new List<Style_type>();
            UnregistedStyles = new List<Style_type>();
            DuplicateStyleIds = new Dictionary<Guid, Guid>();
            _cachedStylesAfterFindStyle = new Dictionary<Guid, Style_type>();
            _cachedStylesAfterFindStyleNotCreate = new Dictionary<Guid, Style_type>();
            _eventHandlerList = new rVz.qVm();
            _mockupFilePathWithoutExt = "";
        }

        protected StyleReposity(gzw.qzn m, Guid mockupId) : base(m, mockupId)
        {
            Styles = new List<Style_type>();
            UnregistedStyles = new List<Style_type>();
            DuplicateStyleIds = new Dictionary<Guid, Guid>();
            _cachedStylesAfterFindStyle = new Dictionary<Guid, Style_type>();
            _cachedStylesAfterFindStyleNotCreate = new Dictionary<Guid, Style_type>();
            _eventHandlerList = new rVz.qVm();
            _mockupFilePathWithoutExt = "";
        }
        public Style_type DefaultStyle
		{
			get
			{
				return _defaultStyle;
			}
			set
			{
				_defaultStyle = value;
			}
		}
		public IEnumerable<Style_type> AllStyles
		{
			get
			{
				return Wgh.zgc.vTql<Style_type>(Styles, new []{DefaultStyle});
			}
		}

        public IEnumerable<Style_type> AllStyles0
        {
            get
			{
				return Wgh.zgc.vTqG<Style_type>(Styles, UnregistedStyles);
			}
        }
        public virtual IEnumerable<Style_type> GetStylesForCopy(Style_type item)
        {
            return Styles;
        }
        public IEnumerable<string> GetStyleNamesForCopy(Style_type style)
        {
            return Wgh.zgc.Select<Style_type, string>(GetStylesForCopy(style), s => s.Name);
        }
        /// <summary>
        /// With DuplicateStyleIds {A→B}, A returns B and any other id comes back unchanged.
        /// </summary>
        private Guid ConvertDuplicateStyleId(Guid id)
        {
            return !DuplicateStyleIds.ContainsKey(id) ? id : DuplicateStyleIds[id];
        }
        /// <summary>
        /// Searches UnregistedStyles only, matching on Id; Styles is not consulted.
        /// </summary>
        public Style_type FindCachedStyle(Guid newId)
        {
            return Wgh.zgc.dTqq<Style_type>(UnregistedStyles, style => style.Id == newId);
        }
        public void ClearCachedStyles()
        {
            _cachedStylesAfterFindStyle.Clear();
            _cachedStylesAfterFindStyleNotCreate.Clear();
        }
        /// <summary>
        /// For example, GetStyle(X, false) caches null for an id present only in UnregistedStyles,
        /// while GetStyle(X, true) fills the other cache with that unregistered style.
        /// </summary>
        public Style_type GetStyle(Guid id, bool createIfNotFound = true)
        {
            if (createIfNotFound)
            {
                Style_type style;
                if (_cachedStylesAfterFindStyle.TryGetValue(id, out style))
                    return style;
                return (_cachedStylesAfterFindStyle[id] = FindStyle(id, true));
            }
            Style_type style1;
            if (_cachedStylesAfterFindStyleNotCreate.TryGetValue(id, out style1))
                return style1;
            return (_cachedStylesAfterFindStyleNotCreate[id] = FindStyle(id, false));
        }
        private Style_type FindStyle(Guid id, bool createIfNotFound)
        {
            if (DuplicateStyleIds.ContainsKey(id))
            {
                Guid newId = ConvertDuplicateStyleId(id);
                var style = Wgh.zgc.dTqq<Style_type>(Styles, s => s.Id == newId);
                if(style == null)
                {
                    // If the replacement id is not in Styles, UnregistedStyles is tried only when
                    // creation is allowed.
                    style = createIfNotFound ? FindCachedStyle(newId) : default(Style_type);
                }
                // When the replacement is found nowhere, the lookup falls through to the original
                // id.
                if (style != null)
                    return style;
            }
            var found = Wgh.zgc.dTqq<Style_type>(Styles, s => s.Id == id);
            if (found == null)
            {
                if (!createIfNotFound)
                    return default(Style_type);
                // No style is created here: createIfNotFound only widens the search to
                // UnregistedStyles, so the result can still be null.
                found = FindCachedStyle(id);
            }
            return found;
        }

        public Style_type GetStyleFromIdOrDefault(Guid id)
        {
            // This id maps straight to DefaultStyle and bypasses both caches.
            if (id == nxde.UxdK.nm1D)
                return DefaultStyle;
            return GetStyle(id, true);
        }

        /// <summary>
        /// Matches names in Styles only; UnregistedStyles is not searched.
        /// </summary>
        public Style_type FindStyleByName(string styleName)
        {
            return Wgh.zgc.dTqq<Style_type>(Styles, s => s.Name == styleName);
        }

        public event EventHandler StyleChanged
        {
            add
            {
                _eventHandlerList.Add(value, true);
            }
            remove
            {
                _eventHandlerList.Remove(value);
            }
        }

        public void OnStyleChange(EventArgs e)
        {
            // Caches are cleared before handlers run, so a GetStyle call from a handler sees the
            // current lists instead of stale results.
            ClearCachedStyles();
            _eventHandlerList.Raise(this, e);
        }

        protected static void AddDefaultStyle(XxxR.jxx6 style, Jr9.brh<Quaratia.Constants.PName> dict, bool isTextStyle = false)
        {
            style.omBQ = true;
            style.KeepProps(dict);
            style.rmWF(dict, isTextStyle);
        }

        /// <summary>
        /// Example: Styles [A, C], DuplicateStyleIds {A→B}, UnregistedStyles [B] ends as Styles [B,
        /// C] and UnregistedStyles [A].
        /// </summary>
        protected override void OnLoadComplete()
        {
			foreach (var id in Wgh.zgc.ITqD<Guid>(Wgh.zgc.Select<Style_type, Guid>(Styles, style => style.Id)))
			{
				var duplicateStyleId = ConvertDuplicateStyleId(id);
				if (duplicateStyleId == id)
					continue;
				var style = Wgh.zgc.dTqq<Style_type>(Styles, x => x.Id == id);
				if (style == null)
					continue;
				var fromIndex = Styles.IndexOf(style);
				Styles.Remove(style);
				UnregistedStyles.Add(style);
				var duplicateStyle = Wgh.zgc.dTqq<Style_type>(UnregistedStyles, x => x.Id == duplicateStyleId);
				// With no replacement among UnregistedStyles, the mapped style is still moved out
				// of Styles and nothing takes its place.
				if (duplicateStyle != null)
				{
					UnregistedStyles.Remove(duplicateStyle);
					Styles.Insert(fromIndex, duplicateStyle);
				}
			}
            base.OnLoadComplete();
        }
    }
}
