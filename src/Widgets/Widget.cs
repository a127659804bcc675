/*
 * Holds the core state of a widget: its focus, selection, edit, input and lock flags, its text,
 * anchor, border, scale and tooltip, a list of child widgets and a set of owned disposables. Focus
 * eligibility is layered: CanTabFocus needs the tab stop and CanFocus, which needs the focusable
 * flag and IsEditable. Dispose releases the owned disposables and then the children. The push and
 * pop methods use a static list of Type-to-int dictionaries as a stack.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.Platform;

namespace Widgets
{
    [DebuggerDisplay("{ToString()} {Location}, {Size}")]
    public partial class Widget : IDisposable
    {
        private bool readOnly;
        private string text;
        private bool focusable;
        private bool tabStop;
        private bool focused;
        private bool selected;
        private Position anchor;
        private BorderStyle borderStyle;
        private static readonly IDisposable[] EmptyDisposables = new IDisposable[0];
        /// <summary>
        /// Holds either the shared EmptyDisposables array or a List created by the first
        /// AddDisposable, so code must not assume a list is present.
        /// </summary>
        private IEnumerable<IDisposable> disposables;
        protected readonly List<Widget> children;
        private bool acceptsInput;
        private bool locked;
        private string displayName;
        private string name;
        /// <summary>
        /// The push and pop methods use this as a stack, and EnumerateTypeCounters reads its last
        /// dictionary.
        /// </summary>
        private static readonly List<Dictionary<Type, int>> typeCounters;
        private bool disposed;
        private static readonly zUR5.xURP defaultKey;
        private string toolTip;
        private double scaleX;
        private double scaleY;
        public static global::Quaratia.Geometry.Vector2D SharedContext;
        private static Widget current;
        private static DateTime timestamp;
        private static bool initialized;
        private pIyO.SimpleWeakEvent subscription1;
        private pIyO.SimpleWeakEvent subscription2;
        private lIy9.WeakEvent<m12L.X12q> signal1;
        private pIyO.SimpleWeakEvent subscription3;
        private pIyO.SimpleWeakEvent subscription4;
        private pIyO.SimpleWeakEvent subscription5;
        private pIyO.SimpleWeakEvent subscription6;
        private lIy9.WeakEvent<B148.r144> signal2;
        private lIy9.WeakEvent<B148.r144> signal3;
        private lIy9.WeakEvent<f1JK.i1Ju> signal4;
        private lIy9.WeakEvent<q1JU.P1J1> signal5;
        private lIy9.WeakEvent<q1JU.P1J1> signal6;
        private lIy9.WeakEvent<q1JU.P1J1> signal7;
        private lIy9.WeakEvent<q1JU.P1J1> signal8;
        private lIy9.WeakEvent<q1JU.P1J1> signal9;
        private lIy9.WeakEvent<q1JU.P1J1> signal10;
        private lIy9.WeakEvent<q1JU.P1J1> signal11;
        private pIyO.SimpleWeakEvent subscription7;
        private lIy9.WeakEvent<q1JU.P1J1> signal12;
        private lIy9.WeakEvent<q1JU.P1J1> signal13;
        private lIy9.WeakEvent<q1JU.P1J1> signal14;
        private lIy9.WeakEvent<q1JU.P1J1> signal15;
        private lIy9.WeakEvent<q1JU.P1J1> signal16;
        private lIy9.WeakEvent<q1JU.P1J1> signal17;
        private bool flag1;
        private pIyO.SimpleWeakEvent subscription8;
        private lIy9.WeakEvent<k18N.u18g> signal18;
        private lIy9.WeakEvent<k18N.u18g> signal19;
        private lIy9.WeakEvent<k18N.u18g> signal20;
        private pIyO.SimpleWeakEvent subscription9;
        private lIy9.WeakEvent<k18N.u18g> signal21;
        private lIy9.WeakEvent<k18N.u18g> signal22;
        private lIy9.WeakEvent<k18N.u18g> signal23;
        private lIy9.WeakEvent<k18N.u18g> signal24;
        protected Quaratia.UI.Controls.ControlHost textSource;
        private YUp2.JUpJ layout;
        private Widget linkedWidget;
        private global::Geometry.Size2D measuredSize;
        private global::Geometry.Size2D requestedSize;
        private BAW8.BoundingBox renderState;
        private global::Quaratia.Geometry.Vector2D context;
        private bool flag2;
        private pIyO.SimpleWeakEvent subscription10;
        private pIyO.SimpleWeakEvent subscription11;
        private bool flag3;
        private pIyO.SimpleWeakEvent subscription12;
        private bool flag4;
        private bool flag5;
        private bool flag6;
        private bool flag7;
        private int counter;
        private bool flag8;
        private double factor;
        private FontServices.FontSpec style;
        private string styleValue1, styleValue2, styleValue3;
        private bool flag9;
        private pIyO.SimpleWeakEvent subscription13;
        private pIyO.SimpleWeakEvent subscription14;
        private BMwZ.mMwX model;
        private lIy9.WeakEvent<S18i.p18b> signal25;
        private lIy9.WeakEvent<S18i.p18b> signal26;
        private lIy9.WeakEvent<j1J6.r1JR> signal27;
        private lIy9.WeakEvent<S18i.p18b> signal28;
        public static readonly global::Prototype.Library.PropertyKey<string> StringProperty;
        private bool flag10;
        private lIy9.WeakEvent<B148.r144> signal29;
        internal readonly VVJB.cVJj<object, object> cache;

        public virtual bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// Editing needs both CO95() and ReadOnly being false, and CanFocus builds on this result.
        /// </summary>
        public virtual bool IsEditable()
        {
            return CO95() && !ReadOnly;
        }

        public virtual string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// A new widget has focusable false, so this returns false until SetFocusable(true) is
        /// called, even when IsEditable() holds.
        /// </summary>
        public bool CanFocus()
        {
            return IsFocusable() && IsEditable();
        }

        public bool IsFocusable() { return focusable; }

        public void SetFocusable(bool value) { focusable = value; }

        /// <summary>
        /// tabStop starts as true in the constructor. For example, with SetFocusable(true),
        /// ReadOnly false and CO95() true, this returns true. After SetTabStop(false) it returns
        /// false, even though CanFocus() still holds.
        /// </summary>
        public bool CanTabFocus()
        {
            return tabStop && CanFocus();
        }

        public void SetTabStop(bool value) { tabStop = value; }

        public bool IsFocused() { return focused; }

        protected void SetFocused(bool value) { focused = value; }

        public bool IsSelected() { return selected; }

        public void SetSelected(bool value) { selected = value; }

        public Position Anchor
        {
            get { return anchor; }
            set { anchor = value; }
        }

        public BorderStyle GetBorderStyle() { return borderStyle; }

        public void SetBorderStyle(BorderStyle value) { borderStyle = value; }

        public IEnumerable<IDisposable> GetDisposables() { return disposables; }

        private void SetDisposables(IEnumerable<IDisposable> value) { disposables = value; }

        public void AddDisposables(params IDisposable[] objs)
        {
            foreach (IDisposable obj in objs)
            {
                AddDisposable(obj);
            }
        }

        /// <summary>
        /// At first the disposables field holds the shared empty array, so the cast gives null and
        /// a new list is stored. Later calls append to that list. The list allows duplicates and
        /// null entries, and Dispose skips nulls.
        /// </summary>
        public void AddDisposable(IDisposable obj)
        {
            List<IDisposable> list = GetDisposables() as List<IDisposable>;
            if (list == null)
            {
                list = new List<IDisposable>();
                SetDisposables(list);
            }
            list.Add(obj);
        }

        /// <summary>
        /// While the field still holds the empty array, the cast gives null and nothing happens.
        /// List.Remove takes out only the first matching entry.
        /// </summary>
        public void RemoveDisposable(IDisposable obj)
        {
            List<IDisposable> list = GetDisposables() as List<IDisposable>;
            if (list != null)
            {
                list.Remove(obj);
            }
        }

        public IEnumerable<Widget> GetChildren() { return children; }

        public virtual IEnumerable<Widget> GetLogicalChildren() { return GetChildren(); }

        /// <summary>
        /// Input needs the acceptsInput flag, Visible and CO95() together. The constructor sets the
        /// flag to false, so input is refused until SetAcceptsInput(true) is called.
        /// </summary>
        public virtual bool CanAcceptInput()
        {
            return acceptsInput && Visible && CO95();
        }

        public virtual void SetAcceptsInput(bool value) { acceptsInput = value; }

        public bool IsLocked() { return locked; }

        public void SetLocked(bool value) { locked = value; }

        /// <summary>
        /// Calls Focus first and only then asks the host to scroll this widget into view.
        /// </summary>
        public virtual void Activate()
        {
            Focus();
            Host.ScrollControlIntoView(this);
        }

        /// <summary>
        /// kind is not read here. When size is null, Size2D.Ten is passed to BO9L and is also
        /// assigned to Size.
        /// </summary>
        public static Widget Create(KABK.fABu? kind = null, global::Geometry.Size2D? size = null)
        {
            Widget widget = new Widget();

            widget.BO9L(size ?? global::Geometry.Size2D.Ten);
            widget.Size = size ?? global::Geometry.Size2D.Ten;

            return widget;
        }

        /// <summary>
        /// Runs dLvA.DLvO.MTTr() before any field is set. Then it sets the tab stop to true,
        /// installs the shared empty disposables array, takes the style and both scale factors from
        /// B12G.C123.v128(), and applies the TopLeft anchor, no border and no input through their
        /// setters.
        /// </summary>
        public Widget()
        {
            dLvA.DLvO.MTTr();
            tabStop = true;
            disposables = EmptyDisposables;
            children = new List<Widget>();
            requestedSize = new global::Geometry.Size2D(-1d, -1d);
            flag3 = true;
            flag5 = true;
            style = B12G.C123.v128().iUY9();
            styleValue1 = "36"; styleValue3 = "36";

            cache = new VVJB.cVJj<object, object>();
            SetScaleX(B12G.C123.v128().PUYS());
            SetScaleY(B12G.C123.v128().dUYK());
            Anchor = Position.TopLeft;
            SetBorderStyle(BorderStyle.None);
            // SetAcceptsInput is virtual, so an override in a derived class runs here, before that
            // class's own constructor body has run.
            SetAcceptsInput(false);
        }

        /// <summary>
        /// Builds the path recursively through vO9I(). For example, if vO9I() returns a widget
        /// whose path is "Root", and this widget has no display name or explicit name, the result
        /// is "Root/Widget". For a subclass, the type name replaces "Widget".
        /// </summary>
        public string GetPath()
        {
            if (vO9I() == null)
            {
                return ToString();
            }
            return vO9I().GetPath() + "/" + ToString();
        }

        public string GetDisplayName() { return displayName; }

        public void SetDisplayName(string value) { displayName = value; }

        /// <summary>
        /// The getter falls back to the runtime type name, so it returns the type name whenever no
        /// name has been set. GetExplicitName returns the stored value, which can be null.
        /// </summary>
        public string Name
        {
            get { return name ?? GetType().Name; }
            set { name = value; }
        }

        public string GetExplicitName() { return name; }

        /// <summary>
        /// Prefers the display name and falls back to Name. GetPath and the debugger display use
        /// this text.
        /// </summary>
        public override string ToString()
        {
            return GetDisplayName() ?? Name;
        }

        public static void EnumerateTypeCounters()
        {
            Dictionary<Type, int> counters = eVaz.mVap.Last<Dictionary<Type, int>>(typeCounters);
            foreach (KeyValuePair<Type, int> entry in eVaz.mVap.sV7c<KeyValuePair<Type, int>, int>(counters, x => x.Value))
            {
            }
        }

        public static void PushTypeCounters()
        {
            // Each push adds an empty dictionary to the top of the stack.
            typeCounters.Add(new Dictionary<Type, int>());
        }

        public static void PopTypeCounters()
        {
            // When exactly one dictionary remains it stays in place, so an extra pop leaves that
            // dictionary in the list.
            if (typeCounters.Count != 1)
            {
                typeCounters.RemoveAt(typeCounters.Count - 1);
            }
        }

        public bool IsDisposed() { return disposed; }

        private void SetDisposed(bool value) { disposed = value; }

        /// <summary>
        /// Marks the widget disposed, then calls cOFv(true), then disposes each non-null owned
        /// item.
        /// </summary>
        public virtual void Dispose()
        {
            SetDisposed(true);
            cOFv(true);

            foreach (IDisposable item in GetDisposables())
            {
                if (item != null)
                {
                    item.Dispose();
                }
            }
            // Resetting to the shared empty array means a second Dispose finds no items to
            // release. It also means a later AddDisposable starts a fresh list.
            SetDisposables(EmptyDisposables);

            // Each child is passed to ALWB before its own Dispose runs, so the whole subtree is
            // disposed depth-first.
            foreach (Widget child in eVaz.mVap.lVD1<Widget>(GetChildren()))
            {
                ALWB(child);
                child.Dispose();
            }

            // Runs only after the items and the children have been released.
            MIyr.MemoryCollector.SuppressFinalize(this);
        }

        public virtual string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; }
        }

        /// <summary>
        /// Both scale factors start from values taken from B12G.C123.v128() in the constructor. The
        /// getters and setters store the values with no range checks.
        /// </summary>
        public double GetScaleX() { return scaleX; }

        public void SetScaleX(double value) { scaleX = value; }

        public double GetScaleY() { return scaleY; }

        public void SetScaleY(double value) { scaleY = value; }
    }
}
