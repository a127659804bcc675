/*
 * Holds the per-row state of a tree entry: flags, button state, name, text, depth, parent and a
 * set of level marks. Questions about children, editing permission, currency and outline
 * visibility are answered by the controller given to SetController. Setting marked,
 * group-highlighted or button state notifies that controller, but the other setters only store.
 * Text is kept either as a plain string or as an attributed object, as chosen by
 * SetUsesAttributedText. Most controller-backed members call GetController() without a null check,
 * so the controller must be set before they are used; only GetChildren and GetDescendants handle a
 * missing one.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.WindowlessControls;
using Quaratia.Platform;

namespace tQX {
    [System.Diagnostics.DebuggerDisplayAttribute("Text = {Text}")]
    public abstract class ElementBase {
        #region Class Members
        /// <summary>
        /// Levels recorded by AddLevelMark; each one lowers the visible depth used for indentation
        /// by one.
        /// </summary>
        private readonly Jr9.brh<int> _levelMarks;
        /// <summary>
        /// Used only while _usesAttributedText is set; otherwise _plainText holds the text.
        /// </summary>
        private Y2a.I2u _attributedText;
        private bool _isLocked;
        private bool _isHighlightable;
        private bool _isGroupHighlighted;
        private bool _isMarked;
        public y2G.f28 RenderCache;
        private bool _hasChildren;
        private bool _isHighlighted;
        private bool _isDropTarget;
        private bool _isMovable;
        private bool _isResizable;
        private bool _isClickable;
        private ButtonState _buttonState;
        private string _name;
        private readonly global::Quaratia.SizeD _iconSize;
        private IconModifierType _iconModifier;
        private bool _showsOutline;
        private fQd.wQx _controller;
        /// <summary>
        /// Picks which of _plainText and _attributedText the Text, AttributedString, GetLineCount
        /// and RenderString members read and write.
        /// </summary>
        private bool _usesAttributedText;
        private string _plainText;
        private bool _isExpanded;
        private int _indent;
        private int _depth;
        private ElementBase _parent;
        /// <summary>
        /// One instance shared by every element, built in the static constructor; it marks an
        /// attributed text that has not been given its own object yet.
        /// </summary>
        private static readonly Y2a.I2u EmptyAttributedText;
        private bool _isEditing;
        private bool _isDisposed;
        private bool _lastSpecialRow;
        private bool _isActive;
        private bool _showsCheckBox;
        #endregion

        #region State
        public abstract Guid GetId();

        public bool HasLevelMark(int level) {
            return this._levelMarks.Contains(level);
        }

        public virtual bool AcceptsClick(int button, bool toggle) {
            return true;
        }

        public virtual bool IsVisible() {
            return true;
        }

        public virtual bool IsExpanded() {
            return this._isExpanded;
        }

        internal virtual void SetExpanded(bool value) {
            this._isExpanded = value;
        }

        public bool IsLocked() {
            return this._isLocked;
        }

        public void SetLocked(bool value) {
            this._isLocked = value;
        }

        /// <summary>
        /// Editing needs the controller's UC2M to hold and the element to be unlocked; a locked
        /// element is never editable whatever the controller says.
        /// </summary>
        internal bool IsEditable() {
            if (!this.GetController().UC2M()) {
                return false;
            }

            return !this.IsLocked();
        }

        /// <summary>
        /// Adds the controller's gHV check on top of IsEditable, whereas CanEdit stops at
        /// IsEditable.
        /// </summary>
        internal virtual bool CanEditInController() {
            if (!this.IsEditable()) {
                return false;
            }

            return this.IsAllowedByController();
        }

        internal bool CanEdit() {
            return this.IsEditable();
        }

        public bool IsHighlightable() {
            return this._isHighlightable;
        }

        public void SetHighlightable(bool value) {
            this._isHighlightable = value;
        }

        public bool IsGroupHighlighted() {
            return this._isGroupHighlighted;
        }

        /// <summary>
        /// The early return means the controller's EHm is called only on a real change, so repeated
        /// calls with the same value cost nothing.
        /// </summary>
        public void SetGroupHighlighted(bool value) {
            if (this._isGroupHighlighted == value) {
                return;
            }

            this._isGroupHighlighted = value;
            this.GetController().EHm(this, -1);
        }

        public bool IsMarked() {
            return this._isMarked;
        }

        /// <summary>
        /// Same pattern as SetGroupHighlighted: the controller is told through EHm only when the
        /// flag flips.
        /// </summary>
        public void SetMarked(bool value) {
            if (this._isMarked == value) {
                return;
            }

            this._isMarked = value;
            this.GetController().EHm(this, -1);
        }

        public bool HasChildren() {
            return this._hasChildren;
        }

        public void SetHasChildren(bool value) {
            this._hasChildren = value;
        }

        public bool IsHighlighted() {
            return this._isHighlighted;
        }

        public void SetHighlighted(bool value) {
            this._isHighlighted = value;
        }

        public bool IsDropTarget() {
            return this._isDropTarget;
        }

        public void SetDropTarget(bool value) {
            this._isDropTarget = value;
        }

        public bool IsMovable() {
            return this._isMovable;
        }

        public void SetMovable(bool value) {
            this._isMovable = value;
        }

        public bool IsResizable() {
            return this._isResizable;
        }

        public void SetResizable(bool value) {
            this._isResizable = value;
        }

        public bool IsClickable() {
            return this._isClickable;
        }

        public void SetClickable(bool value) {
            this._isClickable = value;
        }

        protected virtual void OnButtonStateChanged() {
            this.GetController().pHq(this);
        }

        public ButtonState GetButtonState() {
            return this._buttonState;
        }

        /// <summary>
        /// Two guards run in order: a non-clickable element ignores every request, and an unchanged
        /// state sends no notification. Only a real change reaches OnButtonStateChanged and from
        /// there the controller's pHq.
        /// </summary>
        public void SetButtonState(ButtonState state) {
            if (!this.IsClickable()) {
                return;
            }

            if (this._buttonState == state) {
                return;
            }

            this._buttonState = state;
            this.OnButtonStateChanged();
        }

        public bool IsSelected() {
            return G2e.a2K.Selected(this.GetButtonState());
        }

        /// <summary>
        /// Goes through SetButtonState, so on an element that is not clickable this does nothing
        /// and IsSelected keeps its old answer.
        /// </summary>
        public void SetSelected(bool value) {
            this.SetButtonState(value ? ButtonState.Selected : ButtonState.Unselected);
        }

        public virtual string GetName() {
            return this._name;
        }

        public virtual void SetName(string name) {
            this._name = name;
        }

        public virtual string GetToolTip() {
            return null;
        }

        public global::Quaratia.SizeD GetIconSize() {
            return this._iconSize;
        }

        public IconModifierType GetIconModifier() {
            return this._iconModifier;
        }

        public void SetIconModifier(IconModifierType modifier) {
            this._iconModifier = modifier;
        }

        /// <summary>
        /// Asks the controller by GetId(), so subclasses must return a stable id for this to stay
        /// correct between calls.
        /// </summary>
        public bool Current {
            get {
                return this.GetController().z9I(this.GetId());
            }
        }

        /// <summary>
        /// Walks upward one parent at a time and stops at the first current ancestor; the element
        /// itself is not tested. A root element returns false at once.
        /// </summary>
        public bool IsAncestorCurrent() {
            ElementBase parent = this.GetParent();
            if (parent == null) {
                return false;
            }

            if (parent.Current) {
                return true;
            }

            return parent.IsAncestorCurrent();
        }

        /// <summary>
        /// The stored flag counts only when the controller's JFT allows outlines, so
        /// SetOutlineVisible(true) alone does not make it visible.
        /// </summary>
        public bool IsOutlineVisible() {
            if (!this.GetController().JFT()) {
                return false;
            }

            return this._showsOutline;
        }

        public void SetOutlineVisible(bool value) {
            this._showsOutline = value;
        }
        #endregion

        #region Controller and Hierarchy
        public bool IsAllowedByController() {
            return this.GetController().gHV(this);
        }

        /// <summary>
        /// True when the next visible row is deeper, so the entry shows its children.
        /// </summary>
        public bool HasVisibleChildren() {
            return this.GetController().yH2(this);
        }

        /// <summary>
        /// With no controller an empty list comes back instead of an exception, so callers can
        /// enumerate safely before SetController.
        /// </summary>
        public IEnumerable<ElementBase> GetChildren() {
            if (this.GetController() == null) {
                IEnumerable<ElementBase> empty = new List<ElementBase>();
                return empty;
            }

            return this.GetController().AHH(this);
        }

        public IEnumerable<ElementBase> GetDescendants() {
            if (this.GetController() == null) {
                IEnumerable<ElementBase> empty = new List<ElementBase>();
                return empty;
            }

            return this.GetController().hHF(this);
        }

        /// <summary>
        /// Indexes into the enumeration from GetChildren, so each call asks the controller for the
        /// children again.
        /// </summary>
        public ElementBase GetChild(int index) {
            return Wgh.zgc.uT4I<ElementBase>(this.GetChildren(), index);
        }

        public fQd.wQx GetController() {
            return this._controller;
        }

        public void SetController(fQd.wQx controller) {
            this._controller = controller;
        }
        #endregion

        #region Text
        protected bool UsesAttributedText() {
            return this._usesAttributedText;
        }

        /// <summary>
        /// Switching modes always resets the attributed text to the shared empty instance, even
        /// when the mode stays the same; _plainText is not copied across.
        /// </summary>
        protected void SetUsesAttributedText(bool value) {
            this._usesAttributedText = value;
            this._attributedText = EmptyAttributedText;
        }

        /// <summary>
        /// Plain text always reports one line; attributed text asks its object for the count.
        /// </summary>
        public int GetLineCount() {
            if (this.UsesAttributedText()) {
                return this._attributedText.Cv4X();
            }

            return 1;
        }

        /// <summary>
        /// In plain mode only the string of the given value is kept, so its attributes are dropped.
        /// </summary>
        public Y2a.I2u AttributedString {
            set {
                if (this.UsesAttributedText()) {
                    this._attributedText = value;
                }
                else {
                    this._plainText = value.Text;
                }
            }
        }

        public virtual string Text {
            get {
                if (this.UsesAttributedText()) {
                    return this._attributedText.Text;
                }

                return this._plainText;
            }
            // Three paths: plain mode stores the string; an attributed element still holding the
            // shared empty instance gets a fresh object from CreateText; otherwise the existing
            // object's text is updated only if it differs. Replacing the shared instance instead
            // of writing to it keeps one element's text from appearing in every other element.
            set {
                if (!this.UsesAttributedText()) {
                    this._plainText = value;
                    return;
                }

                if (ReferenceEquals(this._attributedText, EmptyAttributedText)) {
                    this._attributedText = CreateText(value);
                    return;
                }

                if (this._attributedText.Text != value) {
                    this._attributedText.Text = value;
                }
            }
        }

        public virtual int Indent {
            get {
                return this._indent;
            }
            set {
                this._indent = value;
            }
        }
        #endregion

        #region Depth and Parent
        public int GetDepth() {
            return this._depth;
        }

        public void SetDepth(int depth) {
            this._depth = depth;
        }

        /// <summary>
        /// For example, depth 3 with two level marks gives visible depth 1.
        /// </summary>
        public int GetVisibleDepth() {
            return this.GetDepth() - this._levelMarks.Count;
        }

        public virtual ElementBase GetParent() {
            return this._parent;
        }

        public virtual void SetParent(ElementBase parent) {
            this._parent = parent;
        }
        #endregion

        #region Factories
        /// <summary>
        /// The object argument is cast to string, so a non-string value throws
        /// InvalidCastException, while null passes through.
        /// </summary>
        public static x2q.j27 CreateLabel(object text, TreeTextRunStyle style = TreeTextRunStyle.Regular) {
            return new x2q.j27((string)text, eQi.NQy.aeM(style));
        }

        private static Y2a.I2u CreateText(string text = "") {
            return Y2a.I2u.gv4y(text, eQi.NQy.ie0);
        }
        #endregion

        /// <summary>
        /// Defaults: a 14 by 14 icon, expanded, highlightable, a drop target and showing its
        /// outline.
        /// </summary>
        protected ElementBase() {
            // The default name is set through the virtual SetName, so an override runs here before
            // the subclass constructor body.
            VxDz.txDm.oWct5B();
            this._levelMarks = new Jr9.brh<int>();
            // The icon size is fixed at 14 by 14 here, and the readonly field keeps it that way
            // for the element's lifetime.
            this._iconSize = new global::Quaratia.SizeD(14d, 14d);
            this.SetName(wxDc.FxDB.bJku(32520));
            this.SetIconModifier(IconModifierType.Unknown);
            this.SetDropTarget(true);
            this.SetOutlineVisible(true);
            this.SetHighlightable(true);
            this.SetExpanded(true);
        }

        #region Siblings
        /// <summary>
        /// With a parent, the position is counted among the parent's children; without one, among
        /// the controller's top-level Children. Matching is by reference, and -1 means the element
        /// was not found.
        /// </summary>
        public int GetIndex() {
            if (this.GetParent() != null) {
                int a = 0;
                foreach (ElementBase child in this.GetParent().GetChildren()) {
                    if (child == this) {
                        return a;
                    }

                    ++a;
                }

                return -1;
            }

            int b = 0;
            foreach (ElementBase child in this.GetController().Children) {
                if (child == this) {
                    return b;
                }

                ++b;
            }

            return -1;
        }

        /// <summary>
        /// The candidate index is one past GetIndex. Under a parent it is bounded by GetChildCount;
        /// at top level, by the length of the array built from the controller's children. Past the
        /// end the result is null.
        /// </summary>
        public ElementBase GetNextSibling() {
            int index = this.GetIndex() + 1;

            if (this.GetParent() != null) {
                if (index < this.GetParent().GetChildCount()) {
                    return Wgh.zgc.ITqD<ElementBase>(this.GetParent().GetChildren())[index];
                }

                return null;
            }

            ElementBase[] siblings = Wgh.zgc.vTqL<ElementBase>(this.GetController().Children);
            if (index < Wgh.zgc.Count<ElementBase>((ICollection<ElementBase>)siblings)) {
                return siblings[index];
            }

            return null;
        }

        /// <summary>
        /// For the first child GetIndex gives 0, so the index becomes -1 and null is returned
        /// before any lookup.
        /// </summary>
        public ElementBase GetPreviousSibling() {
            int index = this.GetIndex() - 1;

            if (this.GetParent() != null) {
                if (index > -1) {
                    return Wgh.zgc.ITqD<ElementBase>(this.GetParent().GetChildren())[index];
                }

                return null;
            }

            // The array is built before the index test even though this path only reads it when
            // the index is at least 0.
            ElementBase[] siblings = Wgh.zgc.vTqL<ElementBase>(this.GetController().Children);
            if (index > -1) {
                return siblings[index];
            }

            return null;
        }

        /// <summary>
        /// Counts a fresh enumeration of GetChildren, so the controller is asked again on each
        /// call.
        /// </summary>
        public int GetChildCount() {
            return Wgh.zgc.Count((object)this.GetChildren());
        }
        #endregion

        #region Drawing and Input
        public virtual void OnToggle() {
        }

        public virtual void DrawIcon(Ix7j.jx7C canvas, int iconIndex, bool selected, int state) {
            canvas.JCyH(new global::Strokes.StrokePen(nxAg.NxAU.ImHq()), 0, 0, 13, 13);
        }

        public virtual void HandleInput(int code, gxqi.Qxqy args) {
        }
        #endregion

        #region Editing
        public virtual bool IsEditing() {
            return this._isEditing;
        }

        public virtual void SetEditing(bool value) {
            this._isEditing = value;
        }

        public virtual string GetEditText() {
            return this.Text;
        }

        /// <summary>
        /// The text is applied only while editing, but editing is always switched off, so a commit
        /// on an element that is not editing just clears the flag.
        /// </summary>
        public virtual void CommitEdit(string text) {
            if (this.IsEditing()) {
                this.Text = text;
            }

            this.SetEditing(false);
        }
        #endregion

        #region Font
        public virtual pxAF.gxAJ Font {
            get {
                return AppRuntime.AppHost.Assets.BvNx();
            }
        }

        public virtual nxAg.NxAU GetTextColor() {
            return norratra.HtN.avcn().NodeTextColor;
        }

        public virtual pxAF.gxAJ GetHighlightFont() {
            return AppRuntime.AppHost.Assets.AvNg();
        }

        /// <summary>
        /// A new object is built on each read. Attributed text is passed as is and ignores
        /// highlighting. Plain text uses the highlight font only when the element is both
        /// highlightable and highlighted, and the regular Font otherwise. Both plain cases use near
        /// alignment, wrapping and no trimming.
        /// </summary>
        public virtual y2G.f28 RenderString {
            get {
                if (this.UsesAttributedText()) {
                    return new y2G.f28(this._attributedText, (ixuW.hxuD)null);
                }

                if (this.IsHighlightable() && this.IsHighlighted()) {
                    return new y2G.f28(this._plainText, this.GetHighlightFont(), this.GetTextColor(), AxStringAlignment.Near,
                        AxWordWrapping.Wrap, AxStringTrimming.None);
                }

                return new y2G.f28(this._plainText, this.Font, this.GetTextColor(), AxStringAlignment.Near,
                    AxWordWrapping.Wrap, AxStringTrimming.None);
            }
        }
        #endregion

        #region Level Marks
        /// <summary>
        /// Marks added here cut the visible depth, and so the indent width from GetIndentWidth.
        /// </summary>
        protected void AddLevelMark(int level) {
            this._levelMarks.Add(level);
        }

        protected void RemoveLevelMark(int level) {
            this._levelMarks.Remove(level);
        }

        public virtual string GetHoverText(int index) {
            return null;
        }
        #endregion

        /// <summary>
        /// Set on the last of the special rows above the widgets (Wej.keC); the tree draws a
        /// separator under such a row (fQd.wQx.CQw).
        /// </summary>
        public bool Lce() {
            return this._lastSpecialRow;
        }

        public void gcc(bool value) {
            this._lastSpecialRow = value;
        }

        /// <summary>
        /// Cleared by the tree's filter on rows kept only as ancestors of matches (fQd.wQx.3), set
        /// again when the filter is reset; state rows copy it from their panel row.
        /// </summary>
        public bool lcH() {
            return this._isActive;
        }

        public void HcF(bool value) {
            this._isActive = value;
        }

        /// <summary>
        /// Set only while the tree shows check boxes (fQd.wQx.jFs); the row shows its check box by
        /// it (EQe.wQK.Feg).
        /// </summary>
        public bool qcS() {
            return this._showsCheckBox;
        }

        public void kcn(bool value) {
            this._showsCheckBox = value;
        }

        #region Disposal
        public bool IsDisposed() {
            return this._isDisposed;
        }

        public void SetDisposed(bool value) {
            this._isDisposed = value;
        }

        public virtual bool IsCustomDrawn() {
            return false;
        }

        public virtual void DrawContent(Ix7j.jx7C canvas, gxqi.Qxqy args) {
        }

        /// <summary>
        /// Only sets the disposed flag; nothing is released here, so subclasses that own resources
        /// must override it.
        /// </summary>
        public virtual void Dispose() {
            this.SetDisposed(true);
        }
        #endregion

        #region Layout
        /// <summary>
        /// Each visible level adds 18, plus 13 of padding when the visible depth is positive and 3
        /// otherwise. Visible depth 2 gives 2 * 18 + 13 = 49, and 0 gives 3. A visible depth below
        /// zero still gets 3 of padding but a negative width part.
        /// </summary>
        public virtual int GetIndentWidth() {
            int width = this.GetVisibleDepth() * 18;
            int padding;
            if (this.GetVisibleDepth() > 0) {
                padding = 13;
            }
            else {
                padding = 3;
            }

            return width + padding;
        }

        public virtual int GetVerticalMargin() {
            return 5;
        }

        public virtual int GetHorizontalMargin() {
            return 16;
        }

        /// <summary>
        /// Each call wraps this element in a new tQW.oQD.
        /// </summary>
        public virtual nQS.jQM CreateView() {
            return new tQW.oQD(this);
        }

        public virtual double GetRowHeight() {
            return 26.0;
        }

        public virtual bool IsHidden() {
            return false;
        }

        public virtual int GetTopMargin() {
            return 0;
        }
        #endregion

        /// <summary>
        /// Runs once before any element exists, so EmptyAttributedText is ready for the first
        /// SetUsesAttributedText call.
        /// </summary>
        static ElementBase() {
            VxDz.txDm.oWct5B();
            EmptyAttributedText = CreateText("");
        }
    }
}
