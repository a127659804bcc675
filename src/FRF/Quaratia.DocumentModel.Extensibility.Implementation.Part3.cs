/*
 * Handles the layer, parent, naming, locking, selection, path, text and style behaviour shared by
 * diagram objects. The parent is held in one field: SetParent also calls OnParentChanged, while
 * SetParentWithoutNotification only stores it. Parent links drive the root lookup, the walk to the
 * next selectable parent and the textual diagram path. Contained objects hold no style chain of
 * their own. Reads and writes of the chain, its holder and its default chain recurse through
 * GetParentObject up to the nearest uncontained object, so a containment group shares one chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Constants;

using FRF;

namespace FRF {
    public abstract partial class sR1 : MryA.pryg, gR7.TR5, uRC.iRO, Nrec.ereL {

        /// <summary>
        /// When useCommonLayer is set, the layer is first mapped through CommonLayer (a null layer
        /// stays null). If this object has no layer, or already sits on the requested one, it is
        /// returned; otherwise the lookup moves to its layer with false, so the mapping happens
        /// only once.
        /// </summary>
        public sR1 GetForLayer(Quaratia.DocumentModel.Objects.Layer layer, bool useCommonLayer = false) {
            if (useCommonLayer) {
                layer = layer is null ? null : layer.CommonLayer(this);
            }
            Quaratia.DocumentModel.Objects.Layer occurrenceHLs = this.GetLayer();
            if (occurrenceHLs == null || occurrenceHLs == layer) {
                return this;
            }
            return occurrenceHLs.GetForLayer(layer, false);
        }

        /// <summary>
        /// Unlike GetForLayer, an object without a layer gives null unless the requested layer is
        /// also null, in which case the equality test returns this.
        /// </summary>
        public sR1 FindForLayer(Quaratia.DocumentModel.Objects.Layer layer) {
            Quaratia.DocumentModel.Objects.Layer occurrence = this.GetLayer();
            if (occurrence == layer) {
                return this;
            } else if (occurrence is not null) {
                return occurrence.FindForLayer(layer);
            } else {
                return null;
            }
        }

        /// <summary>
        /// The base yields only this object; overrides may yield more.
        /// </summary>
        public virtual IEnumerable<sR1> RecurseLayers(bool recurseOnceIntoRepeaters = true) {
            yield return this;
        }

        public Quaratia.DocumentModel.Objects.IDiagramObjectContainer GetParent() {
            return this.igq5;
        }
        /// <summary>
        /// The field is assigned before OnParentChanged so handlers already see the new parent.
        /// </summary>
        public void SetParent(Quaratia.DocumentModel.Objects.IDiagramObjectContainer value) {
            this.igq5 = value;
            this.OnParentChanged();
        }

        public virtual sR1 GetParentObject() {
            return this.igq5 as sR1;
        }

        public void SetParentWithoutNotification(Quaratia.DocumentModel.Objects.IDiagramObjectContainer value) {
            this.igq5 = value;
        }

        /// <summary>
        /// True when the parent is null or is a container that is not an sR1.
        /// </summary>
        public bool IsTopLevel() {
            return !(this.GetParent() is sR1);
        }

        /// <summary>
        /// Recurses through the virtual GetParentObject, so an override of it also changes which
        /// object counts as the root.
        /// </summary>
        public sR1 GetRootObject() {
            sR1 container = this.GetParentObject();
            if (container != null) {
                return container.GetRootObject();
            } else {
                return this;
            }
        }

        /// <summary>
        /// The weak event list is created lazily on the first subscription.
        /// </summary>
        public void AddNameChanged(EventHandler value) {
            if (this.fgqy == null) {
                this.fgqy = new EventHelpers.WeakEvent();
            }
            this.fgqy.Add(value, true);
        }
        /// <summary>
        /// Does nothing when no handler was ever added.
        /// </summary>
        public void RemoveNameChanged(EventHandler value) {
            EventHelpers.WeakEvent eventHandlerInvokeList = this.fgqy;
            if (eventHandlerInvokeList != null) {
                eventHandlerInvokeList.Remove(value);
            }
        }

        protected virtual void OnNameChanged(System.EventArgs e) {
            var nameChanged = this.fgqy;
            if (nameChanged != null) nameChanged.Raise(this, e);
        }


        /// <summary>
        /// The getter maps a null backing value to "". The setter compares the backing field rather
        /// than the getter result, so setting "" over null raises NameChanged even though Name
        /// reads "" both before and after.
        /// </summary>
        public string Name {
            get {
                return this.jgqJ ?? "";
            }
            set {
                if (this.jgqJ != value) {
                    this.jgqJ = value;
                    OnNameChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Falls back to this object's own Name when the lookup returns null.
        /// </summary>
        public string GetEffectiveName() {
            sR1 owner = dRW.BR2.cgqH(this, false);
            if (owner == null)
                owner = this;
            return owner.Name;
        }

        //Diagram objects for which this property is false cannot
        //be selected. Instead you select their parent until you
        //encounter an object for which this property is true.
        public virtual bool CanBeSelected {
            // Contained objects are never selectable themselves.
            get {
                return !this.IsContained;
            }
        }

        /// <summary>
        /// True only when the parent is not an sR1 and the object is not contained.
        /// </summary>
        public bool IsUncontainedTopLevel() {
            var inDocument = this.IsTopLevel();
            if (inDocument) {
                return !this.IsContained;
            }
            return false;
        }

        public bool IsLocked {
            get {
                return this.Locked(true);
            }
            set {
                this.fgq4 = value;
            }
        }

        /// <summary>
        /// Checks run in a fixed order. With backgroundOverridesLayer set, a background object is
        /// always locked. Next, an object on a layer that is not current takes that layer's
        /// IsLocked, even when its own flag is set. Then its own flag counts, and last
        /// IsBackground. For example, a background object on a locked, non-current layer called
        /// with false returns the layer's lock state.
        /// </summary>
        public bool Locked(bool backgroundOverridesLayer = true) {

            if (backgroundOverridesLayer && this.IsBackground) {
                return true;
            } else if (GetLayer() != null && !GetLayer().IsCurrentLayer) {
                return GetLayer().IsLocked;
            } else if (this.fgq4) {
                return true;
            } else {
                return this.IsBackground;
            }
        }

        /// <summary>
        /// The base type is never background, and setting the value throws unless a subclass
        /// overrides it.
        /// </summary>
        public virtual bool IsBackground {
            get {
                return false;
            }
            set {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Skips ancestors whose CanBeSelected is false and gives null once the walk reaches a
        /// non-sR1 container.
        /// </summary>
        public virtual sR1 GetNextParentForSelection {
            get {
                sR1 parent = this.GetParent() as sR1;
                if (parent == null) {
                    return null;
                }
                if (!parent.CanBeSelected) {
                    return parent.GetNextParentForSelection;
                }
                return parent;
            }
        }

        /// <summary>
        /// Builds a space-separated path by prepending each ancestor's EgGR segment; an object "A"
        /// in group "G" gives "G A". A layer container adds its name with "layer" or "repeater"
        /// appended without a space, then the owner's full path, and ends the walk. A nested
        /// container adds its true parent's name and type name. Any other container ends the walk.
        /// </summary>
        public string GetDiagramPath() {
            try {
                string path = this.EgGR();
                try {
                    Quaratia.DocumentModel.Objects.IDiagramObjectContainer container = GetParent();
                    while (container != null) {
                        sR1 diagramObject = container as sR1;
                        E9l.U9j layerContainer = container as E9l.U9j;
                        mRL.NRt nestedContainer = container as mRL.NRt;
                        if (diagramObject != null) {
                            path = diagramObject.EgGR() + " " + path;
                            container = diagramObject.GetParent();
                            continue;
                        }
                        if (layerContainer != null) {
                            sR1 owner = layerContainer.EFsg();
                            string layerName = layerContainer.Name;
                            string kind = layerContainer is EIy.G9z ? "repeater" : "layer";
                            path = layerName + kind + " " + path;
                            path = owner.GetDiagramPath() + " " + path;
                            break;
                        }
                        if (nestedContainer != null) {
                            E92.f9C trueParent = nestedContainer.TngZ() as E92.f9C;
                            if (trueParent is not null) {
                                path = trueParent.Name + ", a " + trueParent.TypeName + " " + path;
                            }
                            break;
                        }
                        break;
                    }
                } catch {
                    // A failure while walking ancestors returns the part built so far, wrapped in
                    // "...".
                    return "..." + path + "...";
                }
                return path;
            } catch (Exception ex) {
                // Reached only when this object's own segment cannot be built.
                return $"N/A: Error while getting path to this diagram object: [{this.GetType().FullName}]\n\n{ex}";
            }
        }

        public virtual P5x.t5b AttributedString {
            get {
                return null;
            }
            set {
                throw new NotSupportedException($"This diagram object type ({FriendlyTypeName}) does not have an AttributedText property.");
            }
        }
        public virtual string Text {
            get {
                return null;
            }
            set {
                throw new NotSupportedException($"This diagram object type ({FriendlyTypeName}) does not support the inline editing of its text.");
            }
        }

        /// <summary>
        /// Works only for types that override AttributedString, since the base setter throws. The
        /// edited copy is assigned back through the setter so the change takes effect.
        /// </summary>
        public void ReplaceText(int start, int length, string text) {
            var attributedString = this.AttributedString.Tq1O();
            attributedString.Qq1I(start, length, text);
            this.AttributedString = attributedString;
        }

        public virtual string GetCsv() {
            string text;
            try {
                // Accessing Text may throw if the object's concept of its text has
                // time-ordering issues. One such instance is during rich text editor
                // operation. For that reason we are defensive here and conform to the
                // previous non-exception-throwing implementation which always wrote a blank
                // entry in this instance.
                text = Text;
            } catch {
                return "";
            }
            // Embedded double quotes are doubled and a newline is appended: He said "hi" becomes
            // He said ""hi"" plus a newline. The text is not wrapped in quotes.
            if (hUM.aUs.Y2qf(text)) {
                return string.Format("{0}{1}", text.Replace("\"","\"\""), '\n');
            } else {
                return "";
            }
        }

        public bool IsContained {
            get {
                return this.zgqd;
            }
            set {
                this.zgqd = value;
            }
        }

        public IEnumerable<Err8.rrra> GetAllStyles() {
            // Starts from MyStyle combined with the styles returned by Tg2S; each entry in vgqs
            // then adds its base style and, when its XnIH value passes the check, the styles from
            // Jnek.
            var styles = new BGc.IGt<Err8.rrra>(FHt.jHD.O2EL<Err8.rrra>(FHt.jHD.Select<Err8.rrra, Err8.rrra>(FHt.jHD.h2eS<Err8.rrra>(this.Tg2S(), new Err8.rrra[] { this.MyStyle }), d => d)));
            foreach (var style in this.vgqs.Values) {
                Err8.rrra baseStyle = style.znew();
                if (baseStyle != null) {
                    styles.Add(baseStyle);
                }
                if (vrr2.wrrC.Kn5y(style.XnIH())) {
                    styles.Add(FHt.jHD.O2EL<Err8.rrra>(FHt.jHD.Select<Err8.rrra, Err8.rrra>(style.Jnek(), d => d)));
                }
            }
            return styles;
        }

        public bool UpdateStyles(HrrX.Brrf update) {
            // The base style entry is captured before any update so the return value can report
            // whether it changed.
            var previous = this.GetStyleChain().BaseStyleEntry().Value;
            this.MyStyle.AfterLoad(update);
            this.Tg2S().TY8J(update);
            // Each entry in vgqs is updated, along with its overrides when XnIH returns a non-null
            // value.
            foreach (Err8.rrra style in this.vgqs.Values) {
                style.AfterLoad(update);
                hrem.zrep overrides = style.XnIH();
                if (overrides != null) {
                    overrides.Value.TY8J(update);
                }
            }
            return this.GetStyleChain().BaseStyleEntry().Value != previous;
        }

        public void RefreshStyles() {
            // Notifies MyStyle and then every style in vgqs that the local default style changed.
            this.MyStyle.LocalDefaultStyleChanged();
            foreach (var style in this.vgqs.Values) {
                style.LocalDefaultStyleChanged();
            }
        }

        public Err8.rrra GetBaseStyle() {
            // First throws on an empty chain.
            return this.GetStyleChain().First(d => true).BaseStyle;
        }

        public bool MatchesStyles(IEnumerable<Err8.rrra> styles) {
            return FHt.jHD.b2eI<Err8.rrra>(styles, this.GetStyleChain().VnlI);
        }

        protected Xre0.zreQ StyleSheet {
            get {
                return this.pFVH().StyleSheet;
            }
        }
        public Err8.rrra DefaultStyle {
            get {
                return this.StyleSheet.DefaultStyle;
            }
        }

        /// <summary>
        /// Uncontained objects build a new ObjectStyle from InternalDefaultChain on each call,
        /// while contained ones use their parent's.
        /// </summary>
        protected Quaratia.Model.Style.ObjectStyle GetDefaultStyleChain() {
            if (this.IsContained) {
                return this.GetParentObject().GetDefaultStyleChain();
            } else {
                return new Quaratia.Model.Style.ObjectStyle(this.InternalDefaultChain());
            }
        }

        internal virtual IEnumerable<Err8.rrra> InternalDefaultChain() {
            yield return GetStyleChain().r3c4(Err8.rrra.F8tN, false);
        }

        public void SetDefaultProperty(PName name, object value, bool clearLocalValue = false, bool notify = true) {
            // The local value is cleared first so the new default can show through.
            if (clearLocalValue) {
                this.ng7I(name);
            }
            // The default chain is written before Vnli is called on the object's own chain, and
            // notification is sent last.
            this.GetDefaultStyleChain().znll(name, value);
            this.GetStyleChain().Vnli(name);
            if (notify) {
                this.vgra(new u7n.R7b<PName>(name), true);
            }
        }

        public void SetStyleProperty(PName name, object value, dln.ulx target) {
            // The chosen chain is written, then Pgjs runs.
            this.ag7q(target).znll(name, value);
            this.Pgjs(true, true);
        }

        public void ApplyStyle(Err8.rrra style, dln.ulx target) {
            var chain = this.ag7q(target);
            foreach (var prop in style.Props) {
                // Properties whose fF50 value is null are skipped, so they leave the target's
                // existing values unchanged.
                if (prop.fF50() == null) {
                    continue;
                }
                chain.znll(prop.Name, prop.fF50());
            }
            // Pgjs runs once, after all properties are written.
            this.Pgjs(true, true);
        }

        protected OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle> GetStyleChainHolder() {
            // The holder from ggqo wins when mgck returns true and the holder is non-null;
            // otherwise Agqk is used.
            if (this.ggqo.mgck() && this.ggqo.Igc3() != null) {
                return this.ggqo.Igc3();
            }
            return this.Agqk;
        }

        protected OverrideValues.OverridableValue<Quaratia.Model.Style.ObjectStyle> GetRootStyleChainHolder() {
            if (!this.IsContained) {
                return this.GetStyleChainHolder();
            } else {
                return this.GetParentObject().GetRootStyleChainHolder();
            }
        }

        /// <summary>
        /// A contained object must have an sR1 parent; otherwise GetParentObject returns null and
        /// the recursion fails.
        /// </summary>
        public Quaratia.Model.Style.ObjectStyle GetStyleChain() {
            if (!this.IsContained) {
                return this.GetStyleChainHolder().Value;
            } else {
                return this.GetParentObject().GetStyleChain();
            }
        }

        protected void SetStyleChain(Quaratia.Model.Style.ObjectStyle value) {
            // The write always lands on the nearest uncontained ancestor.
            if (this.IsContained) {
                this.GetParentObject().SetStyleChain(value);
            } else {
                // bgc1(false) is called first, before Agqk is written.
                this.ggqo.bgc1(false);
                if (this.Agqk.Overridden) {
                    // When Agqk is overridden, the value is wrapped in a new ObjectStyle holding a
                    // single entry from KnlA("nested"), with lnlZ(false) applied.
                    var nested = new Quaratia.Model.Style.ObjectStyle(new Err8.rrra[] { value.KnlA("nested") });
                    nested.lnlZ(false);
                    this.Agqk.Value = nested;
                } else {
                    this.Agqk.Value = value;
                    // Sg71 is subscribed to the stored chain only when it is non-null and Agqk is
                    // not overridden.
                    if (this.Agqk.Value is not null && !this.Agqk.Overridden) {
                        this.Agqk.Value.YnlM(new EventHandler<u7n.R7b<PName>>(this.Sg71));
                    }
                }
            }
        }

    }
}
