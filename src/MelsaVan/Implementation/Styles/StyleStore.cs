/*
 * Keeps a project's styles and turns built-in style definitions into editable project styles. The
 * constructor builds a default style and a table of preset styles, then copies the text styles
 * into the base class's GreyAreaStyles list through CreateFromSystemStyle. Lookups check the style
 * id first, then a library identity match, then an optional resolver. Imports do one of three
 * things with each style: merge it into a matching style, map its id to an identical style, or
 * register it as a new style placed to follow the source store's order. OnLoadComplete applies
 * version-gated upgrades to SystemStyleDictionary in ascending revision order, then calls the base
 * implementation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Constants;
using MelsaVan.Resources;
using MelsaVan.Utilities;
using MelsaVan.Implementation.Styles.Resources.Fills;
using AxColor = global::XrKJ.WrKo;
using PointD = global::Quaratia.Geometry.Vector2D;
using Shadow = global::VrxX.brxf;


namespace MelsaVan.Implementation.Styles
{
    /// <summary>
    /// Three style sets meet here: DefaultStyle, the presets built at construction, and the system
    /// styles filled in when loading completes. Project-level copies of these styles live in
    /// GreyAreaStyles.
    /// </summary>
    public class StyleStore : StyleBase<Rulesets.Style>
    {
        /// <summary>
        /// SystemStyleId and SystemStyleName are given to DefaultStyle, both at construction and
        /// again during the StyleRevision7 upgrade.
        /// </summary>
        public static readonly Guid SystemStyleId = new Guid(ProtectedStrings.Get(409338));
        public static readonly String SystemStyleName = L10N.Prototype(ProtectedStrings.Get(51570));
        /// <summary>
        /// SetDefaultIdentity and CreateFromSystemStyle choose between the next two library ids by
        /// name: the label ProtectedStrings.Get(300108) goes to BorderLibraryId and every other
        /// label goes to NewLibraryId. IsDefaultLibraryStyle treats both ids as built-in.
        /// </summary>
        private static readonly Guid NewLibraryId = new Guid(ProtectedStrings.Get(409414));
        private static readonly Guid BorderLibraryId = new Guid(ProtectedStrings.Get(409490));
        /// <summary>
        /// AssignPropertiesReflectively gives every name in this array the same baseline of fills,
        /// near alignment, zero border and zero padding. ApplyHeadingDefaults then sets sizes for
        /// entries 1 to 6 only, so entry 0 keeps the baseline font.
        /// </summary>
        public static readonly String[] BorderLabels = new String[] { ProtectedStrings.Get(208646), ProtectedStrings.Get(301908), ProtectedStrings.Get(301956), ProtectedStrings.Get(302004), ProtectedStrings.Get(302052), ProtectedStrings.Get(302100), ProtectedStrings.Get(302148) };
        /// <summary>
        /// Each key is a preset or system style name, and its Guid is the fixed id that
        /// SetDefaultIdentity stamps on every style with that name. The constructor and
        /// OnLoadComplete create one style for each key. A name that is not a key makes the indexer
        /// throw KeyNotFoundException. A duplicate key makes the collection initializer throw,
        /// which breaks type initialization.
        /// </summary>
        public static readonly Dictionary<String, Guid> LabelToTextStyleGuid = new Dictionary<string, Guid>()
        {
            { ProtectedStrings.Get(17656), new Guid(ProtectedStrings.Get(409566)) },
            { ProtectedStrings.Get(17840), new Guid(ProtectedStrings.Get(409642)) },

            { BorderLabels[1], new Guid(ProtectedStrings.Get(409718)) },
            { BorderLabels[2], new Guid(ProtectedStrings.Get(409794)) },
            { BorderLabels[3], new Guid(ProtectedStrings.Get(409870)) },
            { BorderLabels[4], new Guid(ProtectedStrings.Get(409946)) },
            { BorderLabels[5], new Guid(ProtectedStrings.Get(410022)) },
            { BorderLabels[6], new Guid(ProtectedStrings.Get(410098)) },
            { BorderLabels[0], new Guid(ProtectedStrings.Get(410166)) },

            { ProtectedStrings.Get(17900), new Guid(ProtectedStrings.Get(410242)) },
            { ProtectedStrings.Get(301748), new Guid(ProtectedStrings.Get(410318)) },
            { ProtectedStrings.Get(301828), new Guid(ProtectedStrings.Get(410394)) },
            { ProtectedStrings.Get(294744), new Guid(ProtectedStrings.Get(410470)) },
            { ProtectedStrings.Get(294676), new Guid(ProtectedStrings.Get(410546)) },
            { ProtectedStrings.Get(16166), new Guid(ProtectedStrings.Get(410622)) },
            { ProtectedStrings.Get(16798), new Guid(ProtectedStrings.Get(410698)) },
            { ProtectedStrings.Get(16612), new Guid(ProtectedStrings.Get(410774)) },
            { ProtectedStrings.Get(16554), new Guid(ProtectedStrings.Get(410850)) },
            { ProtectedStrings.Get(16738), new Guid(ProtectedStrings.Get(410926)) },
            { ProtectedStrings.Get(16672), new Guid(ProtectedStrings.Get(411002)) },
            { ProtectedStrings.Get(300108), new Guid(ProtectedStrings.Get(411078)) },
            { ProtectedStrings.Get(18114), new Guid(ProtectedStrings.Get(411154)) },
            { ProtectedStrings.Get(17722), new Guid(ProtectedStrings.Get(411230)) },
            { ProtectedStrings.Get(16224), new Guid(ProtectedStrings.Get(411306)) },
            { ProtectedStrings.Get(16288), new Guid(ProtectedStrings.Get(411382)) },
            { ProtectedStrings.Get(16360), new Guid(ProtectedStrings.Get(411458)) },
            { ProtectedStrings.Get(16486), new Guid(ProtectedStrings.Get(411534)) },
            { ProtectedStrings.Get(18186), new Guid(ProtectedStrings.Get(411610)) },
            { ProtectedStrings.Get(18026), new Guid(ProtectedStrings.Get(411686)) },
            { ProtectedStrings.Get(16426), new Guid(ProtectedStrings.Get(411762)) },
            { ProtectedStrings.Get(209364), new Guid(ProtectedStrings.Get(411838)) },
            { ProtectedStrings.Get(83964), new Guid(ProtectedStrings.Get(411914)) },
            { ProtectedStrings.Get(17962), new Guid(ProtectedStrings.Get(411990)) },
            { ProtectedStrings.Get(300036), new Guid(ProtectedStrings.Get(412066)) },
            { ProtectedStrings.Get(299968), new Guid(ProtectedStrings.Get(412142)) },
            { ProtectedStrings.Get(17778), new Guid(ProtectedStrings.Get(412218)) }
        };

        /// <summary>
        /// Non-system instances keyed by name. They are built once by InitializeDefaultStyles and
        /// are the fallback whenever SystemStyleDictionary lacks a name.
        /// </summary>
        private readonly Dictionary<String, Rulesets.Style> _presetStyles = new Dictionary<string, Rulesets.Style>();
        /// <summary>
        /// When this is non-null at load completion, its styles overwrite same-named entries in
        /// SystemStyleDictionary, and the field is then cleared.
        /// </summary>
        private List<Rulesets.Style> _systemLibraryStyles;
        private readonly Dictionary<string, Rulesets.Style> _systemStyles = new Dictionary<string, Rulesets.Style>();
        /// <summary>
        /// Both values start as Center. The StyleRevision8 upgrade captures the label style's old
        /// alignments here before forcing that style to Center. ApplyLabelAlignment later copies
        /// these values into styles that do not set their own.
        /// </summary>
        private AxStringAlignment _labelVerticalAlignment = AxStringAlignment.Center, _labelHorizontalAlignment = AxStringAlignment.Center;

        /// <summary>
        /// These shared fills and shadows are the values AssignPropertiesReflectively and
        /// UpgradeHeadingStyles assign to built-in styles.
        /// </summary>
        public static readonly Fill FontFill = new FlatFill(AxColor.FromRgb(51, 51, 51));
        public static readonly Fill DefaultBorderColor = new FlatFill(AxColor.FromRgb(121, 121, 121));
        public static readonly Fill DefaultFill = FlatFill.Default();
        public static readonly Shadow DefaultOuterShadow = new Shadow(false, 5d, 5d, 5d, 0d, AxColor.FromArgb(89, 0, 0, 0));
        public static readonly Shadow DefaultInnerShadow = new Shadow(false, 0d, 5d, 5d, 0d, AxColor.FromArgb(89, 0, 0, 0));
        public static readonly Shadow DefaultTextShadow = new Shadow(false, 1d, 1d, 5d, 0d, AxColor.FromArgb(165, 0, 0, 0));
        public static readonly TextSettings DefaultTextSettings = new TextSettings();

        /// <summary>
        /// Starts with the same seven names as BorderLabels and adds two more. PromoteTextStyles
        /// creates a project style for each entry, so every entry must exist in
        /// SystemStyleDictionary or PresetStyles.
        /// </summary>
        public static readonly List<String> TextStyleLabels = new List<string>() { ProtectedStrings.Get(208646), ProtectedStrings.Get(301908), ProtectedStrings.Get(301956), ProtectedStrings.Get(302004), ProtectedStrings.Get(302052), ProtectedStrings.Get(302100), ProtectedStrings.Get(302148),
            ProtectedStrings.Get(294744), ProtectedStrings.Get(294676) };

        /// <summary>
        /// Serves as the property set for comparing, copying and normalizing styles throughout this
        /// class.
        /// </summary>
        public static OrderedSet<PName> RelevantProperties
        {
            get
            {
                return StyleUtils.AllProperties;
            }
        }

        /// <summary>
        /// Order matters here. PromoteTextStyles reads PresetStyles and makes each copy inherit
        /// from DefaultStyle, so both must exist first. SystemStyleDictionary is still empty at
        /// this point, so every promoted copy comes from a preset.
        /// </summary>
        public StyleStore(Project project) : base(project)
        {
            InitializeDefaultStyles();
            PromoteTextStyles(false);
        }
        
        public override String TypeName { get { return ProtectedStrings.Get(297158); } }

        public Dictionary<string, Rulesets.Style> PresetStyles
        {
            get
            {
                return _presetStyles;
            }
        }

        public Dictionary<string, Rulesets.Style> SystemStyleDictionary
        {
            get
            {
                return _systemStyles;
            }
        }

        /// <summary>
        /// Builds a two-element chain with the given style first and DefaultStyle second.
        /// </summary>
        public StyleChain CombineWithDefault(Rulesets.Style style)
        {
            return new StyleChain(new Rulesets.Style[] { style, DefaultStyle });
        }

        /// <summary>
        /// Adds newStyle to GreyAreaStyles and returns true only when an existing style object was
        /// reused in its place. When a source list is given, the insert position mirrors that list.
        /// Example: the source is [A, B, C] and newStyle matches B. If a local match for A sits at
        /// index 3, the new style is inserted at 4. If nothing before B matches locally but C
        /// matches at index 0, it goes to index 0.
        /// </summary>
        private bool RegisterStyle(Rulesets.Style newStyle, IEnumerable<Rulesets.Style> styles = null)
        {
            newStyle.SetProject(Project);
            bool orphanRestoredFlag = false;
            int oldIndex = -1;

            if (styles != null)
            {
                // Materialized so the identity search and the index lookup below see the same
                // sequence.
                styles = styles.ToList();
                var oldStyle = styles.FirstOrDefault(s => newStyle.CompareIdentity(s, LibraryId));
                if (oldStyle != null)
                {
                    var index = styles.ToList().IndexOf(oldStyle);
                    // Walks backwards from the entry just before the old position and takes the
                    // nearest source style that already exists locally. The new style is then
                    // inserted right after that style.
                    var replacementStyle = styles.Take(index).Reverse().Select(FindMatching).Where(s => s != null).FirstOrDefault();
                    if (replacementStyle != null)
                    {
                        oldIndex = GreyAreaStyles.IndexOf(replacementStyle) + 1;
                    }
                    else
                    {
                        // If nothing earlier matches, this searches forward from the old position
                        // itself and inserts before the first local match. If there is no match at
                        // all, IndexOf(null) gives -1, so the style is appended.
                        replacementStyle = styles.Skip(index).Select(FindMatching).Where(s => s != null).FirstOrDefault();
                        oldIndex = GreyAreaStyles.IndexOf(replacementStyle);
                    }
                }
            }

            // A style with the same id, or an orphan with the same library identity, is revived
            // instead of adding a second object. It takes newStyle's properties and name, and it
            // is the object that ends up in the list.
            var style = FindStyle(newStyle.Id, true);
            if (style == null)
            {
                style = OrphanStyles.FirstOrDefault(s => s.CompareIdentity(newStyle, LibraryId));
            }

            var oldStyle2 = style;
            var newStyle2 = newStyle;
            if (oldStyle2 != null)
            {
                OrphanStyles.Remove(oldStyle2);

                oldStyle2.ApplyProperties(newStyle, true, false);
                oldStyle2.Name = newStyle.Name;
                newStyle2 = oldStyle2;
                orphanRestoredFlag = true;
            }

            if (oldIndex == -1)
            {
                GreyAreaStyles.Add(newStyle2);
            }
            else
            {
                GreyAreaStyles.Insert(oldIndex, newStyle2);
            }

            // Raised on every path, including the reuse path.
            OnStyleChange(EventArgs.Empty);

            return orphanRestoredFlag;
        }

        /// <summary>
        /// A system entry wins over a preset of the same name unless includeSystem is false.
        /// Returns null when neither dictionary has the name.
        /// </summary>
        public Rulesets.Style GetSystemStyle(String name, bool includeSystem = true)
        {
            if (includeSystem && _systemStyles.ContainsKey(name))
            {
                return _systemStyles[name];
            }
            if (_presetStyles.ContainsKey(name))
            {
                return _presetStyles[name];
            }
            return null;
        }

        /// <summary>
        /// Returns the input styles that still have no local match after this pass. For each
        /// missing built-in library style whose name maps to a system key, a registered local copy
        /// is created and the style is dropped from the result.
        /// </summary>
        public IEnumerable<Rulesets.Style> PromoteSystemStyles(IEnumerable<Rulesets.Style> styles)
        {
            List<Rulesets.Style> missingStyles = styles.Where(IsMissing).ToList();
            // The filtered set is copied to a list because missingStyles is changed inside the
            // loop.
            foreach (var style in missingStyles.Where(IsDefaultLibraryStyle).ToList())
            {
                string key = StyleNames.ToSystemKey(style.Name);
                if (key != null && SystemStyleDictionary.ContainsKey(key))
                {
                    CreateFromSystemStyle(SystemStyleDictionary[key], true, false, false);
                    missingStyles.Remove(style);
                }
            }
            return missingStyles;
        }

        /// <summary>
        /// True for styles from either built-in library id. The name is not checked.
        /// </summary>
        public static bool IsDefaultLibraryStyle(Rulesets.Style style)
        {
            return style.LibraryId == NewLibraryId || style.LibraryId == BorderLibraryId;
        }

        /// <summary>
        /// Looks the style up by id, then by identity. For a built-in library style with a known
        /// system key, it falls back to an unregistered copy made from the system style. Otherwise
        /// it returns null.
        /// </summary>
        public Rulesets.Style ResolveStyle(Rulesets.Style style)
        {
            var result = FindStyle(style.Id, false) ?? FindMatching(style);
            if (result == null && IsDefaultLibraryStyle(style))
            {
                string key = StyleNames.ToSystemKey(style.Name);
                if (key != null && SystemStyleDictionary.ContainsKey(key))
                {
                    result = CreateFromSystemStyle(SystemStyleDictionary[key], false, false, false);
                }
            }
            return result;
        }

        /// <summary>
        /// Searches by the style's identity under this store's LibraryId, with no resolver
        /// fallback.
        /// </summary>
        public Rulesets.Style FindMatching(Rulesets.Style style)
        {
            return FindStyle(new StyleIdentity(style, LibraryId), null);
        }

        /// <summary>
        /// Tries the id first, then the first GreyAreaStyles entry that matches the identity, and
        /// asks the resolver only if both fail. A null resolver returns null on a miss.
        /// </summary>
        public Rulesets.Style FindStyle(StyleIdentity identity, StyleResolver resolver)
        {
            var style = FindStyle(identity.Id, false) ?? GreyAreaStyles.FirstOrDefault(s => s.Matches(identity));
            if (style == null && resolver != null)
            {
                style = resolver.Resolve(identity, this);
            }
            return style;
        }

        /// <summary>
        /// A null style returns the whole list. Otherwise a style qualifies if either its library
        /// id or its library name matches, so a renamed library still groups by id.
        /// </summary>
        public override IEnumerable<Rulesets.Style> GetLibraryStyles(Rulesets.Style style)
        {
            if (style == null)
            {
                return GreyAreaStyles;
            }
            var libraryId = style.LibraryId;
            var libraryName = style.LibraryName;
            return GreyAreaStyles.Where(s => s.LibraryId == libraryId || s.LibraryName == libraryName);
        }

        /// <summary>
        /// When this store's Library is shared, the given name and id are ignored and the store's
        /// own library is stamped on the style.
        /// </summary>
        private void SetLibrary(Rulesets.Style style, string libraryName, Guid libraryId)
        {
            style.LibraryName = Library.IsShared() ? Library.Name : libraryName;
            style.LibraryId = Library.IsShared() ? LibraryId : libraryId;
        }

        /// <summary>
        /// The id comes from LabelToTextStyleGuid, so name must be one of its keys. The library is
        /// BorderLibraryId for the label ProtectedStrings.Get(300108) and NewLibraryId for all
        /// others.
        /// </summary>
        private void SetDefaultIdentity(Rulesets.Style style, string name)
        {
            style.SetId(LabelToTextStyleGuid[name], false);
            SetLibrary(style,
                name == ProtectedStrings.Get(300108) ? ProtectedStrings.Get(51588) : ProtectedStrings.Get(51570),
                name == ProtectedStrings.Get(300108) ? BorderLibraryId : NewLibraryId);
        }

        /// <summary>
        /// Requires equal names and then compares every relevant property. The rule is not
        /// symmetric. Example: first overrides a border width of 1 and second does not. The result
        /// is equal only if DefaultStyle's border width is also 1. If only second overrides a
        /// property, the result is false at once.
        /// </summary>
        public bool HasSameProperties(Rulesets.Style first, Rulesets.Style second)
        {
            if (second.Name != first.Name)
            {
                return false;
            }
            foreach (PName property in RelevantProperties)
            {
                PValue firstValue = first[property];
                PValue secondValue = second[property];
                if (firstValue.Overridden)
                {
                    if (secondValue.Overridden)
                    {
                        if (!firstValue.ValueEquals(secondValue))
                        {
                            return false;
                        }
                    }
                    else if (!firstValue.ValueEquals(DefaultStyle[property]))
                    {
                        return false;
                    }
                }
                else if (secondValue.Overridden)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the first GreyAreaStyles entry with equal properties and records newStyle's id
        /// against it in _styleIdMapping. No style is added.
        /// </summary>
        public bool TryMapToExisting(Rulesets.Style newStyle)
        {
            var oldStyle = GreyAreaStyles.FirstOrDefault(s => HasSameProperties(newStyle, s));
            if (oldStyle != null)
            {
                _styleIdMapping[newStyle.Id] = oldStyle.Id;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The changed flag collects DefaultStyle updates, merges into matched styles and
        /// RegisterStyle results. Mapping an id, or registering a fresh style that RegisterStyle
        /// does not report as reused, leaves the flag unchanged.
        /// </summary>
        public bool ImportStyles(Rulesets.Style defaultStyle, IEnumerable<Rulesets.Style> newStyles, StyleStore source = null)
        {
            bool changed = defaultStyle != null ? DefaultStyle.ApplyProperties(defaultStyle, false, true) : false;
            foreach (var newStyle in newStyles)
            {
                var existing = FindMatching(newStyle);
                if (existing != null)
                {
                    changed |= existing.ApplyValues(newStyle.GetValues(RelevantProperties), false, true);
                }
                else if (!TryMapToExisting(newStyle))
                {
                    // A new style keeps the imported id and is flagged IsImported. Its library is
                    // the source store's library when one is given, otherwise the style's own.
                    // SetLibrary can override both with this store's library if that library is
                    // shared.
                    var style = Rulesets.Style.Create(newStyle.GetValues(RelevantProperties), newStyle.Name, Project, Capabilities.All);
                    style.IsImported = true;
                    style.SetId(newStyle.Id, false);
                    if (source != null)
                    {
                        SetLibrary(style, source.Library.Name, source.LibraryId);
                        changed |= RegisterStyle(style, source.GreyAreaStyles);
                    }
                    else
                    {
                        SetLibrary(style, newStyle.LibraryName, newStyle.LibraryId);
                        changed |= RegisterStyle(style, null);
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// LegacyName is set only by CreateFromSystemStyle when keepLegacyName is true. The first
        /// match wins.
        /// </summary>
        public Rulesets.Style FindByLegacyName(String name)
        {
            return GreyAreaStyles.FirstOrDefault(style => style.LegacyName == name);
        }

        /// <summary>
        /// Each block runs when the loaded file is older than the named revision, so an old file
        /// passes through several blocks in sequence. Blocks that index SystemStyleDictionary
        /// without ContainsKey assume that name is present and otherwise throw
        /// KeyNotFoundException.
        /// </summary>
        protected override void OnLoadComplete()
        {
            if (_systemLibraryStyles != null)
            {
                // Fresh system instances are registered for every label first. The loaded styles
                // then overwrite them by name, so labels missing from the loaded data still get a
                // built-in system style.
                foreach (var styleName in LabelToTextStyleGuid.Keys)
                {
                    RegisterDefaultStyle(styleName, true);
                }
                foreach (var s in _systemLibraryStyles)
                {
                    SystemStyleDictionary[s.Name] = s;
                }
                _systemLibraryStyles = null;
            }

            if (LoadedVersion < FileVersion.StyleRevision1)
            {
                SystemStyleDictionary[ProtectedStrings.Get(17778)].HorizontalAlignment = AxStringAlignment.Center;
            }

            if (LoadedVersion < FileVersion.StyleRevision2)
            {
                SystemStyleDictionary[ProtectedStrings.Get(17840)].HorizontalAlignment = AxStringAlignment.Center;
            }

            if (LoadedVersion < FileVersion.StyleRevision3)
            {
                var listStyle = SystemStyleDictionary[ProtectedStrings.Get(18114)];
                listStyle.HorizontalAlignment = AxStringAlignment.Near;
                listStyle.PaddingLeft = 3d;
                SystemStyleDictionary[ProtectedStrings.Get(299406)].VerticalAlignment = AxStringAlignment.Near;
                SystemStyleDictionary[ProtectedStrings.Get(83964)].BorderWidth = 1d;
                SystemStyleDictionary[ProtectedStrings.Get(209364)].BorderWidth = 1d;
            }

            // Drops three names, moves one style into AnnotationStyles under a new name and
            // re-creates it fresh. It then resets every remaining system style to a newly built
            // instance with its registered capabilities.
            if (LoadedVersion < FileVersion.StyleRevision4)
            {
                SystemStyleDictionary.Remove(ProtectedStrings.Get(299476));
                SystemStyleDictionary.Remove(ProtectedStrings.Get(299794));
                SystemStyleDictionary.Remove(ProtectedStrings.Get(409210));
                AnnotationStyles.Import(SystemStyleDictionary[ProtectedStrings.Get(17900)]);
                AnnotationStyles.Current().Name = ProtectedStrings.Get(409276);
                RegisterDefaultStyle(ProtectedStrings.Get(17900), true);
                UpgradeHeadingStyles();
                foreach (var s in SystemStyleDictionary.Values)
                {
                    var capabilities = CapabilityRegistry.Instance().ForStyle(s.Name);
                    s.ResetTo(CreateInstance(Project, s.Name, false), capabilities);
                }
            }

            // For files older than StyleRevision4, this runs UpgradeHeadingStyles a second time.
            if (LoadedVersion < FileVersion.StyleRevision5)
            {
                UpgradeHeadingStyles();
                if (LoadedVersion < FileVersion.StyleRevision6)
                {
                    SystemStyleDictionary[ProtectedStrings.Get(16554)].HorizontalAlignment = AxStringAlignment.Near;
                    SystemStyleDictionary[ProtectedStrings.Get(16612)].HorizontalAlignment = AxStringAlignment.Near;
                }
            }

            if (LoadedVersion < FileVersion.StyleRevision7)
            {
                if (LoadedVersion < FileVersion.StyleRevision8)
                {
                    // The label alignment must be read into the fields before it is forced to
                    // Center, or the old values would be lost.
                    PromoteTextStyles(LoadedVersion < FileVersion.StyleRevision3);
                    var labelStyle = SystemStyleDictionary[ProtectedStrings.Get(83964)];
                    _labelHorizontalAlignment = labelStyle.HorizontalAlignment;
                    _labelVerticalAlignment = labelStyle.VerticalAlignment;
                    labelStyle.HorizontalAlignment = AxStringAlignment.Center;
                    labelStyle.VerticalAlignment = AxStringAlignment.Center;
                }

                SystemStyleDictionary.Remove(ProtectedStrings.Get(299476));
                SystemStyleDictionary.Remove(ProtectedStrings.Get(299794));
                SystemStyleDictionary.Remove(ProtectedStrings.Get(409210));
                // Folds the style at ProtectedStrings.Get(300170) into a fresh
                // ProtectedStrings.Get(17656) system style and then removes it.
                if (SystemStyleDictionary.ContainsKey(ProtectedStrings.Get(300170)))
                {
                    RegisterDefaultStyle(ProtectedStrings.Get(17656), true);
                    SystemStyleDictionary[ProtectedStrings.Get(17656)].ApplyProperties(SystemStyleDictionary[ProtectedStrings.Get(300170)], true, false);
                    SystemStyleDictionary.Remove(ProtectedStrings.Get(300170));
                }

                DefaultStyle.Id = SystemStyleId;
                DefaultStyle.Name = SystemStyleName;

                // Rebuilds GreyAreaStyles and keeps only the first style for each id. Because
                // DefaultStyle's id is seeded first, a list entry that carries that id is dropped
                // too.
                var seenIds = new OrderedSet<Guid>();
                seenIds.Add(DefaultStyle.Id);
                var styles = GreyAreaStyles.ToList();
                GreyAreaStyles.Clear();
                foreach (var s in styles)
                {
                    if (seenIds.Contains(s.Id))
                    {
                        continue;
                    }
                    NormalizeProperties(s, RelevantProperties, false);
                    GreyAreaStyles.Add(s);
                    seenIds.Add(s.Id);
                }

                // Re-stamps every system style with its table Guid and built-in library. This
                // makes the key lookup in SetDefaultIdentity a requirement for every system style
                // name.
                foreach (var s in SystemStyleDictionary.Values)
                {
                    SetDefaultIdentity(s, s.Name);
                }
            }

            if (LoadedVersion < FileVersion.StyleRevision9)
            {
                if (SystemStyleDictionary.ContainsKey(ProtectedStrings.Get(16738)))
                {
                    SystemStyleDictionary[ProtectedStrings.Get(16738)].BorderWidth = 1d;
                }
                if (SystemStyleDictionary.ContainsKey(ProtectedStrings.Get(16672)))
                {
                    SystemStyleDictionary[ProtectedStrings.Get(16672)].BorderWidth = 1d;
                }

                // The two promoted styles below have their border width cleared after this call,
                // so they fall back to inherited values. The border widths set on the system
                // styles just above remain.
                PromoteTextStyles(LoadedVersion < FileVersion.StyleRevision3);

                var firstStyle = FindStyle(LabelToTextStyleGuid[ProtectedStrings.Get(16738)], true);
                if (firstStyle != null)
                {
                    firstStyle.ClearProperty(PName.BORDER_WIDTH);
                }

                var secondStyle = FindStyle(LabelToTextStyleGuid[ProtectedStrings.Get(16672)], true);
                if (secondStyle != null)
                {
                    secondStyle.ClearProperty(PName.BORDER_WIDTH);
                }

                var buttonStyle = FindStyle(LabelToTextStyleGuid[ProtectedStrings.Get(17722)], true);
                if (buttonStyle != null)
                {
                    // The corner radius and gradient fill are applied to the promoted button style
                    // only when it does not already set them. The gradient runs between the points
                    // (0.5, 0) and (0.5, 1).
                    if (!StyleProperty.Overridden(buttonStyle.CornerRadiusProperty()))
                    {
                        buttonStyle.CornerRadius = 4d;
                    }
                    if (!StyleProperty.Overridden(buttonStyle.FillProperty()))
                    {
                        var gradient = new LinearGradientFill(new PointD[] { new PointD(0.5, 0d), new PointD(0.5, 1d) });
                        gradient.SetStops(new GradientStop[] {
                            new GradientStop(0d, AxColor.White()),
                            new GradientStop(0d, AxColor.White()),
                            new GradientStop(0.2, AxColor.FromRgb(245, 245, 245)),
                            new GradientStop(0.9, AxColor.FromRgb(240, 240, 240)),
                            new GradientStop(1d, AxColor.FromRgb(210, 210, 210)),
                            new GradientStop(1d, AxColor.White()) });
                        buttonStyle.Fill = gradient;
                    }
                }
            }

            if (LoadedVersion < FileVersion.StyleRevision9 || LoadedVersion < FileVersion.StyleRevision10)
            {
                // DefaultStyle is normalized against the full default property set. All other
                // styles, including the system ones, are normalized against RelevantProperties.
                NormalizeProperties(DefaultStyle, Rulesets.Style.DefaultProperties, true);
                foreach (var s in AllStyles().Concat(SystemStyleDictionary.Values))
                {
                    NormalizeProperties(s, RelevantProperties, false);
                }
            }

            // Runs only after every upgrade has finished.
            base.OnLoadComplete();
        }

        /// <summary>
        /// Marks every system style whose name does not contain the ProtectedStrings.Get(17900)
        /// label as overriding. If the style at ProtectedStrings.Get(299406) exists, it is removed,
        /// stripped of border and padding, and copied into each BorderLabels style. All seven
        /// BorderLabels must then be present.
        /// </summary>
        private void UpgradeHeadingStyles()
        {
            foreach (var s in SystemStyleDictionary.Values.Where(style => !style.Name.Contains(ProtectedStrings.Get(17900))))
            {
                s.Overrides = true;
            }

            if (SystemStyleDictionary.ContainsKey(ProtectedStrings.Get(299406)))
            {
                var style = SystemStyleDictionary[ProtectedStrings.Get(299406)];
                SystemStyleDictionary.Remove(ProtectedStrings.Get(299406));
                style.BorderFill = DefaultFill;
                style.BorderWidth = 0d;
                style.PaddingLeft = 0d;
                style.PaddingTop = 0d;
                style.PaddingRight = 0d;
                style.PaddingBottom = 0d;

                foreach (var styleName in BorderLabels)
                {
                    SystemStyleDictionary[styleName].ApplyProperties(style, true, false);
                    // Heading sizes are applied after the copy so the copied font settings do not
                    // replace them.
                    ApplyHeadingDefaults(SystemStyleDictionary[styleName]);
                }

                SystemStyleDictionary[ProtectedStrings.Get(17840)].BorderFill = DefaultBorderColor;
                SystemStyleDictionary[ProtectedStrings.Get(17840)].BorderWidth = 0d;
            }
        }

        /// <summary>
        /// Fills in only the alignments the style does not override, using the values captured
        /// during the StyleRevision8 upgrade or Center.
        /// </summary>
        public void ApplyLabelAlignment(Rulesets.Style style)
        {
            if (!StyleProperty.Overridden(style.HorizontalAlignmentProperty()))
            {
                style.HorizontalAlignment = _labelHorizontalAlignment;
            }
            if (!StyleProperty.Overridden(style.VerticalAlignmentProperty()))
            {
                style.VerticalAlignment = _labelVerticalAlignment;
            }
        }

        /// <summary>
        /// The unique name from CreateNonSystemStyle is replaced by the identity's name. The style
        /// is appended, because no source order is passed.
        /// </summary>
        public Rulesets.Style AddStyle(IEnumerable<PValue> values, StyleIdentity identity)
        {
            var style = CreateNonSystemStyle(null);
            style.Name = identity.Name;
            style.LibraryId = identity.LibraryId;
            style.LibraryName = identity.LibraryName;
            style.ApplyValues(values, false, true);
            RegisterStyle(style, null);
            return style;
        }

        /// <summary>
        /// Idempotent per identity. If a style with this id or library identity already exists,
        /// that style is returned, which lets PromoteTextStyles run during several upgrades without
        /// creating duplicates.
        /// </summary>
        private Rulesets.Style CreateFromSystemStyle(Rulesets.Style systemStyle, bool register = true, bool keepLegacyName = false, bool applyThemeDefaults = false)
        {
            var name = StyleNames.ToDisplayName(systemStyle.Name);
            var id = systemStyle.Id;
            var libraryId = systemStyle.Name == ProtectedStrings.Get(300108) ? BorderLibraryId : NewLibraryId;
            var libraryName = systemStyle.Name == ProtectedStrings.Get(300108) ? ProtectedStrings.Get(51588) : ProtectedStrings.Get(51570);

            var style = FindStyle(new StyleIdentity(libraryId, libraryName, id, name), null);
            if (style != null)
            {
                return style;
            }

            // The copy takes the system style's relevant values and then gets the table Guid for
            // the system style's name. That Guid equals systemStyle.Id whenever the system style
            // came from RegisterDefaultStyle.
            style = Rulesets.Style.Create(systemStyle.GetValues(RelevantProperties), name, Project, Capabilities.All);
            NormalizeProperties(style, RelevantProperties, false);
            SetDefaultIdentity(style, systemStyle.Name);
            if (keepLegacyName)
            {
                style.LegacyName = style.Name;
            }
            // Theme defaults are applied only to the ProtectedStrings.Get(17778) style, and only
            // when requested.
            if (applyThemeDefaults && systemStyle.Name == ProtectedStrings.Get(17778))
            {
                style.ApplyValues(StyleUtils.FilterValues(ThemeDefaults.Values(null), RelevantProperties), false, true);
            }
            style.InheritFrom(StyleUtils.Single(DefaultStyle));
            if (register)
            {
                // Positioned to follow the order of PresetStyles when registered.
                RegisterStyle(style, PresetStyles.Values);
            }
            return style;
        }

        /// <summary>
        /// Returns the existing project copy if there is one. Otherwise it copies from the system
        /// style, or from the preset when no system style has that name. An unknown name throws
        /// KeyNotFoundException. applyThemeDefaults has an effect only on the preset path.
        /// </summary>
        public Rulesets.Style MakeNonSystem(String name, bool applyThemeDefaults = false)
        {
            var style = FindStyle(LabelToTextStyleGuid[name], true);
            if (style != null)
            {
                return style;
            }
            if (SystemStyleDictionary.ContainsKey(name))
            {
                return CreateFromSystemStyle(SystemStyleDictionary[name], true, false, false);
            }
            return CreateFromSystemStyle(PresetStyles[name], true, false, applyThemeDefaults);
        }

        /// <summary>
        /// The name is made unique among the template's sibling names, or among library names when
        /// there is no template. New-style defaults are applied only when there is no template, so
        /// a template-based style starts from its initialized properties alone.
        /// </summary>
        public override Rulesets.Style CreateNonSystemStyle(Rulesets.Style template = null)
        {
            string baseName = template != null ? template.Name : L10N.Prototype(ProtectedStrings.Get(409316));
            string name = NameUtils.MakeUnique(baseName, GetSiblingNames(template), false, false);
            var style = new Rulesets.Style(Project, name, true);
            style.Overrides = false;
            style.InitializeProperties(RelevantProperties);
            if (template == null)
            {
                ApplyNewStyleDefaults(style, null);
            }
            return style;
        }

        /// <summary>
        /// Inside one batch edit, sets each listed property only where the style does not already
        /// override it. With a source style, opacity and shadow values are taken from that source.
        /// Without one, each shadow is replaced by Copy(true) of its own current value.
        /// </summary>
        public static void ApplyNewStyleDefaults(Rulesets.Style style, Rulesets.Style source = null)
        {
            using (style.BatchEdit())
            {
                if (!style.AutoFitWidthProperty().Overridden)
                {
                    style.AutoFitWidthProperty().Set(true);
                }
                if (!style.AutoFitHeightProperty().Overridden)
                {
                    style.AutoFitHeightProperty().Set(true);
                }
                if (!style.LineWrapProperty().Overridden)
                {
                    style.LineWrapProperty().Value = true;
                }
                if (!style.TextVisibleProperty().Overridden)
                {
                    style.TextVisibleProperty().Value = true;
                }

                if (source != null)
                {
                    if (!style.OpacityProperty().Overridden)
                    {
                        style.OpacityProperty().Value = source.OpacityProperty().Value;
                    }
                    if (!style.OuterShadowProperty().Overridden)
                    {
                        style.OuterShadowProperty().Value = source.OuterShadowProperty().Value.Copy(true);
                    }
                    if (!style.InnerShadowProperty().Overridden)
                    {
                        style.InnerShadowProperty().Value = source.InnerShadowProperty().Value.Copy(true);
                    }
                    if (!style.TextShadowProperty().Overridden)
                    {
                        style.TextShadowProperty().Value = source.TextShadowProperty().Value.Copy(true);
                    }
                }
                else
                {
                    if (!style.OuterShadowProperty().Overridden)
                    {
                        style.OuterShadowProperty().Value = style.OuterShadowProperty().Value.Copy(true);
                    }
                    if (!style.InnerShadowProperty().Overridden)
                    {
                        style.InnerShadowProperty().Value = style.InnerShadowProperty().Value.Copy(true);
                    }
                    if (!style.TextShadowProperty().Overridden)
                    {
                        style.TextShadowProperty().Value = style.TextShadowProperty().Value.Copy(true);
                    }
                }
            }
        }

        /// <summary>
        /// A system entry wins over a preset of the same name. If a label is in neither dictionary,
        /// the PresetStyles indexer throws.
        /// </summary>
        private void PromoteTextStyles(bool keepLegacyNames = false)
        {
            foreach (var styleName in TextStyleLabels)
            {
                var style = (SystemStyleDictionary.TryGetValue(styleName, out var found833) ? found833 : null) ?? PresetStyles[styleName];
                CreateFromSystemStyle(style, true, keepLegacyNames, false);
            }
        }

        /// <summary>
        /// DefaultStyle is built from the ProtectedStrings.Get(17656) settings with betterDefaults
        /// on, then renamed and given SystemStyleId. One preset is then created for every table
        /// key.
        /// </summary>
        private void InitializeDefaultStyles()
        {
            DefaultStyle = CreateInstance(Project, ProtectedStrings.Get(17656), true);
            DefaultStyle.Overrides = true;
            DefaultStyle.Name = SystemStyleName;
            DefaultStyle.Id = SystemStyleId;
            foreach (var styleName in LabelToTextStyleGuid.Keys)
            {
                RegisterDefaultStyle(styleName, false);
            }
        }

        /// <summary>
        /// Replaces any existing entry of the same name in the target dictionary. The style's own
        /// name is used for the identity lookup, so it must be a LabelToTextStyleGuid key.
        /// </summary>
        private void RegisterDefaultStyle(String name, bool system = false)
        {
            var style = CreateInstance(Project, name, system);
            style.Capabilities = CapabilityRegistry.Instance().ForStyle(name);
            SetDefaultIdentity(style, style.Name);
            if (system)
            {
                SystemStyleDictionary[name] = style;
            }
            else
            {
                PresetStyles[name] = style;
            }
        }

        /// <summary>
        /// Passes betterDefaults through to the Rulesets.Style constructor, then applies
        /// name-specific defaults.
        /// </summary>
        public static Rulesets.Style CreateInstance(Project proj, String name, bool betterDefaults = false)
        {
            Rulesets.Style sty = new Rulesets.Style(proj, name, betterDefaults);
            AssignPropertiesReflectively(sty);
            return sty;
        }

        /// <summary>
        /// The BorderLabels baseline is applied first and independently. After that, at most one
        /// name branch of the else-if chain applies its settings. A name that matches no branch
        /// keeps whatever the constructor set.
        /// </summary>
        public static void AssignPropertiesReflectively(Rulesets.Style s)
        {
            if (BorderLabels.Contains(s.Name))
            {
                s.Overrides = false;
                s.ForeGroundFill = FontFill;
                s.Fill = DefaultFill;
                s.HorizontalAlignment = AxStringAlignment.Near;
                s.VerticalAlignment = AxStringAlignment.Near;
                s.BorderWidth = 0d;
                s.PaddingLeft = 0d;
                s.PaddingTop = 0d;
                s.PaddingRight = 0d;
                s.PaddingBottom = 0d;
                ApplyHeadingDefaults(s);
            }

            string name = s.Name;
            if (name == ProtectedStrings.Get(17962))
            {
                s.Fill = new FlatFill(AxColor.White());
                s.BorderFill = DefaultBorderColor;
                s.BorderWidth = 1d;
            }
            else if (name == ProtectedStrings.Get(17900))
            {
                s.Overrides = false;
                s.ForeGroundFill = new FlatFill(AxColor.AnnotationText());
            }
            else if (name == ProtectedStrings.Get(16166))
            {
                s.Fill = new FlatFill(AxColor.White());
                s.BorderFill = DefaultBorderColor;
                s.HorizontalAlignment = AxStringAlignment.Near;
                s.VerticalAlignment = AxStringAlignment.Center;
            }
            else if (name == ProtectedStrings.Get(17656) || name == ProtectedStrings.Get(300170))
            {
                s.Overrides = false;
                s.ForeGroundFill = FontFill;
                s.Fill = new FlatFill(AxColor.White());
                s.BorderFill = DefaultBorderColor;
                s.HorizontalAlignment = AxStringAlignment.Center;
                s.BorderWidth = 1d;
            }
            else if (name == ProtectedStrings.Get(17778))
            {
                s.ForeGroundFill = FontFill;
                s.BorderFill = new FlatFill(AxColor.FromRgb(0, 153, 204));
                s.BorderWidth = 2d;
                s.HorizontalAlignment = AxStringAlignment.Center;
            }
            else if (name == ProtectedStrings.Get(300036) || name == ProtectedStrings.Get(299968))
            {
                s.ForeGroundFill = FontFill;
                s.BorderFill = new FlatFill(AxColor.Black);
                s.BorderWidth = 1d;
            }
            else if (name == ProtectedStrings.Get(18114))
            {
                s.ForeGroundFill = FontFill;
                s.Fill = DefaultFill;
                s.BorderFill = DefaultBorderColor;
                s.HorizontalAlignment = AxStringAlignment.Near;
                s.PaddingLeft = 3d;
                s.BorderWidth = 0d;
            }
            else if (name == ProtectedStrings.Get(16798) || name == ProtectedStrings.Get(16554) || name == ProtectedStrings.Get(16612))
            {
                s.Fill = new FlatFill(AxColor.White());
                s.BorderFill = DefaultBorderColor;
                s.HorizontalAlignment = AxStringAlignment.Near;
                s.VerticalAlignment = AxStringAlignment.Near;
            }
            else if (name == ProtectedStrings.Get(17840))
            {
                s.Overrides = false;
                s.HorizontalAlignment = AxStringAlignment.Center;
                s.BorderFill = DefaultBorderColor;
                s.BorderWidth = 0d;
            }
            else if (name == ProtectedStrings.Get(17722))
            {
                s.Fill = DefaultFill;
                s.BorderFill = DefaultBorderColor;
                s.HorizontalAlignment = AxStringAlignment.Center;
                s.VerticalAlignment = AxStringAlignment.Center;
            }
            else if (name == ProtectedStrings.Get(16486) || name == ProtectedStrings.Get(18026) || name == ProtectedStrings.Get(16288)
                || name == ProtectedStrings.Get(16426) || name == ProtectedStrings.Get(18186) || name == ProtectedStrings.Get(16360))
            {
                s.ForeGroundFill = FontFill;
                s.Fill = DefaultFill;
                s.BorderFill = DefaultBorderColor;
                s.BorderWidth = 0d;
            }
            else if (name == ProtectedStrings.Get(300108))
            {
                s.Overrides = false;
                s.ForeGroundFill = FontFill;
                var gradient = new LinearGradientFill(new PointD[] { new PointD(0.5, 0d), new PointD(0.5, 1d) });
                gradient.SetStops(new GradientStop[] {
                    new GradientStop(0d, AxColor.White()),
                    new GradientStop(0d, AxColor.FromRgb(242, 242, 242)),
                    new GradientStop(1d, AxColor.FromRgb(228, 228, 228)),
                    new GradientStop(1d, AxColor.White()) });
                s.Fill = gradient;
                s.BorderFill = DefaultBorderColor;
                s.HorizontalAlignment = AxStringAlignment.Center;
                s.BorderWidth = 1d;
            }
            else if (name == ProtectedStrings.Get(83964))
            {
                s.ForeGroundFill = FontFill;
                s.Fill = new FlatFill(AxColor.White());
                s.BorderFill = DefaultBorderColor;
                s.HorizontalAlignment = AxStringAlignment.Center;
                s.VerticalAlignment = AxStringAlignment.Center;
            }
            else if (name == ProtectedStrings.Get(294676))
            {
                s.Overrides = false;
                s.Fill = AxColor.DisabledFill().ToFill();
            }
            else if (name == ProtectedStrings.Get(301828))
            {
                s.Overrides = false;
            }
            else if (name == ProtectedStrings.Get(294744))
            {
                s.Overrides = false;
                s.ForeGroundFill = AxColor.HintText().ToFill();
            }
            else if (name == ProtectedStrings.Get(301748))
            {
                s.Overrides = false;
                s.Underline = true;
            }
            else if (name == ProtectedStrings.Get(209364))
            {
                s.ForeGroundFill = FontFill;
                s.Fill = new FlatFill(AxColor.White());
                s.BorderFill = DefaultBorderColor;
                s.BorderWidth = 1d;
            }
            else if (name == ProtectedStrings.Get(16738) || name == ProtectedStrings.Get(16672))
            {
                s.ForeGroundFill = FontFill;
                s.Fill = DefaultFill;
                s.BorderFill = DefaultBorderColor;
                s.HorizontalAlignment = AxStringAlignment.Near;
                s.VerticalAlignment = AxStringAlignment.Near;
            }
        }

        /// <summary>
        /// Sets pixel font sizes of 32, 24, 18, 14, 13 and 10 with bold for BorderLabels entries 1
        /// to 6. Any other name is left unchanged.
        /// </summary>
        private static void ApplyHeadingDefaults(Rulesets.Style s)
        {
            string name = s.Name;
            if (name == ProtectedStrings.Get(301908))
            {
                s.FontSize = FontSizes.FromPixels(32d);
                s.Bold = BoolOverride.TRUE;
            }
            else if (name == ProtectedStrings.Get(301956))
            {
                s.FontSize = FontSizes.FromPixels(24d);
                s.Bold = BoolOverride.TRUE;
            }
            else if (name == ProtectedStrings.Get(302004))
            {
                s.FontSize = FontSizes.FromPixels(18d);
                s.Bold = BoolOverride.TRUE;
            }
            else if (name == ProtectedStrings.Get(302052))
            {
                s.FontSize = FontSizes.FromPixels(14d);
                s.Bold = BoolOverride.TRUE;
            }
            else if (name == ProtectedStrings.Get(302100))
            {
                s.FontSize = FontSizes.FromPixels(13d);
                s.Bold = BoolOverride.TRUE;
            }
            else if (name == ProtectedStrings.Get(302148))
            {
                s.FontSize = FontSizes.FromPixels(10d);
                s.Bold = BoolOverride.TRUE;
            }
        }

        /// <summary>
        /// Missing means there is no id or identity match among this store's styles. The resolver
        /// is not consulted.
        /// </summary>
        private bool IsMissing(Rulesets.Style style)
        {
            return FindMatching(style) == null;
        }
    }
}
