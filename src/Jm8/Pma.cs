/*
 * Models a named, sized view that can belong to an adaptive view set and inherit from a parent
 * view, linked by its BaseViewId to that parent's Id. Lookups of parent and children search the
 * view's own list, or else the parent set's AdaptiveViews. Descendant walks build on the child
 * lookup, which compares those links. Setting Size, directly or through Width or Height, raises
 * the size-changed event. The static constructor builds the shared auto and base views with fixed
 * ids.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using fwm;
using gmu;
using gzw;
using pxsC;
using rVz;
using Wgh;
using YgM;
using VxDz;

namespace Jm8 {

	[DebuggerDisplay("{ToString()}: {Id}")]
	public partial class Pma : gxsT {
		
		public static readonly Guid AutoId; 
		
		public static readonly Pma AutoView; 

		/// <summary>
		/// The base view: its id is BaseId, the id that a null view also maps to.
		/// </summary>
		public static readonly Pma gsXz; 
		
		/// <summary>
		/// Null means this view takes its view list from ParentAdaptiveViewSet instead.
		/// </summary>
		private List<Pma> ownViews; 
		public List<Pma> GetOwnViews()
		    => ownViews;

		public void SetOwnViews(List<Pma> a)
		    => ownViews = a;

		public bool Auto
		    => Id == AutoId;
		
		/// <summary>
		/// A non-null own list wins even when empty; only a null list falls back to the parent set,
		/// and with neither the sequence is empty.
		/// </summary>
		private IEnumerable<Pma> AdaptiveViews {
			get {
				if (GetOwnViews() != null) {
					foreach (var view in GetOwnViews())
						yield return view;
				} else if (ParentAdaptiveViewSet != null) {
					foreach (var view in ParentAdaptiveViewSet.AdaptiveViews)
						yield return view;
				}
			}
		}
		
		private Cmq parentAdaptiveViewSet; 
		public Cmq ParentAdaptiveViewSet {
			get => parentAdaptiveViewSet;
			set => parentAdaptiveViewSet = value;
		}
		
		/// <summary>
		/// A new view gets a fresh id and links to BaseId, so it starts as a child of the base
		/// view.
		/// </summary>
		public Pma(qzn a, Cmq b) : base(a) {
			txDm.oWct5B();
			sizeChanged = new qVm();
			Id = Guid.NewGuid();
			BaseViewId = BaseId;
			ParentAdaptiveViewSet = b;
		}
		/// <summary>
		/// This constructor leaves Id, BaseViewId and the parent set untouched here; only the event
		/// holder is created.
		/// </summary>
		public Pma(qzn a, Guid b) : base(a, b) {
			txDm.oWct5B();
			sizeChanged = new qVm();
		}
		private Guid id; 
		public Guid Id {
		    get => id;
		    set => id = value;
		}
		
		private readonly qVm sizeChanged; 
		public void AddSizeChanged(EventHandler a)
		    => sizeChanged.Add(a, true);
		
		public void RemoveSizeChanged(EventHandler a)
		    => sizeChanged.Remove(a);
		
		private UxuM size; 
		public UxuM Size {
			get {
				return size;
			}
			// Every assignment raises sizeChanged, even when the new size equals the old one.
			set {
				size = value;
				sizeChanged.Raise(this, EventArgs.Empty);
			}
		}
		public double Width {
			get {
				return Size.Width;
			}
			// The whole size is rebuilt with the height kept, so one event fires through the Size
			// setter, e.g. 800x600 with Width set to 1024 becomes 1024x600.
			set {
				Pma a = this;
				double width = value;
				UxuM size = Size;
				a.Size = new UxuM(width, size.Height);
			}
		}
		
		public string WidthText()
		    => FormatDimension(Size.Width);
		
		public string DisplayName()
		    => global::MelsaVan.StringExtensions.IfEmptyUse(Name, DefaultViewName);
		
		public double Height {
			get {
				return Size.Height;
			}
			set {
				Pma a = this;
				UxuM size = Size;
				a.Size = new UxuM(size.Width, value);
			}
		}
		public string HeightText()
		    => FormatDimension(Size.Height);

		private string name; 
		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}
		
		/// <summary>
		/// Default views use DisplayName, which falls back to DefaultViewName for an empty Name;
		/// unnamed other views give only the two dimensions; named ones put Name in front.
		/// </summary>
		public string Description() {
			if (Default)
				return DisplayName() + wxDc.FxDB.bJku(22062) + WidthText() + wxDc.FxDB.bJku(404138) + HeightText() + wxDc.FxDB.bJku(22070);
			if (global::MelsaVan.StringExtensions.IsEmpty(Name))
				return WidthText() + wxDc.FxDB.bJku(404138) + HeightText();
			return Name + wxDc.FxDB.bJku(22062) + WidthText() + wxDc.FxDB.bJku(404138) + HeightText() + wxDc.FxDB.bJku(22070);
		}
		
		private Guid baseViewId; 
		
		public static readonly Guid BaseId; 
		public Guid BaseViewId {
			get {
				return baseViewId;
			}
			set {
				baseViewId = value;
			}
		}
		
		public Pma GetParentView()
		    => WwO.Gw0.Find(AdaptiveViews, BaseViewId, false);
		
		public void SetParentView(Pma a)
		    => BaseViewId = WwO.Gw0.BinId(a);
		
		public void ClearParentView()
		    => BaseViewId = BaseId;
		
		/// <summary>
		/// Only the direct link counts, not links further up.
		/// </summary>
		public bool IsParentOf(Pma a)
		    => a.BaseViewId == Id;
		
		/// <summary>
		/// The direct link is checked first, then the search climbs through each resolved parent
		/// and stops at the first link that does not resolve.
		/// </summary>
		public bool DescendsFrom(Guid a) {
			if (BaseViewId == a)
			    return true;
			Pma parentView = GetParentView();
			if (parentView != null)
				return parentView.DescendsFrom(a);
			return false;
		}
		public IEnumerable<Pma> Children
		    => zgc.bTuF<Pma>(AdaptiveViews, new igb<Pma, bool>(IsParentOf));
		
		/// <summary>
		/// Walks level by level: all direct children, then all their children, and so on until a
		/// level is empty; for base to A to B it yields A, then B.
		/// </summary>
		public IEnumerable<Pma> GetDescendants() {
			IEnumerable<Pma> views = Children;
			while (zgc.PTqx<Pma>(views)) {
				foreach (var view in views)
					yield return view;
				views = ChildrenOf(views);
			}
		}

		private static IEnumerable<Pma> ChildrenOf(IEnumerable<Pma> a)
		    => zgc.ATqM<Pma, Pma>(a, view => view.Children, false);
		
		public void Apply(Aww preset) {
			Size = preset.Size;
			Name = preset.Name;
		}

		public override string TypeName {
			get {
				return wxDc.FxDB.bJku(299902);
			}
		}
		public static readonly string DefaultViewName; 
		public bool Default {
			get {
				return Id == BaseId;
			}
			set {
				Id = BaseId;
			}
		}
		/// <summary>
		/// The stale-link check runs only for views that belong to a set, before the base
		/// completion step.
		/// </summary>
		protected override void OnLoadComplete() {
			if (ParentAdaptiveViewSet != null)
				WsXR();
			base.OnLoadComplete();
		}
		/// <summary>
		/// A loaded base link to a view its set does not hold is cleared, so the view falls back
		/// to the base view.
		/// </summary>
		private void WsXR() {
			if (BaseViewId != BaseId && GetParentView() == null)
				ClearParentView();
		}
		/// <summary>
		/// The size part is left out when Vmsi reports the matching type name, and an empty view
		/// name leaves only the size part.
		/// </summary>
		public override string ToString() {
			if (Auto)
				return Name;
			string sizeText;
			if (Vmsi() != null && Vmsi().TypeName == wxDc.FxDB.bJku(2338)) {
				sizeText = "";
			} else {
				sizeText = wxDc.FxDB.bJku(53636) + WidthText() + wxDc.FxDB.bJku(404138) + HeightText() + wxDc.FxDB.bJku(22070);
			}
			string viewName = Default ? DisplayName() : Name;
			if (!global::MelsaVan.StringExtensions.IsNotEmpty(viewName))
				return sizeText;
			return viewName + wxDc.FxDB.bJku(3272) + sizeText;
		}
		
		public static readonly string ZeroSizeText; 
		public static string ComparisonLabel(LogicalComparison a) {
			if (a == LogicalComparison.GreaterThanEqualTo)
				return hVv.VV2.DT1g(wxDc.FxDB.bJku(404320));
			return hVv.VV2.DT1g(wxDc.FxDB.bJku(404298));
		}
		/// <summary>
		/// Exactly zero shows ZeroSizeText; other values use invariant formatting, so 1024.5 prints
		/// as 1024.5 in any locale.
		/// </summary>
		public static string FormatDimension(double a) {
			if (a == 0.0)
				return ZeroSizeText;
			return a.ToString(CultureInfo.InvariantCulture);
		}
		
		/// <summary>
		/// The argument must be a Pma; ordering is by width, then height, then name, so 800x600
		/// sorts after 800x480.
		/// </summary>
		public override int CompareTo(object a) {
			Pma other = (Pma)a;
			if (Width != other.Width)
				return Width.CompareTo(other.Width);
			if (Height != other.Height)
				return Height.CompareTo(other.Height);
			return string.Compare(Name, other.Name, StringComparison.CurrentCulture);
		}
		
		/// <summary>
		/// Both views need a parent set, because the final check reads the Id of each one's set.
		/// </summary>
		public bool IsSameAs(Pma a) {
			if (CompareTo(a) != 0)
				return false;
			if (BaseViewId != a.BaseViewId)
				return false;
			if (Name != a.Name)
				return false;
			if (Id != a.Id)
				return false;
			return ParentAdaptiveViewSet.Id == a.ParentAdaptiveViewSet.Id;
		}

		/// <summary>
		/// AutoId is assigned before the auto view is built, and BaseId before the base view is
		/// built; each view's Id is then overwritten with its fixed id.
		/// </summary>
		static Pma() {
			txDm.oWct5B();
			AutoId = new Guid(wxDc.FxDB.bJku(404342));
			Pma autoView = new Pma(null, null);
			autoView.Id = AutoId;
			autoView.Name = hVv.VV2.DT1g(wxDc.FxDB.bJku(53962));
			AutoView = autoView;
			BaseId = new Guid(wxDc.FxDB.bJku(404418));
			DefaultViewName = hVv.VV2.DT1g(wxDc.FxDB.bJku(400062));
			Pma baseView = new Pma(null, null);
			baseView.Id = BaseId;
			baseView.Name = DefaultViewName;
			gsXz = baseView;
			ZeroSizeText = hVv.VV2.DT1g(wxDc.FxDB.bJku(404494));
		}
	}
}
