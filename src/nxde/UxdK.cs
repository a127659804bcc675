#pragma warning disable
using System;
using System.Collections.Generic;
using Quaratia.Constants;
namespace nxde
{
    /// <summary>
    /// The document's style sheet of object styles (build A: vAUD.LAU7, build B: Xre0.zreQ).
    /// </summary>
    public class UxdK : global::Quaratia.Types.Repositorydef.StyleReposity<global::HxxX.lxxp>
    {
        /// <summary>
        /// Identity and name given to DefaultStyle, so every library shares the same default.
        /// Their values are hidden in every build (A's kAOB/xAOY have no initialiser either).
        /// </summary>
        public static readonly global::System.Guid nm1D;
        public static readonly global::System.String em17;
        /// <summary>The neutral image filter: no hue turn, saturation and contrast 1.</summary>
        public static readonly global::ColorTransforms.ImageColorTransform Hm1U = new global::ColorTransforms.ImageColorTransform();
        /// <summary>The settings the styles of a style sheet hold (build A's VOPp.oOP2.KO52).</summary>
        private static readonly global::Jr9.brh<PName> StyleProps = new global::Jr9.brh<PName>(new PName[]
        {
            PName.FONT_NAME,
            PName.FONT_WEIGHT,
            PName.FONT_STYLE,
            PName.FONT_STRETCH,
            PName.FONT_SIZE,
            PName.BOLD,
            PName.ITALIC,
            PName.UNDERLINE,
            PName.FORE_GROUND_FILL,
            PName.BORDER_FILL,
            PName.BORDER_WIDTH,
            PName.LINE_PATTERN,
            PName.BORDER_VISIBILITY,
            PName.CORNER_RADIUS,
            PName.CORNER_VISIBILITY,
            PName.FILL,
            PName.OPACITY,
            PName.OUTER_SHADOW,
            PName.INNER_SHADOW,
            PName.TEXT_SHADOW,
            PName.HORIZONTAL_ALIGNMENT,
            PName.VERTICAL_ALIGNMENT,
            PName.PADDING_LEFT,
            PName.PADDING_TOP,
            PName.PADDING_RIGHT,
            PName.PADDING_BOTTOM,
            PName.LINE_SPACING,
            PName.CHARACTER_SPACING,
            PName.TEXT_BASELINE,
            PName.LETTER_CASE,
            PName.STRIKETHROUGH,
            PName.IMAGE,
            PName.IMAGE_FILTER
        });
        /// <summary>
        /// Constructor for a new style sheet: it starts with the shared default style. The built-in
        /// library styles (A's InitializeDefaultStyles/EnsureLibraryStyles) are not made here yet.
        /// </summary>
        public UxdK(global::gzw.qzn document) : base(document)
        {
            this.DefaultStyle = new global::HxxX.lxxp(document, global::nxde.UxdK.em17, true);
            this.DefaultStyle.Overrides = true;
            this.DefaultStyle.Id = global::nxde.UxdK.nm1D;
        }
        public static global::Jr9.brh<PName> Ym1E()
        {
            return StyleProps;
        }
        /// <summary>
        /// The built-in library styles by name (A's DAOT). Which names are built in, their fixed ids
        /// (A's dAOw) and their settings (A's oAOL) are hidden strings in every build, so mm1i makes
        /// the entry for a name, with the default settings, the first time the name is asked for.
        /// </summary>
        private readonly Dictionary<global::System.String, global::HxxX.lxxp> builtInStyles = new Dictionary<global::System.String, global::HxxX.lxxp>();
        /// <summary>Library styles read from the file; they win over the built-in ones (A's LAOb).</summary>
        private readonly Dictionary<global::System.String, global::HxxX.lxxp> loadedStyles = new Dictionary<global::System.String, global::HxxX.lxxp>();
        public Dictionary<global::System.String, global::HxxX.lxxp> zm1C()
        {
            return this.loadedStyles;
        }
        /// <summary>
        /// Styles loaded from the file take precedence over built-in styles with the same name.
        /// Returns null when neither has the name.
        /// </summary>
        public global::HxxX.lxxp jm1M(global::System.String name, global::System.Boolean includeLoaded = true)
        {
            if (includeLoaded && this.loadedStyles.ContainsKey(name))
            {
                return this.loadedStyles[name];
            }
            if (this.builtInStyles.ContainsKey(name))
            {
                return this.builtInStyles[name];
            }
            return null;
        }
        /// <summary>
        /// The document's library style for a built-in name: the one in the list with the built-in's
        /// id, else a copy of the loaded style, else of the built-in one (A's mAO1). A resets the
        /// settings only for one built-in whose name is hidden, so resetProperties changes nothing here.
        /// </summary>
        public global::HxxX.lxxp mm1i(global::System.String name, global::System.Boolean resetProperties = false)
        {
            global::HxxX.lxxp builtIn;
            if (!this.builtInStyles.TryGetValue(name, out builtIn))
            {
                builtIn = new global::HxxX.lxxp(this.Vmsi(), name, false);
                this.builtInStyles[name] = builtIn;
            }
            var existing = this.GetStyle(builtIn.Id, true);
            if (existing != null)
            {
                return existing;
            }
            global::HxxX.lxxp loaded;
            return this.CreateLibraryStyle(this.loadedStyles.TryGetValue(name, out loaded) ? loaded : builtIn);
        }
        /// <summary>
        /// Returns the list style with the source's identity (by id, else by name) if there is one.
        /// Otherwise a copy of the source's style settings, under its name and id, is added at the
        /// end of the list and the listeners are told.
        /// </summary>
        private global::HxxX.lxxp CreateLibraryStyle(global::HxxX.lxxp source)
        {
            var style = global::HxxX.lxxp.Create(global::System.Linq.Enumerable.Where(source.Props, p => StyleProps.Contains(p.Name)), source.Name, this.Vmsi());
            style.Id = source.Id;
            var existing = this.FindStyle(new global::sxsw.zxsn(style), null);
            if (existing != null)
            {
                return existing;
            }
            this.AddStyle(style);
            return style;
        }
        /// <summary>
        /// The styles with nothing here to stand for them, by id or as a variant (A's sAU5). A's also
        /// makes the built-in library ones from the loaded library styles and drops them from the
        /// result; which styles are built in is hidden (see builtInStyles), so that step is left out.
        /// </summary>
        public IEnumerable<global::HxxX.lxxp> Xm1T(IEnumerable<global::HxxX.lxxp> styles)
        {
            return global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Where(styles, style => this.FindStyle(new global::sxsw.zxsn(style), null) == null));
        }
        /// <summary>
        /// Merges styles from another sheet (A's VAOg). The default style takes the given default's
        /// settings. A style with a counterpart here takes the style settings it holds; one equal to
        /// a style here (IsSameStyle) is mapped to it through DuplicateStyleIds; any other is added as a copy
        /// under its own id, in the source sheet's library when one is given. True when a setting
        /// applied or a style was added.
        /// </summary>
        public global::System.Boolean hm1q(global::HxxX.lxxp defaultStyle, IEnumerable<global::HxxX.lxxp> styles, global::nxde.UxdK source = null)
        {
            var changed = this.DefaultStyle.AmWY(defaultStyle, false, true);
            foreach (var style in styles)
            {
                var settings = global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Where(style.Props, p => StyleProps.Contains(p.Name)));
                var match = this.FindStyle(new global::sxsw.zxsn(style), null);
                if (match != null)
                {
                    changed |= match.smWr(settings, false, true);
                    continue;
                }
                var same = global::System.Linq.Enumerable.FirstOrDefault(this.Styles, s => this.IsSameStyle(style, s));
                if (same != null)
                {
                    this.DuplicateStyleIds[style.Id] = same.Id;
                    continue;
                }
                var created = global::HxxX.lxxp.Create(settings, style.Name, this.Vmsi());
                created.Id = style.Id;
                created.LibraryName = source != null ? source.Vmsi().Name : style.LibraryName;
                created.LibraryId = source != null ? source.EmsJ() : style.LibraryId;
                this.AddStyle(created);
                changed = true;
            }
            return changed;
        }
        /// <summary>
        /// Two styles are the same when their names match and, for every style setting, an override
        /// on the first matches the second's override or, when the second has none, the default
        /// style's value; an override only on the second makes them differ (A's RAOx).
        /// </summary>
        private global::System.Boolean IsSameStyle(global::HxxX.lxxp first, global::HxxX.lxxp second)
        {
            if (second.Name != first.Name)
            {
                return false;
            }
            foreach (PName name in StyleProps)
            {
                var mine = first[name];
                var theirs = second[name];
                if (mine != null && mine.Overridden)
                {
                    var other = theirs != null && theirs.Overridden ? theirs : this.DefaultStyle[name];
                    if (other == null || !mine.SameValue(other))
                    {
                        return false;
                    }
                }
                else if (theirs != null && theirs.Overridden)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// A new style with the given settings, under the name and library of the saved identity,
        /// added at the end of the list (A's AAOI; the readable StyleMap calls it StyleList.Style).
        /// </summary>
        public global::HxxX.lxxp Tm1x(global::System.Collections.Generic.IEnumerable<global::dxd7.PropertyValue> properties, global::sxsw.zxsn source)
        {
            var style = this.CreateStyle(null);
            style.Name = source.Name;
            style.LibraryId = source.LibraryId;
            style.LibraryName = source.LibraryName;
            style.smWr(properties, false, true);
            this.AddStyle(style);
            return style;
        }
        /// <summary>
        /// Adds a style at the end of the list and tells the listeners (A's AddStyle also places a
        /// library style next to its built-in siblings and reuses an equal hidden style; not here).
        /// Also registers an object's new own style (A's KAUP, B's Hny4 at their call sites).
        /// </summary>
        public void AddStyle(global::HxxX.lxxp style)
        {
            this.Styles.Add(style);
            this.OnStyleChange(global::System.EventArgs.Empty);
        }
        // The stored type name (A: ULf1(304890), B: qESJ(296808)) is the one Dop.z090 loads
        // into StyleSheet as UxdK, as the readable StyleStore gives it.
        public override global::System.String TypeName
        {
            get
            {
                return wxDc.FxDB.bJku(297158);
            }
        }
        /// <summary>
        /// Returns the style followed by DefaultStyle. The order matters: the style comes first and
        /// the default second.
        /// </summary>
        public global::Sxxh.ixxc dm1t(global::HxxX.lxxp style)
        {
            return new global::Sxxh.ixxc(new global::HxxX.lxxp[]
            {
                style,
                this.DefaultStyle
            });
        }
        /// <summary>
        /// A style by the identity: by its id among the public styles, else the first public style
        /// that is a variant of it, else the one the state rebuilds from its saved settings (none
        /// without a state).
        /// </summary>
        public global::HxxX.lxxp FindStyle(global::sxsw.zxsn info, global::Oxxk.dxxN state)
        {
            var style = this.GetStyle(info.Id, false) ?? global::System.Linq.Enumerable.FirstOrDefault(this.Styles, s => s.IsVariantOf(info));
            if (style == null && state != null)
            {
                style = state.OmR7(info, this);
            }
            return style;
        }
        /// <summary>
        /// A new local style of the document, named after its template (after the default style
        /// without one), holding only the style settings and overriding none of them (A's YFr7).
        /// </summary>
        public override global::HxxX.lxxp CreateStyle(global::HxxX.lxxp template = null)
        {
            var source = template ?? this.DefaultStyle;
            var style = new global::HxxX.lxxp(this.Vmsi(), source != null ? source.Name : null, true) { Overrides = false };
            style.KeepProps(StyleProps);
            return style;
        }
    }
}
