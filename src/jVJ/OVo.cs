/*
 * Base class for items shown in a tree: each item holds its own display state (text, selection,
 * highlight, mark, lock, icon and level) and asks the tree it was attached to through SetTree for
 * anything structural. Text lives in one of two stores, a plain string or an attributed value, and
 * the uses-attributed-text flag decides which one Text, AttributedString, GetRunCount and
 * RenderString read and write. Highlight, mark and button-state changes are reported back to the
 * tree only when the value really changes. Children, index, siblings and current status are not
 * stored on the item but recomputed from the tree and the parent link on every call, so the tree
 * must be set before most of these queries run. Subclasses supply GetId and may override the
 * drawing, sizing and editing hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Quaratia.Platform;

namespace jVJ
{
    [DebuggerDisplay("Text = {Text}")]
    public abstract class OVo
    {
        /// <summary>
        /// Level numbers that do not count toward indentation; GetVisibleLevel subtracts how many
        /// there are, and subclasses change the set through AddSkippedLevel and RemoveSkippedLevel.
        /// </summary>
        readonly BGc.IGt<int> _skippedLevels;
        /// <summary>
        /// Read and written only while the attributed-text flag is on; until then it points at the
        /// shared EmptyAttributedText.
        /// </summary>
        P5x.t5b _attributedText;
        bool _isLocked, _isPlainText, _isHighlighted, _isMarked;
        public t5S.a5n CachedRenderString;
        bool _isPinned, _useBoldFont, _isDraggable, _isDropTarget, _isGroup, _isSelectable;
        Quaratia.Platform.ButtonState _buttonState;
        string _description;
        readonly xrnm.wrnp _iconSize;
        Quaratia.Platform.IconModifierType _iconModifier;
        bool _isIconVisible;
        eVe.AVr _tree;
        /// <summary>
        /// Chooses the text store: true means _attributedText, false means _plainText; the other
        /// store is ignored, not kept in sync.
        /// </summary>
        bool _usesAttributedText;
        string _plainText;
        bool _isExpanded;
        int _indent, _level;
        OVo _parent;
        /// <summary>
        /// One shared empty value for every item, built in the static constructor; the Text setter
        /// compares against it by reference to tell an item that never had attributed text set.
        /// </summary>
        private static readonly P5x.t5b EmptyAttributedText;
        bool _isRenaming, _isDisposed;

        public abstract Guid GetId();
        public bool IsLevelSkipped(int level) { return _skippedLevels.Contains(level); }
        public virtual bool AcceptsAction(int action, bool value) { return true; }
        public virtual bool GetCanSelect() { return true; }
        public virtual bool IsExpanded() { return _isExpanded; }
        internal virtual void SetExpanded(bool value) { _isExpanded = value; }
        public bool GetIsLocked() { return _isLocked; }
        public void SetIsLocked(bool value) { _isLocked = value; }
        /// <summary>
        /// Editing needs the tree-wide condition to hold and the item to be unlocked; when the tree
        /// condition fails, the lock flag is not consulted.
        /// </summary>
        internal bool IsEditable()
        {
            if (GetTree().bFr6())
                return !GetIsLocked();
            else
                return false;
        }

        /// <summary>
        /// Renaming needs the item to be editable and also to have children in the tree.
        /// </summary>
        internal virtual bool CanRename()
        {
            if (IsEditable())
                return HasChildren();
            else
                return false;
        }

        internal bool CanEdit() { return IsEditable(); }
        public bool GetIsPlainText() { return _isPlainText; }
        public void SetIsPlainText(bool value) { _isPlainText = value; }
        public bool GetIsHighlighted() { return _isHighlighted; }

        /// <summary>
        /// The tree is told about the item only on a real change, so setting the same value again
        /// costs nothing.
        /// </summary>
        public void SetIsHighlighted(bool value)
        {
            if (_isHighlighted != value)
            {
                _isHighlighted = value;
                GetTree().hfC(this, -1);
            }
        }

        public bool GetIsMarked() { return _isMarked; }

        public void SetIsMarked(bool value)
        {
            if (_isMarked != value)
            {
                _isMarked = value;
                GetTree().hfC(this, -1);
            }
        }

        public bool GetIsPinned() { return _isPinned; }

        public void SetIsPinned(bool value)
        {
            if (_isPinned != value)
                _isPinned = value;
        }

        public bool GetUseBoldFont() { return _useBoldFont; }
        public void SetUseBoldFont(bool value) { _useBoldFont = value; }
        public bool GetIsDraggable() { return _isDraggable; }
        public void SetIsDraggable(bool value) { _isDraggable = value; }
        public bool GetIsDropTarget() { return _isDropTarget; }
        public void SetIsDropTarget(bool value) { _isDropTarget = value; }
        public bool GetIsGroup() { return _isGroup; }
        public void SetIsGroup(bool value) { _isGroup = value; }
        public bool GetIsSelectable() { return _isSelectable; }
        public void SetIsSelectable(bool value) { _isSelectable = value; }

        protected virtual void OnButtonStateChanged()
        {
            GetTree().zTj(this);
        }

        public Quaratia.Platform.ButtonState GetButtonState() { return _buttonState; }

        /// <summary>
        /// A non-selectable item ignores every state change, and that includes SetSelected, which
        /// routes through here; OnButtonStateChanged fires only when the state actually differs.
        /// </summary>
        public void SetButtonState(Quaratia.Platform.ButtonState state)
        {
            if (GetIsSelectable())
            {
                if (_buttonState != state)
                {
                    _buttonState = state;
                    OnButtonStateChanged();
                }
            }
        }

        public bool IsSelected() { return l50.i5Q.Selected(GetButtonState()); }
        public void SetSelected(bool value) { SetButtonState(value ? ButtonState.Selected : ButtonState.Unselected); }
        public virtual string GetDescription() { return _description; }
        public virtual void SetDescription(string value) { _description = value; }
        public virtual string GetSecondaryText() { return null; }
        public xrnm.wrnp GetIconSize() { return _iconSize; }
        public Quaratia.Platform.IconModifierType GetIconModifier() { return _iconModifier; }
        public void SetIconModifier(Quaratia.Platform.IconModifierType value) { _iconModifier = value; }
        /// <summary>
        /// Computed on each read by asking the tree about this item's id; nothing is cached on the
        /// item.
        /// </summary>
        public bool Current { get { return GetTree().ufR(GetId()); } }

        /// <summary>
        /// Walks the parent chain upward and stops at the first current ancestor; the item itself
        /// is not tested, and a root item returns false.
        /// </summary>
        public bool HasCurrentAncestor()
        {
            if (GetParent() != null)
            {
                if (GetParent().Current)
                    return true;
                else
                    return GetParent().HasCurrentAncestor();
            }
            else
                return false;
        }

        /// <summary>
        /// A tree-wide switch overrides the item: when the tree reports false, the icon counts as
        /// hidden whatever _isIconVisible holds.
        /// </summary>
        public bool GetIsIconVisible()
        {
            if (GetTree().bTB())
                return _isIconVisible;
            else
                return false;
        }

        public void SetIsIconVisible(bool value) { _isIconVisible = value; }
        public bool HasChildren() { return GetTree().nTs(this); }
        public bool IsInView() { return GetTree().sTx(this); }

        /// <summary>
        /// An item not yet attached to a tree reports an empty child list instead of querying it.
        /// </summary>
        public IEnumerable<OVo> GetChildren()
        {
            if (GetTree() == null)
                return new List<OVo>();

            return GetTree().ETA(this);
        }

        public IEnumerable<OVo> GetDescendants()
        {
            if (GetTree() == null)
                return new List<OVo>();

            return GetTree().AT6(this);
        }

        /// <summary>
        /// Picks the child at a position in the sequence GetChildren returns, so the order is
        /// whatever the tree yields.
        /// </summary>
        public OVo GetChildAt(int index) { return FHt.jHD.S21S<OVo>(GetChildren(), index); }
        public eVe.AVr GetTree() { return _tree; }
        public void SetTree(eVe.AVr tree) { _tree = tree; }
        protected bool GetUsesAttributedText() { return _usesAttributedText; }

        /// <summary>
        /// Switching modes resets the attributed value to the shared empty one, so text set before
        /// the switch is not carried across.
        /// </summary>
        protected void SetUsesAttributedText(bool value)
        {
            _usesAttributedText = value;
            _attributedText = EmptyAttributedText;
        }

        /// <summary>
        /// Plain text counts as a single run; in attributed mode the count comes from the
        /// attributed value, which after a mode switch is the shared empty one.
        /// </summary>
        public int GetRunCount()
        {
            if (GetUsesAttributedText())
                return _attributedText.Cq1h();
            else
                return 1;
        }

        /// <summary>
        /// In plain mode only the string of the given value is kept and its styling is dropped; in
        /// attributed mode the value itself is stored.
        /// </summary>
        public P5x.t5b AttributedString
        {
            set
            {
                if (GetUsesAttributedText())
                    _attributedText = value;
                else
                    _plainText = value.Text;
            }
        }

        public virtual string Text
        {
            get
            {
                if (GetUsesAttributedText())
                    return _attributedText.Text;
                else
                    return _plainText;
            }

            set
            {
                if (GetUsesAttributedText())
                {
                    // An item still holding the shared empty value gets a new value built from the
                    // text rather than having the shared one changed, which would affect every
                    // other item pointing at it; an unchanged string skips the assignment.
                    if (_attributedText == EmptyAttributedText)
                        _attributedText = CreateAttributedText(value);
                    else if (_attributedText.Text != value)
                        _attributedText.Text = value;
                }
                else
                {
                    _plainText = value;
                }
            }
        }

        public virtual int Indent
        {
            get { return _indent; }
            set { _indent = value; }
        }

        public int GetLevel() { return _level; }
        public void SetLevel(int value) { _level = value; }
        /// <summary>
        /// Example: an item at level 3 with two skipped levels in the set has visible level 1.
        /// </summary>
        public int GetVisibleLevel() { return GetLevel() - _skippedLevels.Count; }
        public virtual OVo GetParent() { return this._parent; }
        public virtual void SetParent(OVo parent) { this._parent = parent; }

        /// <summary>
        /// The text argument is cast to string, so passing any other type throws
        /// InvalidCastException.
        /// </summary>
        public static U5V.I5K CreateTextRun(object text, Quaratia.Client.WindowlessControls.TreeTextRunStyle style = Quaratia.Client.WindowlessControls.TreeTextRunStyle.Regular)
        {
            return new U5V.I5K((string)text, uVm.TreeTextRunStyleExtensions.ToTextStyle(style));
        }

        /// <summary>
        /// Builds an attributed value whose whole text uses the default run style.
        /// </summary>
        static P5x.t5b CreateAttributedText(string text = "")
        {
            return P5x.t5b.oqeM(text, uVm.TreeTextRunStyleExtensions.DefaultStyle);
        }

        /// <summary>
        /// Defaults: draggable, icon visible, plain text and expanded. Selection, highlight and lock
        /// start off.
        /// </summary>
        protected OVo()
        {
            _skippedLevels = new BGc.IGt<int>();
            _iconSize = new xrnm.wrnp(14, 14);
            SetDescription(fraD.xraI.qESJ(32156));
            SetIconModifier(Quaratia.Platform.IconModifierType.Unknown);
            SetIsDraggable(true);
            SetIsIconVisible(true);
            SetIsPlainText(true);
            SetExpanded(true);
        }

        /// <summary>
        /// Finds the position by reference comparison in a linear scan of the parent's children, or
        /// of the tree's top-level children for a root item; returns -1 when the item is not in
        /// that list.
        /// </summary>
        public int GetIndex()
        {
            if (GetParent() != null)
            {
                var index = 0;

                using (var enumerator = GetParent().GetChildren().GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current == this)
                            return index;

                        index = index + 1;
                    }
                    return -1;
                }
            }
            else
            {
                var index = 0;

                using (var enumerator = GetTree().Children.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current == this)
                            return index;

                        index = index + 1;
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// Takes GetIndex plus one and bounds-checks it; the children are turned into an indexable
        /// collection on every call. Example: the item at index 2 of 3 children yields index 3,
        /// which is not below 3, so null is returned.
        /// </summary>
        public OVo GetNextSibling()
        {
            var index = GetIndex() + 1;

            if (GetParent() != null)
            {
                if (index < GetParent().GetChildCount())
                    return FHt.jHD.c2ed<OVo>(GetParent().GetChildren())[index];
                else
                    return null;
            }
            else
            {
                var siblings = FHt.jHD.T2ep<OVo>(GetTree().Children);

                if (index < siblings.Length)
                    return siblings[index];
                else
                    return null;
            }
        }

        /// <summary>
        /// For the first sibling, GetIndex gives 0, the computed index is -1, and both branches
        /// fall through to null.
        /// </summary>
        public OVo GetPreviousSibling()
        {
            var index = GetIndex() - 1;

            if (GetParent() != null)
            {
                if (index > -1)
                    return FHt.jHD.c2ed<OVo>(GetParent().GetChildren())[index];
            }
            else
            {
                var siblings = FHt.jHD.T2ep<OVo>(GetTree().Children);

                if (index > -1)
                    return siblings[index];
            }

            return null;
        }

        /// <summary>
        /// Enumerates every child on each call, so the cost grows with the number of children.
        /// </summary>
        public int GetChildCount() { return GetChildren().Count(); }
        public virtual void Refresh() { }

        public virtual void DrawIcon(lrbk.FrbA graphics, int x, bool selected, int y)
        {
            graphics.rF5z(new Rendering.Stroke(XrKJ.WrKo.GnKQ()), 0, 0, 13, 13);
        }

        public virtual void OnItemEvent(int action, DrxM.prxs args) { }
        public virtual bool GetIsRenaming() { return _isRenaming; }
        public virtual void SetIsRenaming(bool value) { _isRenaming = value; }
        public virtual string GetEditText() { return Text; }

        /// <summary>
        /// The new text is applied only while renaming is on, and the renaming flag is cleared
        /// either way, so a second commit without a new rename changes nothing.
        /// </summary>
        public virtual void CommitEdit(string text)
        {
            if (GetIsRenaming())
                Text = text;

            SetIsRenaming(false);
        }

        public virtual orKY.DrKi Font { get { return B7o.O78.cq50().uqHr(); } }

        public virtual XrKJ.WrKo GetTextColor()
        {
            return hOX.TOf.Uqam().NodeTextColor;
        }

        public virtual orKY.DrKi GetBoldFont() { return B7o.O78.cq50().HqHG(); }

        /// <summary>
        /// Attributed mode passes the attributed value through with default layout; in plain mode
        /// the bold font is used only when the item is both plain text and set to bold, otherwise
        /// the regular Font is used, with the node text colour, near alignment and wrapping.
        /// </summary>
        public virtual t5S.a5n RenderString
        {
            get
            {
                if (GetUsesAttributedText())
                    return new t5S.a5n(_attributedText, default(qrnZ.BrnB));
                else if (GetIsPlainText() && GetUseBoldFont())
                    return new t5S.a5n(_plainText, GetBoldFont(), GetTextColor(), AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None);
                else
                    return new t5S.a5n(_plainText, Font, GetTextColor(), AxStringAlignment.Near, AxWordWrapping.Wrap, AxStringTrimming.None);
            }
        }

        protected void AddSkippedLevel(int level) { _skippedLevels.Add(level); }
        protected void RemoveSkippedLevel(int level) { _skippedLevels.Remove(level); }
        public virtual string GetColumnText(int column) { return null; }
        public bool GetIsDisposed() { return _isDisposed; }
        public void SetIsDisposed(bool value) { _isDisposed = value; }
        public virtual bool GetHasCustomDrawing() { return false; }

        public virtual void DrawOverlay(lrbk.FrbA graphics, DrxM.prxs args)
        {
        }

        public virtual void Dispose()
        {
            SetIsDisposed(true);
        }

        /// <summary>
        /// Example: visible level 2 gives 2 * 18 + 13 = 49; visible level 0 gives 0 + 3 = 3, so
        /// top-level rows use a smaller offset.
        /// </summary>
        public virtual int GetTextLeft() { return (GetVisibleLevel() * 18) + (GetVisibleLevel() > 0 ? 13 : 3); }
        public virtual int GetIconTop() { return 5; }
        public virtual int GetIconWidth() { return 16; }
        public virtual bV0.OwnedItem CreateAccessor() { return new HV8.UVa(this); }
        public virtual double GetRowHeight() { return 26; }
        public virtual bool GetIsHeader() { return false; }
        public virtual int GetBadgeCount() { return 0; }

        /// <summary>
        /// Runs the preceding static call first, then builds the shared empty attributed value that
        /// every instance starts from in attributed mode.
        /// </summary>
        static OVo()
        {
            Lraj.eraw.uYtZJ6();
            EmptyAttributedText = CreateAttributedText("");
        }
    }
}
