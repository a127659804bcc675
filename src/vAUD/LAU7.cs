/*
 * Keeps a document's style collection, built on pAOZ<zO8b>, together with two name-keyed
 * dictionaries of predefined styles. The built-in dictionary is filled at construction, and the
 * loaded dictionary is rebuilt when data is loaded. Predefined styles get their look from oAOL and
 * their fixed id and library from AssignBuiltInIdentity. CreateLibraryStyle copies them into the
 * base collection WAAM through AddStyle. Incoming styles are matched first by id through GAO5 and
 * then by the cO8Y or JO8B comparisons; a match is merged, a new entry is appended, or an id
 * mapping is recorded in NAAL. After loading, yLCi runs a chain of upgrades gated on LORJ(), and
 * every block assumes that the names used by earlier blocks still exist in the loaded dictionary.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
namespace vAUD
{
    public class LAU7 : global::MAOu.pAOZ<UO8i.zO8b>
    {
        /// <summary>
        /// Id given to DefaultStyle in InitializeDefaultStyles, and again by the HIs3 upgrade in
        /// yLCi; the duplicate-id pass there drops any other style that carries this id.
        /// </summary>
        public static readonly global::System.Guid kAOB;
        /// <summary>
        /// Name given to DefaultStyle alongside kAOB.
        /// </summary>
        public static readonly global::System.String xAOY;
        /// <summary>
        /// Library id that AssignBuiltInIdentity and CreateLibraryStyle give to every predefined
        /// style except the single name tested there, which gets secondaryLibraryId; iAU4 counts a
        /// style as predefined when its LibraryId equals either of the two.
        /// </summary>
        private static readonly global::System.Guid primaryLibraryId;
        private static readonly global::System.Guid secondaryLibraryId;
        public static readonly global::gAlY.qAlB IAOQ;
        public static readonly global::gAlY.qAlB HAOf;
        public static readonly global::gAlY.qAlB bAOv;
        public static readonly global::Dast.Effects.Shadow bAOn;
        public static readonly global::Dast.Effects.Shadow VAOe;
        public static readonly global::Dast.Effects.Shadow cAO0;
        /// <summary>
        /// Predefined styles keyed by name, filled by InitializeDefaultStyles through
        /// CreateBuiltInStyle(name, false); RAU6 falls back to it, and mAO1 and EnsureLibraryStyles
        /// read from it when the loaded dictionary lacks the name.
        /// </summary>
        private readonly global::System.Collections.Generic.Dictionary<global::System.String, UO8i.zO8b> builtInStyles;
        public static readonly global::yAZN.mAZg RAOW;
        /// <summary>
        /// Consumed once in yLCi: when non-null, its entries are written into loadedStyles by name
        /// and the field is set back to null, so a second yLCi call skips that step.
        /// </summary>
        private global::System.Collections.Generic.List<UO8i.zO8b> pendingStyles;
        /// <summary>
        /// Predefined styles for loaded data, keyed by name; yLCi reads many names from it with the
        /// indexer, so each of those keys must be present when its block runs or a
        /// KeyNotFoundException is thrown.
        /// </summary>
        private readonly global::System.Collections.Generic.Dictionary<global::System.String, UO8i.zO8b> loadedStyles;
        /// <summary>
        /// Both start as Center; the LIsH upgrade in yLCi stores buttonStyle's alignments here
        /// before forcing that style to Center, and OAOV later puts them on styles that have no
        /// alignment override of their own.
        /// </summary>
        private global::Quaratia.Platform.AxStringAlignment legacyVerticalAlignment;
        private global::Quaratia.Platform.AxStringAlignment legacyHorizontalAlignment;
        /// <summary>
        /// Names EnsureLibraryStyles copies into the collection; each one must be a key of
        /// builtInStyles unless the loaded dictionary already holds it.
        /// </summary>
        public static readonly global::System.Collections.Generic.List<global::System.String> hAOX;
        /// <summary>
        /// Names that oAOL and UpgradeLegacyStyles treat as one group: no border or padding, Near
        /// alignment and a size from ApplyHeadingFont; UpgradeLegacyStyles indexes the loaded
        /// dictionary with each of them, so all must be loaded keys.
        /// </summary>
        public static readonly global::System.String[] IAOE;
        /// <summary>
        /// Maps every predefined style name to its fixed id; its keys decide which styles
        /// InitializeDefaultStyles and yLCi create, and AssignBuiltInIdentity indexes it, so a
        /// style name outside it throws there.
        /// </summary>
        public static readonly global::System.Collections.Generic.Dictionary<global::System.String, global::System.Guid> dAOw;
        /// <summary>
        /// Constructor for a new collection: the dictionaries must exist before
        /// InitializeDefaultStyles writes to builtInStyles, and EnsureLibraryStyles(false) then
        /// copies the hAOX styles into WAAM; the loaded dictionary is still empty at that point, so
        /// every copy comes from builtInStyles.
        /// </summary>
        public LAU7(global::cOam.GOad document) : base(document)
        {
            global::dLvA.DLvO.MTTr();
            this.legacyVerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            this.legacyHorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            this.builtInStyles = new global::System.Collections.Generic.Dictionary<global::System.String, UO8i.zO8b>();
            this.loadedStyles = new global::System.Collections.Generic.Dictionary<global::System.String, UO8i.zO8b>();
            this.InitializeDefaultStyles();
            this.EnsureLibraryStyles(false);
        }
        /// <summary>
        /// Same set-up as the other constructor but without EnsureLibraryStyles, so WAAM gets no
        /// library copies here; yLCi or mAO1 add them later.
        /// </summary>
        public LAU7(global::cOam.GOad document, global::System.Guid id) : base(document, id)
        {
            global::dLvA.DLvO.MTTr();
            this.legacyVerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            this.legacyHorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            this.builtInStyles = new global::System.Collections.Generic.Dictionary<global::System.String, UO8i.zO8b>();
            this.loadedStyles = new global::System.Collections.Generic.Dictionary<global::System.String, UO8i.zO8b>();
            this.InitializeDefaultStyles();
        }
        /// <summary>
        /// Property set used each time this class copies, compares or resets style properties
        /// (RAOx, VAOg, CreateLibraryStyle, YFr7 and the yLCi resets).
        /// </summary>
        public static global::zVPW.PVPe<global::Quaratia.Constants.PName> TAO9()
        {
            return global::VOPp.oOP2.KO52;
        }
        public override global::System.String TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(304890);
            }
        }
        /// <summary>
        /// Returns the live dictionary, not a copy, so callers that change it change what RAU6,
        /// mAO1 and EnsureLibraryStyles see.
        /// </summary>
        public global::System.Collections.Generic.Dictionary<global::System.String, UO8i.zO8b> DAOT()
        {
            return this.builtInStyles;
        }
        /// <summary>
        /// Builds a QAge from exactly two styles, the given one first and DefaultStyle second.
        /// </summary>
        public global::gAg0.QAge KAUC(UO8i.zO8b style)
        {
            return new global::gAg0.QAge(new UO8i.zO8b[]
            {
                style,
                this.DefaultStyle
            });
        }
        /// <summary>
        /// Puts style into WAAM and returns true only when an existing entry was reused instead of
        /// the new object. When siblings are given, the sibling that JO8B-matches style is located;
        /// the siblings around it are mapped through GAUJ to entries of this collection and the
        /// first hit becomes the neighbour. A neighbour found among the first selection puts style
        /// right after it (IndexOf + 1); otherwise a neighbour from the other selection puts it at
        /// that neighbour's index. With no sibling match, insertIndex stays -1 and style is
        /// appended. The change event YAOz fires in every case.
        /// </summary>
        private bool AddStyle(UO8i.zO8b style, global::System.Collections.Generic.IEnumerable<UO8i.zO8b> siblings = null)
        {
            style.hORm(this.FORD());
            global::System.Boolean replaced = false;
            global::System.Int32 insertIndex = -1;
            if (siblings != null)
            {
                siblings = global::eVaz.mVap.lVD1<UO8i.zO8b>(siblings);
                var match = global::eVaz.mVap.vV7G<UO8i.zO8b>(siblings, s => style.JO8B(s, this.bORZ()));
                if (global::wORE.RORG.op_Inequality(match, null))
                {
                    var position = global::eVaz.mVap.eVRb<UO8i.zO8b>(siblings, match);
                    var neighbour = global::eVaz.mVap.WV7Y<UO8i.zO8b>(global::eVaz.mVap.DVkI<UO8i.zO8b>(global::eVaz.mVap.Select<UO8i.zO8b, UO8i.zO8b>(global::eVaz.mVap.JVRQ<UO8i.zO8b>(global::eVaz.mVap.bVCL<UO8i.zO8b>(siblings, position)), new global::LVaf.gVah<UO8i.zO8b, UO8i.zO8b>(this.GAUJ))));
                    if (global::wORE.RORG.op_Inequality(neighbour, null))
                    {
                        insertIndex = this.WAAM.IndexOf(neighbour) + 1;
                    }
                    else
                    {
                        neighbour = global::eVaz.mVap.WV7Y<UO8i.zO8b>(global::eVaz.mVap.DVkI<UO8i.zO8b>(global::eVaz.mVap.Select<UO8i.zO8b, UO8i.zO8b>(global::eVaz.mVap.qVCM<UO8i.zO8b>(siblings, position), new global::LVaf.gVah<UO8i.zO8b, UO8i.zO8b>(this.GAUJ))));
                        insertIndex = this.WAAM.IndexOf(neighbour);
                    }
                }
            }
            // A match by id is tried first; the JO8B search over rAAq runs only when the id finds
            // nothing.
            var existing = this.GAO5(style.Id, true);
            if (existing == null)
            {
                existing = global::eVaz.mVap.vV7G<UO8i.zO8b>(this.rAAq, s => s.JO8B(style, this.bORZ()));
            }
            var added = style;
            // When an entry already exists, it is taken out of rAAq, updated from style through
            // GO4w, renamed, and that same object goes into WAAM in place of style, keeping
            // references to it valid.
            if (global::wORE.RORG.op_Inequality(existing, null))
            {
                this.rAAq.Remove(existing);
                existing.GO4w(style, true, false);
                existing.Name = style.Name;
                added = existing;
                replaced = true;
            }
            if (insertIndex == -1)
            {
                this.WAAM.Add(added);
            }
            else
            {
                this.WAAM.Insert(insertIndex, added);
            }
            this.YAOz(global::System.EventArgs.Empty);
            return replaced;
        }
        /// <summary>
        /// When includeLoaded is true, the loaded dictionary is checked first, so a loaded style
        /// shadows a built-in one with the same name; returns null when neither dictionary has the
        /// name.
        /// </summary>
        public UO8i.zO8b RAU6(global::System.String name, global::System.Boolean includeLoaded = true)
        {
            if (includeLoaded)
            {
                if (this.LAOb().ContainsKey(name))
                {
                    return this.LAOb()[name];
                }
            }
            if (this.DAOT().ContainsKey(name))
            {
                return this.DAOT()[name];
            }
            return null;
        }
        /// <summary>
        /// Returns the incoming styles that GAUJ cannot match in this collection, except
        /// predefined-library styles (iAU4) whose bOe6-converted name is a loaded key. Those are
        /// registered through CreateLibraryStyle and dropped from the result. The loop runs over a
        /// separate sequence built by lVD1 from unmatched, and the removals go to unmatched itself.
        /// </summary>
        public global::System.Collections.Generic.IEnumerable<UO8i.zO8b> sAU5(global::System.Collections.Generic.IEnumerable<UO8i.zO8b> styles)
        {
            var unmatched = global::eVaz.mVap.lVD1<UO8i.zO8b>(global::eVaz.mVap.CVkx<UO8i.zO8b>(styles, new global::LVaf.gVah<UO8i.zO8b, global::System.Boolean>(this.IsUnmatched)));
            foreach (var style in global::eVaz.mVap.lVD1<UO8i.zO8b>(global::eVaz.mVap.CVkx<UO8i.zO8b>(unmatched, new global::LVaf.gVah<UO8i.zO8b, global::System.Boolean>(global::vAUD.LAU7.iAU4))))
            {
                global::System.String name = global::bOe7.NOek.bOe6(style.Name);
                if (name != null && this.LAOb().ContainsKey(name))
                {
                    this.CreateLibraryStyle(this.LAOb()[name], true, false, false);
                    unmatched.Remove(style);
                }
            }
            return unmatched;
        }
        /// <summary>
        /// Takes object and casts it to zO8b, so any other type throws InvalidCastException; true
        /// when LibraryId equals either library constant.
        /// </summary>
        public static global::System.Boolean iAU4(global::System.Object style)
        {
            if (((UO8i.zO8b) style).LibraryId == global::vAUD.LAU7.primaryLibraryId)
            {
                return true;
            }
            return ((UO8i.zO8b) style).LibraryId == global::vAUD.LAU7.secondaryLibraryId;
        }
        /// <summary>
        /// Looks for a counterpart by id (GAO5 with false), then through GAUJ. With none found, a
        /// predefined-library style whose converted name is loaded gets an unregistered copy
        /// (register false), so nothing is added to WAAM. Every other unmatched style yields null.
        /// </summary>
        public UO8i.zO8b sAU8(UO8i.zO8b style)
        {
            var match = this.GAO5(style.Id, false) ?? this.GAUJ(style);
            if (!global::wORE.RORG.op_Equality(match, null))
            {
                return match;
            }
            if (!global::vAUD.LAU7.iAU4(style))
            {
                return match;
            }
            var name = global::bOe7.NOek.bOe6(style.Name);
            if (name == null || !this.LAOb().ContainsKey(name))
            {
                return match;
            }
            return this.CreateLibraryStyle(this.LAOb()[name], false, false, false);
        }
        /// <summary>
        /// Passes no factory to UAU2, so the result is null whenever nothing in the collection
        /// matches.
        /// </summary>
        public UO8i.zO8b GAUJ(UO8i.zO8b style)
        {
            return this.UAU2(new global::HOPP.BOP6(style, this.bORZ()), null);
        }
        /// <summary>
        /// Tries GAO5 by id, then the first WAAM entry for which cO8Y accepts otherStyle; only when
        /// both fail does the factory, if given, build the result.
        /// </summary>
        public UO8i.zO8b UAU2(global::HOPP.BOP6 otherStyle, global::dArd.nArt factory)
        {
            var existing = this.GAO5(otherStyle.Id, false) ?? global::eVaz.mVap.vV7G<UO8i.zO8b>(this.WAAM, s => s.cO8Y(otherStyle));
            if (!global::wORE.RORG.op_Equality(existing, null))
            {
                return existing;
            }
            if (factory != null)
            {
                return factory.VAro(otherStyle, this);
            }
            return existing;
        }
        /// <summary>
        /// A null style returns all of WAAM; otherwise it keeps entries that share the style's
        /// LibraryId or its LibraryName, and either one is enough.
        /// </summary>
        public override global::System.Collections.Generic.IEnumerable<UO8i.zO8b> bFgq(UO8i.zO8b style)
        {
            if (global::wORE.RORG.op_Equality(style, null))
            {
                return this.WAAM;
            }
            var id = style.LibraryId;
            var name = style.LibraryName;
            return global::eVaz.mVap.CVkx<UO8i.zO8b>(this.WAAM, s => s.LibraryId == id || s.LibraryName == name);
        }
        /// <summary>
        /// When rFrX().CODD() is true, the given library is ignored and rFrX().Name with bORZ() is
        /// used instead, for both fields.
        /// </summary>
        private void SetLibrary(UO8i.zO8b style, global::System.String libraryName, global::System.Guid libraryId)
        {
            style.LibraryName = this.rFrX().CODD() ? this.rFrX().Name : libraryName;
            style.LibraryId = this.rFrX().CODD() ? this.bORZ() : libraryId;
        }
        /// <summary>
        /// Sets the fixed id from dAOw, which throws for an unknown name. The one tested name gets
        /// secondaryLibraryId and its own library name; every other name gets primaryLibraryId.
        /// SetLibrary can still replace both values in its CODD case.
        /// </summary>
        private void AssignBuiltInIdentity(UO8i.zO8b style, global::System.String name)
        {
            style.vO4M(global::vAUD.LAU7.dAOw[name], false);
            global::System.Guid libraryId;
            if (name == lLQ0.ELQe.ULf1(307840))
            {
                libraryId = global::vAUD.LAU7.secondaryLibraryId;
            }
            else
            {
                libraryId = global::vAUD.LAU7.primaryLibraryId;
            }
            this.SetLibrary(style, name == lLQ0.ELQe.ULf1(307840) ? lLQ0.ELQe.ULf1(49950) : lLQ0.ELQe.ULf1(49932), libraryId);
        }
        /// <summary>
        /// Two styles count as equivalent when their names match and every TAO9 property agrees.
        /// Both overridden: the values must be equal through WA1W. Only first overridden: first's
        /// value must equal DefaultStyle's. Only second overridden: never equivalent. Neither
        /// overridden: the property is skipped. Example: first overrides a border width of 1,
        /// second does not, DefaultStyle has 1, so they pass; with the two swapped, the call
        /// returns false.
        /// </summary>
        public global::System.Boolean RAOx(UO8i.zO8b first, UO8i.zO8b second)
        {
            if (second.Name != first.Name)
            {
                return false;
            }
            foreach (var property in global::vAUD.LAU7.TAO9())
            {
                var mine = first[property];
                var theirs = second[property];
                if (mine.Overridden)
                {
                    if (theirs.Overridden)
                    {
                        if (!mine.WA1W(theirs))
                        {
                            return false;
                        }
                    }
                    else if (!mine.WA1W(this.DefaultStyle[property]))
                    {
                        return false;
                    }
                }
                else if (theirs.Overridden)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Maps newStyle's id to the id of the first WAAM entry that RAOx finds equivalent,
        /// overwriting any earlier entry for that id, and reports whether one was found; nothing is
        /// added.
        /// </summary>
        public global::System.Boolean VAOr(UO8i.zO8b newStyle)
        {
            var match = global::eVaz.mVap.vV7G<UO8i.zO8b>(this.WAAM, style => this.RAOx(newStyle, style));
            if (!global::wORE.RORG.op_Inequality(match, null))
            {
                return false;
            }
            this.NAAL[newStyle.Id] = match.Id;
            return true;
        }
        /// <summary>
        /// Merges styles into this collection and reports whether anything changed. DefaultStyle is
        /// updated first when a default is given. Each incoming style that GAUJ matches gets its
        /// TAO9 properties applied. A style that is only equivalent is mapped through VAOr. Any
        /// other style is created with the same id and flagged JO8c. With a source collection, its
        /// library comes from the source and its place from the source's WAAM order; without one,
        /// it comes from the incoming style. The created branch adds AddStyle's result, true only
        /// when an existing entry was reused.
        /// </summary>
        public global::System.Boolean VAOg(UO8i.zO8b defaultStyle, global::System.Collections.Generic.IEnumerable<UO8i.zO8b> styles, global::vAUD.LAU7 source = null)
        {
            var changed = global::wORE.RORG.op_Inequality(defaultStyle, null) ? this.DefaultStyle.GO4w(defaultStyle, false, true) : false;
            foreach (var style in styles)
            {
                var match = this.GAUJ(style);
                if (global::wORE.RORG.op_Inequality(match, null))
                {
                    changed |= match.hO4m(style.pO4L(global::vAUD.LAU7.TAO9()), false, true);
                }
                else if (!this.VAOr(style))
                {
                    var created = UO8i.zO8b.Create(style.pO4L(global::vAUD.LAU7.TAO9()), style.Name, this.FORD(), global::Quaratia.Platform.Controls.Capabilities.All);
                    created.JO8c = true;
                    created.vO4M(style.Id, false);
                    if (global::wORE.RORG.op_Inequality(source, null))
                    {
                        this.SetLibrary(created, source.rFrX().Name, source.bORZ());
                        changed |= this.AddStyle(created, source.WAAM);
                    }
                    else
                    {
                        this.SetLibrary(created, style.LibraryName, style.LibraryId);
                        changed |= this.AddStyle(created, null);
                    }
                }
            }
            return changed;
        }
        /// <summary>
        /// First WAAM entry whose LegacyName equals the argument, or null.
        /// </summary>
        public UO8i.zO8b TAON(global::System.String legacyName)
        {
            return global::eVaz.mVap.vV7G<UO8i.zO8b>(this.WAAM, style => style.LegacyName == legacyName);
        }
        public global::System.Collections.Generic.Dictionary<global::System.String, UO8i.zO8b> LAOb()
        {
            return this.loadedStyles;
        }
        /// <summary>
        /// Runs after loading. Each block runs only when LORJ() is below its xIFS threshold, so
        /// older data passes through every later block in this order, and later blocks rely on
        /// names set up by earlier ones.
        /// </summary>
        protected override void yLCi()
        {
            // Every dAOw name is recreated fresh in the loaded dictionary first, and pending
            // styles then overwrite by name, so a pending style replaces the fresh one of the same
            // name while names it lacks keep the fresh default.
            if (this.pendingStyles != null)
            {
                foreach (var name in global::vAUD.LAU7.dAOw.Keys)
                {
                    this.CreateBuiltInStyle(name, true);
                }
                foreach (var style in this.pendingStyles)
                {
                    this.LAOb()[style.Name] = style;
                }
                this.pendingStyles = null;
            }
            if ((this.LORJ() < global::xIFu.xIFS.mIsx))
            {
                this.LAOb()[lLQ0.ELQe.ULf1(16832)].HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            }
            if ((this.LORJ() < global::xIFu.xIFS.FIsc))
            {
                this.LAOb()[lLQ0.ELQe.ULf1(16894)].HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            }
            if ((this.LORJ() < global::xIFu.xIFS.RIsI))
            {
                var textStyle = this.LAOb()[lLQ0.ELQe.ULf1(17168)];
                textStyle.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                textStyle.PaddingLeft = 3.0;
                this.LAOb()[lLQ0.ELQe.ULf1(307138)].VerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                this.LAOb()[lLQ0.ELQe.ULf1(83048)].BorderWidth = 1.0;
                this.LAOb()[lLQ0.ELQe.ULf1(214416)].BorderWidth = 1.0;
            }
            // Removes three names (Dictionary.Remove ignores absent keys), hands the current entry
            // to rAqj.eALw, renames rAqj.zALE(), then puts a fresh predefined style under the same
            // name before UpgradeLegacyStyles runs. Each loaded style is then reset from a newly
            // built default of its own name along with its capabilities.
            if ((this.LORJ() < global::xIFu.xIFS.TIsO))
            {
                this.LAOb().Remove(lLQ0.ELQe.ULf1(307208));
                this.LAOb().Remove(lLQ0.ELQe.ULf1(307526));
                this.LAOb().Remove(lLQ0.ELQe.ULf1(420030));
                global::DAqb.rAqj.eALw(this.LAOb()[lLQ0.ELQe.ULf1(16954)]);
                global::DAqb.rAqj.zALE().Name = lLQ0.ELQe.ULf1(420096);
                this.CreateBuiltInStyle(lLQ0.ELQe.ULf1(16954), true);
                this.UpgradeLegacyStyles();
                foreach (var style in this.LAOb().Values)
                {
                    var capabilities = global::hOS0.ProjectObjectReference.OOSS().rL6d(style.Name);
                    style.pO8Q(global::vAUD.LAU7.BAOq(this.FORD(), style.Name, false), capabilities);
                }
            }
            // UpgradeLegacyStyles runs again here; when the TIsO block already removed its source
            // style, only its Overrides loop has an effect.
            if ((this.LORJ() < global::xIFu.xIFS.JIss))
            {
                this.UpgradeLegacyStyles();
                if ((this.LORJ() < global::xIFu.xIFS.aIsq))
                {
                    this.LAOb()[lLQ0.ELQe.ULf1(15608)].HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                    this.LAOb()[lLQ0.ELQe.ULf1(15666)].HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                }
            }
            if ((this.LORJ() < global::xIFu.xIFS.HIs3))
            {
                // Library copies are ensured first, keeping legacy names for data below RIsI, and
                // then buttonStyle's own alignments are saved into the legacy fields before being
                // forced to Center; OAOV reads them later.
                if ((this.LORJ() < global::xIFu.xIFS.LIsH))
                {
                    this.EnsureLibraryStyles((this.LORJ() < global::xIFu.xIFS.RIsI));
                    var buttonStyle = this.LAOb()[lLQ0.ELQe.ULf1(83048)];
                    this.legacyHorizontalAlignment = buttonStyle.HorizontalAlignment;
                    this.legacyVerticalAlignment = buttonStyle.VerticalAlignment;
                    buttonStyle.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
                    buttonStyle.VerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
                }
                this.LAOb().Remove(lLQ0.ELQe.ULf1(307208));
                this.LAOb().Remove(lLQ0.ELQe.ULf1(307526));
                this.LAOb().Remove(lLQ0.ELQe.ULf1(420030));
                // When this older name is present, a fresh entry is created under the other name,
                // takes the older entry's properties through GO4w, and the older key is removed.
                if (this.LAOb().ContainsKey(lLQ0.ELQe.ULf1(307902)))
                {
                    this.CreateBuiltInStyle(lLQ0.ELQe.ULf1(16710), true);
                    this.LAOb()[lLQ0.ELQe.ULf1(16710)].GO4w(this.LAOb()[lLQ0.ELQe.ULf1(307902)], true, false);
                    this.LAOb().Remove(lLQ0.ELQe.ULf1(307902));
                }
                this.DefaultStyle.Id = global::vAUD.LAU7.kAOB;
                this.DefaultStyle.Name = global::vAUD.LAU7.xAOY;
                // Rebuilds WAAM keeping the first style for each id; DefaultStyle's id is seeded
                // first, so a collection entry carrying that id is dropped. Example: entries with
                // ids A, B, A keep A and B in that order, and each kept entry is reset over TAO9.
                var seenIds = new global::zVPW.PVPe<global::System.Guid>();
                seenIds.Add(this.DefaultStyle.Id);
                var previousStyles = global::eVaz.mVap.lVD1<UO8i.zO8b>(this.WAAM);
                this.WAAM.Clear();
                foreach (var style in previousStyles)
                {
                    if (!seenIds.Contains(style.Id))
                    {
                        global::MAOu.pAOZ<UO8i.zO8b>.VAAx(style, global::vAUD.LAU7.TAO9(), false);
                        this.WAAM.Add(style);
                        seenIds.Add(style.Id);
                    }
                }
                // Gives every loaded style its fixed id and library again; a loaded name that is
                // not a dAOw key throws here.
                foreach (var style in this.LAOb().Values)
                {
                    this.AssignBuiltInIdentity(style, style.Name);
                }
            }
            // Sets a border width of 1 on two loaded styles if present and ensures library copies.
            // It then clears BORDER_WIDTH on their collection copies, looked up by fixed id. The
            // third style gets a corner radius of 4 and a vertical gradient fill, each only when
            // the style has no override for it.
            if ((this.LORJ() < global::xIFu.xIFS.gIsG))
            {
                if (this.LAOb().ContainsKey(lLQ0.ELQe.ULf1(15792)))
                {
                    this.LAOb()[lLQ0.ELQe.ULf1(15792)].BorderWidth = 1.0;
                }
                if (this.LAOb().ContainsKey(lLQ0.ELQe.ULf1(15726)))
                {
                    this.LAOb()[lLQ0.ELQe.ULf1(15726)].BorderWidth = 1.0;
                }
                this.EnsureLibraryStyles((this.LORJ() < global::xIFu.xIFS.RIsI));
                var firstStyle = this.GAO5(global::vAUD.LAU7.dAOw[lLQ0.ELQe.ULf1(15792)], true);
                if (global::wORE.RORG.op_Inequality(firstStyle, null))
                {
                    firstStyle.cO4B(global::Quaratia.Constants.PName.BORDER_WIDTH);
                }
                var secondStyle = this.GAO5(global::vAUD.LAU7.dAOw[lLQ0.ELQe.ULf1(15726)], true);
                if (global::wORE.RORG.op_Inequality(secondStyle, null))
                {
                    secondStyle.cO4B(global::Quaratia.Constants.PName.BORDER_WIDTH);
                }
                var roundedStyle = this.GAO5(global::vAUD.LAU7.dAOw[lLQ0.ELQe.ULf1(16776)], true);
                if (global::wORE.RORG.op_Inequality(roundedStyle, null))
                {
                    if (!global::XA19.eA1s.Overridden(roundedStyle.dOJ0()))
                    {
                        roundedStyle.CornerRadius = 4.0;
                    }
                    if (!global::XA19.eA1s.Overridden(roundedStyle.SOJo()))
                    {
                        // The gradient runs from (0.5, 0) at the top to (0.5, 1) at the bottom,
                        // with grey stops at 0.2 (245), 0.9 (240) and 1.0 (210) between the jAt1
                        // stops at each end.
                        var gradient = new global::qAkw.xAkE(new global::Quaratia.Geometry.Vector2D[]
                        {
                            new global::Quaratia.Geometry.Vector2D(0.5, 0.0),
                            new global::Quaratia.Geometry.Vector2D(0.5, 1.0)
                        });
                        gradient.WAll(new global::AAl4.DAl5[]
                        {
                            new global::AAl4.DAl5(0.0, global::KABK.fABu.jAt1()),
                            new global::AAl4.DAl5(0.0, global::KABK.fABu.jAt1()),
                            new global::AAl4.DAl5(0.2, global::KABK.fABu.iABR(245, 245, 245)),
                            new global::AAl4.DAl5(0.9, global::KABK.fABu.iABR(240, 240, 240)),
                            new global::AAl4.DAl5(1.0, global::KABK.fABu.iABR(210, 210, 210)),
                            new global::AAl4.DAl5(1.0, global::KABK.fABu.jAt1())
                        });
                        roundedStyle.Fill = gradient;
                    }
                }
            }
            // Resets DefaultStyle over zO8b.AOzM with the true flag, then every style from zAAI()
            // and the loaded dictionary over TAO9 with false.
            if ((this.LORJ() < global::xIFu.xIFS.gIsG) || (this.LORJ() < global::xIFu.xIFS.pIsw))
            {
                global::MAOu.pAOZ<UO8i.zO8b>.VAAx(this.DefaultStyle, global::UO8i.zO8b.AOzM, true);
                foreach (var style in global::eVaz.mVap.IV74<UO8i.zO8b>(this.zAAI(), this.LAOb().Values))
                {
                    global::MAOu.pAOZ<UO8i.zO8b>.VAAx(style, global::vAUD.LAU7.TAO9(), false);
                }
            }
            // The base pass runs last, so it sees the upgraded styles.
            base.yLCi();
        }
        /// <summary>
        /// Sets Overrides on every loaded style whose name lacks the tested substring. When the
        /// tested style is present, it is taken out of the dictionary and stripped of border and
        /// padding. Its properties are copied into every IAOE name, and ApplyHeadingFont runs after
        /// each copy so the sizes are not overwritten. Because the style is removed, a later call
        /// stops after the Overrides loop.
        /// </summary>
        private void UpgradeLegacyStyles()
        {
            foreach (var style in global::eVaz.mVap.CVkx<UO8i.zO8b>(this.LAOb().Values, s => !s.Name.Contains(lLQ0.ELQe.ULf1(16954))))
            {
                style.Overrides = true;
            }
            if (!this.LAOb().ContainsKey(lLQ0.ELQe.ULf1(307138)))
            {
                return;
            }
            var legacyStyle = this.LAOb()[lLQ0.ELQe.ULf1(307138)];
            this.LAOb().Remove(lLQ0.ELQe.ULf1(307138));
            legacyStyle.BorderFill = global::vAUD.LAU7.bAOv;
            legacyStyle.BorderWidth = 0.0;
            legacyStyle.PaddingLeft = 0.0;
            legacyStyle.PaddingTop = 0.0;
            legacyStyle.PaddingRight = 0.0;
            legacyStyle.PaddingBottom = 0.0;
            foreach (var name in global::vAUD.LAU7.IAOE)
            {
                this.LAOb()[name].GO4w(legacyStyle, true, false);
                global::vAUD.LAU7.ApplyHeadingFont(this.LAOb()[name]);
            }
            this.LAOb()[lLQ0.ELQe.ULf1(16894)].BorderFill = global::vAUD.LAU7.HAOf;
            this.LAOb()[lLQ0.ELQe.ULf1(16894)].BorderWidth = 0.0;
        }
        /// <summary>
        /// Applies the saved legacy alignments only where the style has no override for that
        /// alignment; with the defaults, both are Center.
        /// </summary>
        public void OAOV(UO8i.zO8b style)
        {
            if (!global::XA19.eA1s.Overridden(style.WOJX()))
            {
                style.HorizontalAlignment = this.legacyHorizontalAlignment;
            }
            if (!global::XA19.eA1s.Overridden(style.WOJS()))
            {
                style.VerticalAlignment = this.legacyVerticalAlignment;
            }
        }
        /// <summary>
        /// Starts from YFr7(null), so the default flags and shadows from SAOU apply, then takes
        /// name, library and properties from the given values and appends it. It returns this new
        /// object even when AddStyle merged it into an existing entry.
        /// </summary>
        public UO8i.zO8b AAOI(global::System.Collections.Generic.IEnumerable<global::tA1v.lA1f> properties, global::HOPP.BOP6 source)
        {
            var style = this.YFr7(null);
            style.Name = source.Name;
            style.LibraryId = source.LibraryId;
            style.LibraryName = source.LibraryName;
            style.hO4m(properties, false, true);
            this.AddStyle(style, null);
            return style;
        }
        /// <summary>
        /// Returns the collection's existing counterpart when UAU2 finds one, and then the flags
        /// have no effect. Otherwise it builds a copy from the source's TAO9 properties under the
        /// fOeR-converted name and resets it. Identity comes from the source's unconverted name,
        /// which must be a dAOw key. resetProperties affects only the one tested name. When
        /// register is true, AddStyle places the copy among the builtInStyles values.
        /// </summary>
        private UO8i.zO8b CreateLibraryStyle(UO8i.zO8b source, global::System.Boolean register = true, global::System.Boolean keepLegacyName = false, global::System.Boolean resetProperties = false)
        {
            var name = global::bOe7.NOek.fOeR(source.Name);
            var id = source.Id;
            var libraryId = source.Name == lLQ0.ELQe.ULf1(307840) ? global::vAUD.LAU7.secondaryLibraryId : global::vAUD.LAU7.primaryLibraryId;
            var libraryName = source.Name == lLQ0.ELQe.ULf1(307840) ? lLQ0.ELQe.ULf1(49950) : lLQ0.ELQe.ULf1(49932);
            var style = this.UAU2(new global::HOPP.BOP6(libraryId, libraryName, id, name), null);
            if (!global::wORE.RORG.op_Equality(style, null))
            {
                return style;
            }
            style = UO8i.zO8b.Create(source.pO4L(global::vAUD.LAU7.TAO9()), name, this.FORD(), global::Quaratia.Platform.Controls.Capabilities.All);
            global::MAOu.pAOZ<UO8i.zO8b>.VAAx(style, global::vAUD.LAU7.TAO9(), false);
            this.AssignBuiltInIdentity(style, source.Name);
            if (keepLegacyName)
            {
                style.LegacyName = style.Name;
            }
            if (resetProperties && source.Name == lLQ0.ELQe.ULf1(16832))
            {
                style.hO4m(global::VOPp.oOP2.WO53(global::Y1pD.T1p7.o1p4(null), global::vAUD.LAU7.TAO9()), false, true);
            }
            style.BO4Q<UO8i.zO8b>(global::VOPp.oOP2.iO5l<UO8i.zO8b>(this.DefaultStyle));
            if (register)
            {
                this.AddStyle(style, this.DAOT().Values);
            }
            return style;
        }
        /// <summary>
        /// Prefers the collection's copy found by fixed id, then a copy of the loaded style, then a
        /// copy of the built-in one, whose indexer throws for an unknown name; resetProperties is
        /// passed on only in that last case.
        /// </summary>
        public UO8i.zO8b mAO1(global::System.String name, global::System.Boolean resetProperties = false)
        {
            var existing = this.GAO5(global::vAUD.LAU7.dAOw[name], true);
            if (global::wORE.RORG.op_Inequality(existing, null))
            {
                return existing;
            }
            if (this.LAOb().ContainsKey(name))
            {
                return this.CreateLibraryStyle(this.LAOb()[name], true, false, false);
            }
            return this.CreateLibraryStyle(this.DAOT()[name], true, false, resetProperties);
        }

        /// <summary>
        /// The base name comes from the template, or from UIVh when there is none, and lUiN turns
        /// it into the final name using AAOD(template). The new style starts with Overrides false
        /// and TAO9 from WO4s, and only a style built without a template gets the SAOU defaults.
        /// </summary>
        public override UO8i.zO8b YFr7(UO8i.zO8b template = null)
        {
            global::System.String baseName;
            if (global::wORE.RORG.op_Equality(template, null))
            {
                baseName = global::AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(420136));
            }
            else
            {
                baseName = template.Name;
            }
            var name = global::gUig.yUir.lUiN(baseName, this.AAOD(template), false, false);
            var style = new UO8i.zO8b(this.FORD(), name, true) { Overrides = false };
            style.WO4s(global::vAUD.LAU7.TAO9());
            if (global::wORE.RORG.op_Equality(template, null))
            {
                global::vAUD.LAU7.SAOU(style, null);
            }
            return style;
        }
        /// <summary>
        /// Inside one HO4G() scope, which is disposed on exit, it sets four flags to true where
        /// they are not overridden. With a parent, it copies the parent's tO8u value and new copies
        /// of the parent's three shadows. Without one, each shadow is replaced by a new copy of its
        /// own value. Every step skips overridden values, and the casts throw for other types.
        /// </summary>
        public static void SAOU(global::System.Object target, UO8i.zO8b parent = null)
        {
            using (((global::CO4U.gO41) target).HO4G())
            {
                var style = (UO8i.zO8b) target;
                if (!style.qOJF().Overridden)
                {
                    style.qOJF().SetIsTrue(true);
                }
                if (!style.SOJ9().Overridden)
                {
                    style.SOJ9().SetIsTrue(true);
                }
                if (!style.hOJT().Overridden)
                {
                    style.hOJT().Value = true;
                }
                if (!style.HOJE().Overridden)
                {
                    style.HOJE().Value = true;
                }
                if (global::wORE.RORG.op_Inequality(parent, null))
                {
                    if (!style.tO8u().Overridden)
                    {
                        style.tO8u().Value = parent.tO8u().Value;
                    }
                    if (!style.KO2F().Overridden)
                    {
                        style.KO2F().Value = new global::Dast.Effects.Shadow(parent.KO2F().Value, true);
                    }
                    if (!style.OO29().Overridden)
                    {
                        style.OO29().Value = new global::Dast.Effects.Shadow(parent.OO29().Value, true);
                    }
                    if (!style.oO2T().Overridden)
                    {
                        style.oO2T().Value = new global::Dast.Effects.Shadow(parent.oO2T().Value, true);
                    }
                }
                else
                {
                    if (!style.KO2F().Overridden)
                    {
                        style.KO2F().Value = new global::Dast.Effects.Shadow(style.KO2F().Value, true);
                    }
                    if (!style.OO29().Overridden)
                    {
                        style.OO29().Value = new global::Dast.Effects.Shadow(style.OO29().Value, true);
                    }
                    if (!style.oO2T().Overridden)
                    {
                        style.oO2T().Value = new global::Dast.Effects.Shadow(style.oO2T().Value, true);
                    }
                }
            }
        }
        /// <summary>
        /// For each hAOX name, the loaded version wins over the built-in one; CreateLibraryStyle
        /// returns an entry UAU2 already finds, so repeated calls add no second copy of a matched
        /// style.
        /// </summary>
        private void EnsureLibraryStyles(global::System.Boolean keepLegacyName = false)
        {
            foreach (var name in global::vAUD.LAU7.hAOX)
            {
                var loaded = global::eVaz.mVap.bV6M<global::System.String, UO8i.zO8b>(this.LAOb(), name, null);
                var source = loaded ?? this.DAOT()[name];
                this.CreateLibraryStyle(source, true, keepLegacyName, false);
            }
        }
        /// <summary>
        /// DefaultStyle is built with the look of one predefined name and Overrides true, then
        /// renamed and given the fixed id, before every dAOw name is put into builtInStyles.
        /// </summary>
        private void InitializeDefaultStyles()
        {
            this.DefaultStyle = global::vAUD.LAU7.BAOq(this.FORD(), lLQ0.ELQe.ULf1(16710), true);
            this.DefaultStyle.Overrides = true;
            this.DefaultStyle.Name = global::vAUD.LAU7.xAOY;
            this.DefaultStyle.Id = global::vAUD.LAU7.kAOB;
            foreach (var name in global::vAUD.LAU7.dAOw.Keys)
            {
                this.CreateBuiltInStyle(name, false);
            }
        }
        /// <summary>
        /// Builds the style with its look, capabilities and fixed identity and stores it by name,
        /// replacing any earlier style of that name in the chosen dictionary.
        /// </summary>
        private void CreateBuiltInStyle(global::System.String name, global::System.Boolean loaded = false)
        {
            var style = global::vAUD.LAU7.BAOq(this.FORD(), name, loaded);
            style.Capabilities = global::hOS0.ProjectObjectReference.OOSS().rL6d(name);
            this.AssignBuiltInIdentity(style, style.Name);
            if (loaded)
            {
                this.LAOb()[name] = style;
            }
            else
            {
                this.DAOT()[name] = style;
            }
        }
        /// <summary>
        /// Both arguments are cast, so they must be a GOad and a string; the style's look comes
        /// from oAOL.
        /// </summary>
        public static UO8i.zO8b BAOq(global::System.Object document, global::System.Object name, global::System.Boolean overrides = false)
        {
            var style = new UO8i.zO8b((global::cOam.GOad) document, (global::System.String) name, overrides);
            global::vAUD.LAU7.oAOL(style);
            return style;
        }
        /// <summary>
        /// Sets a predefined style's look from its name. IAOE names first get the shared settings.
        /// The if/else chain then adds at most one name-specific set, applied after those settings,
        /// so its values win. Names matched by neither part keep the constructor defaults.
        /// </summary>
        public static void oAOL(global::System.Object target)
        {
            var style = (UO8i.zO8b) target;
            if (global::eVaz.mVap.IVRU<global::System.String>(global::vAUD.LAU7.IAOE, style.Name))
            {
                style.Overrides = false;
                style.ForeGroundFill = global::vAUD.LAU7.IAOQ;
                style.Fill = global::vAUD.LAU7.bAOv;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                style.VerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                style.BorderWidth = 0.0;
                style.PaddingLeft = 0.0;
                style.PaddingTop = 0.0;
                style.PaddingRight = 0.0;
                style.PaddingBottom = 0.0;
                global::vAUD.LAU7.ApplyHeadingFont(target);
            }
            var name = style.Name;
            if (name == lLQ0.ELQe.ULf1(17016))
            {
                style.Fill = new global::QuaratiaRP.QMc4(global::KABK.fABu.jAt1());
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.BorderWidth = 1.0;
            }
            else if (name == lLQ0.ELQe.ULf1(16954))
            {
                style.Overrides = false;
                style.ForeGroundFill = new global::QuaratiaRP.QMc4(global::KABK.fABu.KA3L());
            }
            else if (name == lLQ0.ELQe.ULf1(15220))
            {
                style.Fill = new global::QuaratiaRP.QMc4(global::KABK.fABu.jAt1());
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                style.VerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            }
            else if (name == lLQ0.ELQe.ULf1(16710) || name == lLQ0.ELQe.ULf1(307902))
            {
                style.Overrides = false;
                style.ForeGroundFill = global::vAUD.LAU7.IAOQ;
                style.Fill = new global::QuaratiaRP.QMc4(global::KABK.fABu.jAt1());
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
                style.BorderWidth = 1.0;
            }
            else if (name == lLQ0.ELQe.ULf1(16832))
            {
                style.ForeGroundFill = global::vAUD.LAU7.IAOQ;
                style.BorderFill = new global::QuaratiaRP.QMc4(global::KABK.fABu.iABR(0, 153, 204));
                style.BorderWidth = 2.0;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            }
            else if (name == lLQ0.ELQe.ULf1(307768) || name == lLQ0.ELQe.ULf1(307700))
            {
                style.ForeGroundFill = global::vAUD.LAU7.IAOQ;
                style.BorderFill = new global::QuaratiaRP.QMc4(global::KABK.fABu.Black);
                style.BorderWidth = 1.0;
            }
            else if (name == lLQ0.ELQe.ULf1(17168))
            {
                style.ForeGroundFill = global::vAUD.LAU7.IAOQ;
                style.Fill = global::vAUD.LAU7.bAOv;
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                style.PaddingLeft = 3.0;
                style.BorderWidth = 0.0;
            }
            else if (name == lLQ0.ELQe.ULf1(15852))
            {
                style.Fill = new global::QuaratiaRP.QMc4(global::KABK.fABu.jAt1());
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                style.VerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
            }
            else if (name == lLQ0.ELQe.ULf1(16894))
            {
                style.Overrides = false;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.BorderWidth = 0.0;
            }
            else if (name == lLQ0.ELQe.ULf1(15608) || name == lLQ0.ELQe.ULf1(15666))
            {
                style.Fill = new global::QuaratiaRP.QMc4(global::KABK.fABu.jAt1());
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                style.VerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
            }
            else if (name == lLQ0.ELQe.ULf1(16776))
            {
                style.Fill = global::vAUD.LAU7.bAOv;
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
                style.VerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            }
            else if (name == lLQ0.ELQe.ULf1(15540) || name == lLQ0.ELQe.ULf1(17080) || name == lLQ0.ELQe.ULf1(15342) || name == lLQ0.ELQe.ULf1(15480) || name == lLQ0.ELQe.ULf1(17240) || name == lLQ0.ELQe.ULf1(15414))
            {
                style.ForeGroundFill = global::vAUD.LAU7.IAOQ;
                style.Fill = global::vAUD.LAU7.bAOv;
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.BorderWidth = 0.0;
            }
            else if (name == lLQ0.ELQe.ULf1(307840))
            {
                style.Overrides = false;
                style.ForeGroundFill = global::vAUD.LAU7.IAOQ;
                var gradient = new global::qAkw.xAkE(new global::Quaratia.Geometry.Vector2D[]
                {
                    new global::Quaratia.Geometry.Vector2D(0.5, 0.0),
                    new global::Quaratia.Geometry.Vector2D(0.5, 1.0)
                });
                gradient.WAll(new global::AAl4.DAl5[]
                {
                    new global::AAl4.DAl5(0.0, global::KABK.fABu.jAt1()),
                    new global::AAl4.DAl5(0.0, global::KABK.fABu.iABR(242, 242, 242)),
                    new global::AAl4.DAl5(1.0, global::KABK.fABu.iABR(228, 228, 228)),
                    new global::AAl4.DAl5(1.0, global::KABK.fABu.jAt1())
                });
                style.Fill = gradient;
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
                style.BorderWidth = 1.0;
            }
            else if (name == lLQ0.ELQe.ULf1(83048))
            {
                style.ForeGroundFill = global::vAUD.LAU7.IAOQ;
                style.Fill = new global::QuaratiaRP.QMc4(global::KABK.fABu.jAt1());
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
                style.VerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Center;
            }
            else if (name == lLQ0.ELQe.ULf1(302408))
            {
                style.Overrides = false;
                style.Fill = global::KABK.fABu.UAtJ().PAB2();
            }
            else if (name == lLQ0.ELQe.ULf1(309560))
            {
                style.Overrides = false;
            }
            else if (name == lLQ0.ELQe.ULf1(302476))
            {
                style.Overrides = false;
                style.ForeGroundFill = global::KABK.fABu.FAt4().PAB2();
            }
            else if (name == lLQ0.ELQe.ULf1(309480))
            {
                style.Overrides = false;
                style.Underline = true;
            }
            else if (name == lLQ0.ELQe.ULf1(214416))
            {
                style.ForeGroundFill = global::vAUD.LAU7.IAOQ;
                style.Fill = new global::QuaratiaRP.QMc4(global::KABK.fABu.jAt1());
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.BorderWidth = 1.0;
            }
            else if (name == lLQ0.ELQe.ULf1(15792) || name == lLQ0.ELQe.ULf1(15726))
            {
                style.ForeGroundFill = global::vAUD.LAU7.IAOQ;
                style.Fill = global::vAUD.LAU7.bAOv;
                style.BorderFill = global::vAUD.LAU7.HAOf;
                style.HorizontalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
                style.VerticalAlignment = global::Quaratia.Platform.AxStringAlignment.Near;
            }
        }
        /// <summary>
        /// Six names get bold text at 32, 24, 18, 14, 13 and 10 pixels, converted to points; every
        /// other name is left unchanged.
        /// </summary>
        private static void ApplyHeadingFont(global::System.Object target)
        {
            var style = (UO8i.zO8b) target;
            var name = style.Name;
            if (name == lLQ0.ELQe.ULf1(309640))
            {
                style.FontSize = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(32.0);
                style.Bold = global::Quaratia.Constants.BoolOverride.TRUE;
            }
            else if (name == lLQ0.ELQe.ULf1(309688))
            {
                style.FontSize = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(24.0);
                style.Bold = global::Quaratia.Constants.BoolOverride.TRUE;
            }
            else if (name == lLQ0.ELQe.ULf1(309736))
            {
                style.FontSize = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(18.0);
                style.Bold = global::Quaratia.Constants.BoolOverride.TRUE;
            }
            else if (name == lLQ0.ELQe.ULf1(309784))
            {
                style.FontSize = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(14.0);
                style.Bold = global::Quaratia.Constants.BoolOverride.TRUE;
            }
            else if (name == lLQ0.ELQe.ULf1(309832))
            {
                style.FontSize = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(13.0);
                style.Bold = global::Quaratia.Constants.BoolOverride.TRUE;
            }
            else if (name == lLQ0.ELQe.ULf1(309880))
            {
                style.FontSize = global::Utilities.Numerics.NumericExtensions.PixelsToPoints(10.0);
                style.Bold = global::Quaratia.Constants.BoolOverride.TRUE;
            }
        }
        /// <summary>
        /// True when GAUJ finds no counterpart in this collection; sAU5 uses it to filter incoming
        /// styles.
        /// </summary>
        private global::System.Boolean IsUnmatched(UO8i.zO8b style)
        {
            return global::wORE.RORG.op_Equality(
                this.GAUJ(style), null);
        }
    }
}
