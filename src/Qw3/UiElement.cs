/*
 * Part of kwG, a UI element that keeps its own editing, focus, naming, disposal and tooltip state.
 * Whether it accepts input is decided by a chain of checks (AcceptsInput, then CanEdit, then
 * IsEditable), and each step adds one more flag. It keeps owned IDisposables and child elements,
 * and Dispose releases both in turn. Static state is shared by every element: the stack of
 * instance-count scopes, the one tooltip timer, and the current tooltip owner with its last-shown
 * time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.Platform;
using B5z;
using B7o;
using c7p;
using EventHelpers;
using WeakEvents;
using e7a;
using fraD;
using G7N;
using hdO;
using I2H;
using irxv;
using iw7;
using K7T;
using kHp;
using kWb;
using Lraj;
using N7s;
using NrVy;
using orKY;
using P7V;
using QwD;
using MemoryManagement;
using srkn;
using xrnm;
using XrKJ;

namespace Qw3 {
	[DebuggerDisplay("{ToString()} {Location}, {Size}")]
	public partial class kwG : IDisposable {
		/// <summary>
		/// Sets the defaults. Disposables start as the shared NoDisposables array, RYf3 starts at
		/// (-1, -1), and tooltip delay and duration come from O78.cq50(). editingEnabled, readOnly
		/// and active are not set here, so they stay false.
		/// </summary>
		public kwG() {
			eraw.uYtZJ6();
			inputAllowed = true;
			disposables = NoDisposables;
			children = new List<kwG>();
			RYf3 = new wrnp(-1.0, -1.0);
			yYf4 = true;
			BYfA = true;
			yYfU = O78.cq50().uqHr();
			nYfQ = xraI.qESJ(53154);
			VYfh = xraI.qESJ(31950);
			dYfV = new ydF<object, object>();
			SetToolTipDelay(O78.cq50().aqHd());
			SetToolTipDuration(O78.cq50().BqHA());
			Anchor = Position.TopLeft;
			SetBorderStyle(BorderStyle.None);
			SetFocusable(false);
		}

		public virtual bool ReadOnly {
			get {
				return readOnly;
			}
			set {
				readOnly = value;
			}
		}

		/// <summary>
		/// Editable only when yYLP() returns true and ReadOnly is false.
		/// </summary>
		public virtual bool IsEditable() {
			if (!yYLP()) {
				return false;
			}
			return !ReadOnly;
		}

		public virtual string Text {
			get {
				return text;
			}
			set {
				text = value;
			}
		}

		/// <summary>
		/// editingEnabled is false until SetEditingEnabled(true) is called, so a new element
		/// returns false here.
		/// </summary>
		public bool CanEdit() {
			if (!IsEditingEnabled()) {
				return false;
			}
			return IsEditable();
		}

		public bool IsEditingEnabled() {
			return editingEnabled;
		}

		public void SetEditingEnabled(bool a) {
			editingEnabled = a;
		}

		/// <summary>
		/// Every flag in the chain must pass. For example, with inputAllowed true and
		/// editingEnabled false, the result is false without reaching IsEditable.
		/// </summary>
		public bool AcceptsInput() {
			if (!inputAllowed) {
				return false;
			}
			return CanEdit();
		}

		public void SetInputAllowed(bool a) {
			inputAllowed = a;
		}

		public bool IsActive() {
			return active;
		}

		protected void SetActive(bool a) {
			active = a;
		}

		public bool IsSelected() {
			return selected;
		}

		public void SetSelected(bool a) {
			selected = a;
		}

		public Position Anchor {
			get {
				return anchor;
			}
			set {
				anchor = value;
			}
		}

		public BorderStyle GetBorderStyle() {
			return borderStyle;
		}

		public void SetBorderStyle(BorderStyle a) {
			borderStyle = a;
		}

		public IEnumerable<IDisposable> GetDisposables() {
			return disposables;
		}

		private void SetDisposables(IEnumerable<IDisposable> a) {
			disposables = a;
		}

		public void AddDisposables(params IDisposable[] objs) {
			foreach (IDisposable disposable in objs) {
				AddDisposable(disposable);
			}
		}

		/// <summary>
		/// The `as` cast returns null while the field still holds the NoDisposables array, so the
		/// first add replaces it with a new List and later adds go into that list. Adding the same
		/// object twice is allowed, and Dispose then disposes it twice.
		/// </summary>
		public void AddDisposable(IDisposable a) {
			List<IDisposable> list = GetDisposables() as List<IDisposable>;
			if (list == null) {
				list = new List<IDisposable>();
				SetDisposables(list);
			}
			list.Add(a);
		}

		/// <summary>
		/// While no list exists yet this does nothing. Otherwise List.Remove drops only the first
		/// matching entry.
		/// </summary>
		public void RemoveDisposable(IDisposable a) {
			List<IDisposable> list = GetDisposables() as List<IDisposable>;
			if (list != null) {
				list.Remove(a);
			}
		}

		public IEnumerable<kwG> GetChildren() {
			return children;
		}

		public virtual IEnumerable<kwG> EnumerateChildren() {
			return GetChildren();
		}

		/// <summary>
		/// Requires the focusable flag, visibility and yYLP() all to be true.
		/// </summary>
		public virtual bool IsFocusable() {
			if (!focusable) {
				return false;
			}
			if (!Visible) {
				return false;
			}
			return yYLP();
		}

		public virtual void SetFocusable(bool a) {
			focusable = a;
		}

		public bool IsMarked() {
			return marked;
		}

		public void SetMarked(bool a) {
			marked = a;
		}

		/// <summary>
		/// Calls Focus() first and only then hands this element to Host.UYTJ.
		/// </summary>
		public virtual void TakeFocus() {
			Focus();
			Host.UYTJ(this);
		}

		/// <summary>
		/// The same size, or wrnp.HcIP when none is given, is passed to both LYL7 and the Size
		/// property.
		/// </summary>
		public static kwG Create(WrKo? location = null, wrnp? size = null) {
			kwG element = new kwG();
			element.LYL7(size ?? wrnp.HcIP);
			element.Size = size ?? wrnp.HcIP;
			return element;
		}

		/// <summary>
		/// Recurses through xYQN() until it returns null, putting the separator from xraI.qESJ
		/// between the strings. A root whose ToString is "A" with a child "B" gives "A", the
		/// separator, then "B".
		/// </summary>
		public string GetPath() {
			if (xYQN() == null) {
				return ToString();
			}
			return xYQN().GetPath() + xraI.qESJ(293114) + ToString();
		}

		public string GetLabel() {
			return label;
		}

		public void SetLabel(string a) {
			label = a;
		}

		/// <summary>
		/// Falls back to the runtime type name when no explicit name is set. Setting null restores
		/// that fallback.
		/// </summary>
		public string Name {
			get {
				string result;
				if (GetExplicitName() == null) {
					result = GetType().Name;
				} else {
					result = GetExplicitName();
				}
				return result;
			}
			set {
				name = value;
			}
		}

		public string GetExplicitName() {
			return name;
		}

		/// <summary>
		/// Prefers the label, then Name, so an element with neither set shows its type name.
		/// </summary>
		public override string ToString() {
			string result;
			if (GetLabel() == null) {
				result = Name;
			} else {
				result = GetLabel();
			}
			return result;
		}

		/// <summary>
		/// Reads only the innermost (last) scope and passes it with bhg.mkd to D2Ez. The delegate
		/// is created once and cached in bhg.mkd.
		/// </summary>
		public static void DumpInstanceCounts() {
			Dictionary<Type, int> property = FHt.jHD.Last<Dictionary<Type, int>>(InstanceCountScopes);
			VHP<KeyValuePair<Type, int>, int> func = bhg.mkd;
			if (func == null)
			{
				func = (bhg.mkd = new VHP<KeyValuePair<Type, int>, int>(bhg.mkc.mkh));
			}
			IEnumerator<KeyValuePair<Type, int>> enumerator = FHt.jHD.D2Ez<KeyValuePair<Type, int>, int>(property, func).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					_ = enumerator.Current;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}

		public static void PushInstanceCountScope() {
			InstanceCountScopes.Add(new Dictionary<Type, int>());
		}

		/// <summary>
		/// Does not remove the entry when exactly one scope remains, so the outermost counter is
		/// kept.
		/// </summary>
		public static void PopInstanceCountScope() {
			if (InstanceCountScopes.Count != 1) {
				InstanceCountScopes.RemoveAt(InstanceCountScopes.Count - 1);
			}
		}

		public bool IsDisposed() {
			return disposed;
		}

		private void SetDisposed(bool a) {
			disposed = a;
		}

		/// <summary>
		/// Marks the element disposed and calls QYUJ(true). Then it disposes each non-null
		/// registered object and resets to NoDisposables, so any later AddDisposable starts a new
		/// list. Each child is passed to nFrK before it is disposed itself.
		/// </summary>
		public virtual void Dispose() {
			SetDisposed(true);
			QYUJ(true);
			using (IEnumerator<IDisposable> enumerator = GetDisposables().GetEnumerator()) {
				while (enumerator.MoveNext()) {
					IDisposable disposable;
					if ((disposable = enumerator.Current) != null) {
						disposable.Dispose();
					}
				}
			}
			SetDisposables(NoDisposables);
			foreach (kwG item in FHt.jHD.c2ed<kwG>(GetChildren())) {
				nFrK(item);
				item.Dispose();
			}
			MemoryCollector.SuppressFinalize(this);
		}

		public virtual string ToolTip {
			get {
				return toolTip;
			}
			set {
				toolTip = value;
			}
		}

		public double GetToolTipDelay() {
			return toolTipDelay;
		}

		public void SetToolTipDelay(double a) {
			toolTipDelay = a;
		}

		public double GetToolTipDuration() {
			return toolTipDuration;
		}

		public void SetToolTipDuration(double a) {
			toolTipDuration = a;
		}

		/// <summary>
		/// Walks from the given element up through xYQN() to the first element with a non-empty
		/// ToolTip. If none has one, the owner becomes null.
		/// </summary>
		public static void ShowToolTipFor(object a) {
			kwG element = (kwG)a;
			while (element != null && string.IsNullOrEmpty(element.ToolTip)) {
				element = element.xYQN();
			}
			SetToolTipOwner(element);
		}

		/// <summary>
		/// Runs kYUG() and then uYU7(), the same pair SetToolTipOwner uses for an immediate change.
		/// </summary>
		public static void RefreshToolTip() {
			kYUG();
			uYU7();
		}

		private static kwG GetToolTipOwner() {
			return toolTipOwner;
		}

		/// <summary>
		/// Does nothing when the owner is unchanged. Otherwise it calls kYUG() and stops the shared
		/// timer before choosing how to show the new owner.
		/// </summary>
		private static void SetToolTipOwner(object a) {
			if (toolTipOwner == a) {
				return;
			}
			kYUG();
			toolTipOwner = (kwG)a;
			ToolTipTimer.Stop();
			TimeSpan elapsed = DateTime.Now - lastToolTipTime;
			// A change within 500 ms of lastToolTipTime calls uYU7() at once, skipping the delay.
			// This happens even when the new owner is null.
			if (elapsed.TotalMilliseconds < 500.0) {
				uYU7();
				return;
			}
			if (toolTipOwner == null) {
				return;
			}
			double delay = toolTipOwner.GetToolTipDelay();
			if (delay == 0.0) {
				uYU7();
				return;
			}
			double interval;
			// A negative delay becomes int.MaxValue, so the timer is still started but with the
			// largest interval an int can hold. A positive delay is truncated by the int cast, so
			// 750.9 becomes 750.
			if (delay < 0.0) {
				interval = 2.147483647E+09;
			} else {
				interval = delay;
			}
			ToolTipTimer.YFxK((int)interval);
			ToolTipTimer.Start();
		}

		private bool readOnly;

		private string text;

		private bool editingEnabled;

		private bool inputAllowed;

		private bool active;

		private bool selected;

		private Position anchor;

		private BorderStyle borderStyle;

		/// <summary>
		/// Shared empty placeholder. Because it is an array and not a List, the add and remove
		/// methods treat it as "no list yet".
		/// </summary>
		private static readonly IDisposable[] NoDisposables;

		private IEnumerable<IDisposable> disposables;

		/// <summary>
		/// EnumerateChildren is the virtual way to list children and returns this list unless it is
		/// overridden.
		/// </summary>
		protected readonly List<kwG> children;

		private bool focusable;

		private bool marked;

		private string label;

		private string name;

		/// <summary>
		/// Stack of per-type counters, with the innermost scope last. Push adds a new empty
		/// dictionary.
		/// </summary>
		private static readonly List<Dictionary<Type, int>> InstanceCountScopes;

		private bool disposed;

		/// <summary>
		/// One static timer for all elements, so only one delayed tooltip can be waiting at a time.
		/// </summary>
		private static readonly M2U ToolTipTimer;

		private string toolTip;

		private double toolTipDelay;

		private double toolTipDuration;

		public static srxh kYKK;

		/// <summary>
		/// The single element whose tooltip is current. It is static, so all elements share it.
		/// </summary>
		private static kwG toolTipOwner;

		private static DateTime lastToolTipTime;

		private static bool iYKZ;

		private WeakEvent uYKP;

		private WeakEvent dYKW;

		private WeakEvent<X7Z> EYKw;

		private WeakEvent KYKM;

		private WeakEvent GYKa;

		private WeakEvent cYKH;

		private WeakEvent XYKV;

		private WeakEvent<g5l> CYKD;

		private WeakEvent<g5l> oYKp;

		private WeakEvent<v7P> KYKv;

		private WeakEvent<C7v> wYKX;

		private WeakEvent<C7v> SYKB;

		private WeakEvent<C7v> qYKb;

		private WeakEvent<C7v> HYKN;

		private WeakEvent<C7v> qYK0;

		private WeakEvent<C7v> yYKC;

		private WeakEvent<C7v> pYK8;

		private WeakEvent VYKt;

		private WeakEvent<C7v> NYKz;

		private WeakEvent<C7v> FYfr;

		private WeakEvent<C7v> lYfj;

		private WeakEvent<C7v> QYf7;

		private WeakEvent<C7v> BYfG;

		private WeakEvent<C7v> lYfO;

		private bool gYf2;

		private WeakEvent iYfg;

		private WeakEvent<I7e> NYfq;

		private WeakEvent<I7e> LYfY;

		private WeakEvent<I7e> CYfn;

		private WeakEvent JYfc;

		private WeakEvent<I7e> HYfI;

		private WeakEvent<I7e> bYfE;

		private WeakEvent<I7e> CYfe;

		private WeakEvent<I7e> RYf1;

		protected tw5 uYfu;

		private uWV QYfl;

		private kwG KYfR;

		private wrnp cYfi;

		private wrnp RYf3;

		private prKz PYfF;

		private srxh EYfS;

		private bool lYf5;

		private WeakEvent CYfy;

		private WeakEvent yYfJ;

		private bool yYf4;

		private WeakEvent OYfd;

		private bool GYfk;

		private bool BYfA;

		private bool AYf6;

		private bool UYfs;

		private int rYfx;

		private bool pYf9;

		private double WYfm;

		private DrKi yYfU;

		private string nYfQ;

		private string uYfL;

		private string VYfh;

		private bool GYfo;

		private WeakEvent rYfK;

		private WeakEvent hYff;

		private frkx rYfT;

		private WeakEvent<y7K> tYfZ;

		private WeakEvent<y7K> xYfP;

		private WeakEvent<z7M> lYfW;

		private WeakEvent<y7K> JYfw;

		public static readonly Pair<string> AYfM;

		private bool FYfa;

		private WeakEvent<g5l> CYfH;

		/// <summary>
		/// Created per instance in the constructor.
		/// </summary>
		internal readonly ydF<object, object> dYfV;

		internal static kwG birl;
	}
}
