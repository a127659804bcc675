/*
 * Implements the shared behaviour of a document object: weakly held events for changes,
 * invalidation, rotation and connector points, a set of connector points stored in unit
 * coordinates, and a batching mode for property changes. GI6Y either queues changed property names
 * while a batch opened by zI6B is active, or applies them through ApplyPropertyChanges and JLC6.
 * nLC5 is where a change fans out: a contained object forwards it to the object from iLRZ(), while
 * any other raises the changed event and then an invalidation. RaiseInvalidated either raises that
 * invalidation or accumulates it while XI2o is set. Connector points live in 0..1 coordinates of
 * SizingRect and are turned into positions through HI6n.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using eAZd;
using SIDp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using cOam;
using mIKp;
using TycJ;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using eVaz;
using gAg0;
using C18p;
using lIy9;
using YVS5;
using VIph;
using iygO;
using dLvA;
using dAPE = global::Quaratia.Geometry.Vector2D;
using wORE;
using UO8i;
using cyrE;
using Quaratia.DocumentModel.Objects;
using V15o;
using COnD;
using eI6b;
using pIyO;
using SVST;
using oABs;
using uyvx;
using NA5v;
using pA5n = global::Geometry.Rect;
using zVPW;
using LVaf;
using Size2D = global::Geometry.Size2D;
using YAA2;
using BIpd;
using KABK;
using rVaK;

namespace eI6b
{
	[DebuggerDisplay("{ToString()}")]
	public abstract partial class FI6j : RORG, yIpt, eIpm, NAAJ
	{
		public virtual bool SnapToThis
		{
			get
			{
				return true;
			}
		}

		public virtual bool CanAlwaysEdit
		{
			get
			{
				return false;
			}
		}

		public virtual MovementFreedom SizingFreedoms
		{
			get
			{
				return MovementFreedom.All;
			}
		}

		/// <summary>
		/// Raised through NI6i after each connector point edit in this class. The handler list is
		/// created on first subscription, so removing a handler before any add does nothing.
		/// </summary>
		public event EventHandler RI2r
		{
			add
			{
				if (this.connectorPointsChangedHandlers == null)
				{
					this.connectorPointsChangedHandlers = new SimpleWeakEvent();
				}
				this.connectorPointsChangedHandlers.Add(value, true);
			}
			remove
			{
				SimpleWeakEvent handlers = this.connectorPointsChangedHandlers;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		public void NI6i(EventArgs e)
		{
			SimpleWeakEvent handlers = this.connectorPointsChangedHandlers;
			if (handlers != null)
			{
				handlers.Raise(this, e);
			}
		}

		/// <summary>
		/// Raised by JLC6, and only when a change set contains PName.ROTATION.
		/// </summary>
		public event EventHandler yI2c
		{
			add
			{
				if (this.rotationChangedHandlers == null)
				{
					this.rotationChangedHandlers = new SimpleWeakEvent();
				}
				this.rotationChangedHandlers.Add(value, true);
			}
			remove
			{
				SimpleWeakEvent handlers = this.rotationChangedHandlers;
				if (handlers == null)
				{
					return;
				}
				handlers.Remove(value);
			}
		}

		/// <summary>
		/// Opens a batch of property changes and returns the IDisposable that ends it. A contained
		/// object opens the batch on the object from iLRZ() instead, so changes collect there. If a
		/// batch is already open here, null is returned, so only the outermost caller holds a
		/// disposer (a using block over null is allowed). Opening also starts a batch on each
		/// inline link and keeps those disposables in batch.linkTrappers.
		/// </summary>
		internal IDisposable zI6B()
		{
			ajm batch = new ajm();
			batch.hwk = this;
			if (this.IsContained)
			{
				return this.iLRZ().zI6B();
			}
			if (this.pendingChangedProperties != null)
			{
				return null;
			}
			// While this set is non-null, GI6Y records names here instead of
			// notifying.
			this.pendingChangedProperties = new PVPe<Quaratia.Constants.PName>();
			// GI6Y sets this to true when a name is recorded during this batch.
			this.hasPendingChanges = false;
			batch.linkTrappers = mVap.lVD1<IDisposable>(mVap.DVkI<IDisposable>(mVap.Select<InlineLink, IDisposable>(this.InlineLinks, link => link.zI6B())));
			return new dVSP(new dVau(batch.hwl), null);
		}

		/// <summary>
		/// While a batch is open, the names are queued and the notify argument is dropped.
		/// Otherwise they are applied at once.
		/// </summary>
		private void GI6Y(QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName> changedProperties, bool notify = true)
		{
			if (this.pendingChangedProperties != null)
			{
				this.hasPendingChanges = true;
				this.pendingChangedProperties.Add(changedProperties.Tooltip);
				return;
			}
			this.ApplyPropertyChanges(changedProperties, notify);
		}

		/// <summary>
		/// A change to IX_STYLES refreshes iIpT first. rIPI is told whether BASE_STYLE changed, and
		/// the notifications in JLC6 run last.
		/// </summary>
		private void ApplyPropertyChanges(QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName> changedProperties, bool notify = true)
		{
			if (changedProperties.Contains(Quaratia.Constants.PName.IX_STYLES))
			{
				this.iIpT.nyrQ(true);
			}
			this.rIPI(changedProperties.Contains(Quaratia.Constants.PName.BASE_STYLE), true);
			this.JLC6(changedProperties, notify);
		}

		/// <summary>
		/// Overridable step that publishes an applied change set. With notify false, only the
		/// rotation event and the HLlh call for PLACED can still run. An empty set is passed on as
		/// a null change rather than an empty wrapper.
		/// </summary>
		protected virtual void JLC6(QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName> changedProperties, bool notify = true)
		{
			if (notify)
			{
				this.lI6G(false, changedProperties.IsEmpty() ? null : new N15m<object>(changedProperties.Tooltip));
			}
			if (changedProperties.Contains(Quaratia.Constants.PName.ROTATION))
			{
				SimpleWeakEvent handlers = this.rotationChangedHandlers;
				if (handlers != null)
				{
					handlers.Raise(this, EventArgs.Empty);
				}
			}
			if (changedProperties.Contains(Quaratia.Constants.PName.PLACED))
			{
				this.HLlh();
			}
		}

		/// <summary>
		/// Raised from nLC5 by a non-contained object and carries the change given to lI6G or nLC5,
		/// which may be null.
		/// </summary>
		public event EventHandler<N15m<object>> MI2y
		{
			add
			{
				if (this.changedHandlers == null)
				{
					this.changedHandlers = new WeakEvent<N15m<object>>();
				}
				this.changedHandlers.Add(value, true);
			}
			remove
			{
				WeakEvent<N15m<object>> qiyf = this.changedHandlers;
				if (qiyf == null)
				{
					return;
				}
				qiyf.Remove(value);
			}
		}

		public virtual void aLCP()
		{
		}

		/// <summary>
		/// Shorter form of nLC5 with both arguments optional. Its parameter order is the reverse of
		/// nLC5.
		/// </summary>
		public void lI6G(bool styleChanged = false, N15m<object> change = null)
		{
			this.nLC5(change, styleChanged);
		}

		/// <summary>
		/// A contained object forwards to its container and drops styleChanged, so style handling
		/// happens only at the outer object. Otherwise rIPI runs before the changed event. An
		/// invalidation follows only when OI4z() returns an object whose rIRj() is false.
		/// </summary>
		public virtual void nLC5(N15m<object> change, bool styleChanged = false)
		{
			if (this.IsContained)
			{
				this.iLRZ().nLC5(change, false);
				return;
			}
			this.rIPI(styleChanged, true);
			WeakEvent<N15m<object>> qiyf = this.changedHandlers;
			if (qiyf != null)
			{
				qiyf.Raise(this, change);
			}
			xID2 xid = this.OI4z();
			if (xid != null && !xid.rIRj())
			{
				// Rects travel inside the change only when its Value is a List<pA5n>. Any other
				// value, or a null change, yields an empty list rather than null.
				List<pA5n> list = (change != null) ? (change.Value as List<pA5n>) : null;
				if (list == null)
				{
					list = new List<pA5n>();
				}
				this.RaiseInvalidated(new QuaratiaRP.Shapes.TooltipEventArgs<pA5n>((IEnumerable<pA5n>)list));
			}
		}

		/// <summary>
		/// Raises an invalidation for the given rects directly, without a changed event. It is
		/// still held back while XI2o is set.
		/// </summary>
		public void qI6E(params pA5n[] rects)
		{
			this.RaiseInvalidated(new QuaratiaRP.Shapes.TooltipEventArgs<pA5n>((IEnumerable<pA5n>)rects));
		}

		public event EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<pA5n>> vI2O
		{
			add
			{
				if (this.invalidatedHandlers == null)
				{
					this.invalidatedHandlers = new WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<pA5n>>();
				}
				this.invalidatedHandlers.Add(value, true);
			}
			remove
			{
				WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<pA5n>> qiyf = this.invalidatedHandlers;
				if (qiyf == null)
				{
					return;
				}
				qiyf.Remove(value);
			}
		}

		/// <summary>
		/// While XI2o is true nothing is raised: the rects are folded through PAZt into
		/// pendingInvalidRect and the call returns.
		/// </summary>
		private void RaiseInvalidated(QuaratiaRP.Shapes.TooltipEventArgs<pA5n> rects)
		{
			if (this.XI2o)
			{
				this.pendingInvalidRect = PAZt.zAZk(this.pendingInvalidRect, PAZt.BAZD(rects.Tooltip, true), true);
				return;
			}
			WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<pA5n>> qiyf = this.invalidatedHandlers;
			if (qiyf == null)
			{
				return;
			}
			qiyf.Raise(this, rects);
		}

		/// <summary>
		/// Calls iL6F only when wI8j() returns an object, and refreshes iIpT unless DORa() is true.
		/// </summary>
		protected virtual void fLC4()
		{
			if (this.wI8j() != null)
			{
				this.iL6F();
			}
			if (!this.DORa())
			{
				this.iIpT.nyrQ(true);
			}
		}

		/// <summary>
		/// This version has no links and returns a new empty list on each read, so changes to the
		/// result are lost. zI6B and LinksVisible enumerate this.
		/// </summary>
		public virtual IEnumerable<InlineLink> InlineLinks
		{
			get
			{
				return new List<InlineLink>();
			}
		}

		/// <summary>
		/// Set-only. A contained object passes the value to its container, so this setter never
		/// touches the contained object's own links.
		/// </summary>
		public virtual bool LinksVisible
		{
			set
			{
				if (this.IsContained)
				{
					this.iLRZ().LinksVisible = value;
					return;
				}
				foreach (InlineLink link in this.InlineLinks)
				{
					link.Visible = value;
				}
			}
		}

		/// <summary>
		/// Constructor for a new object. IsContained is assigned before SetNewStyle and cL6O run,
		/// and the tool tip and style group start as empty strings.
		/// </summary>
		protected FI6j(GOad document, string label = null, bool isContained = false) : base(document)
		{
			DLvO.MTTr();
			this.iIpT = new LyrG(this);
			this.IsContained = isContained;
			this.SetNewStyle(label);
			this.cL6O();
			this.SelectedStyleGroup = "";
			this.ToolTip = "";
			this.stateFlag5.Value = true;
		}

		/// <summary>
		/// Constructor taking an existing id. It only sets up iIpT and stateFlag5, so ToolTip and
		/// SelectedStyleGroup stay null and no style is applied here.
		/// </summary>
		protected FI6j(GOad document, Guid id) : base(document, id)
		{
			DLvO.MTTr();
			this.iIpT = new LyrG(this);
			this.stateFlag5.Value = true;
		}

		public override void Dispose()
		{
			if (this.QL6A() != null)
			{
				this.QL6A().Dispose();
				this.jIpE = null;
			}
			base.Dispose();
		}

		public string ToolTip
		{
			get
			{
				return this.toolTip;
			}
			set
			{
				this.toolTip = value;
			}
		}

		public string SelectedStyleGroup
		{
			get
			{
				return this.selectedStyleGroup;
			}
			set
			{
				this.selectedStyleGroup = value;
			}
		}

		public AygU SubmitButton
		{
			get
			{
				return this.submitButton;
			}
			set
			{
				this.submitButton = value;
			}
		}

		public BoxModel BoxModel
		{
			get
			{
				return this.rFrX().BoxModel;
			}
		}

		/// <summary>
		/// Null when ILC2() is false, which is the default here. Otherwise the four default points
		/// are created on first read and the same dictionary is returned after that, so callers
		/// edit the live set.
		/// </summary>
		public Dictionary<Guid, ConnectorPoint> ConnectorPoints
		{
			get
			{
				if (!this.ILC2())
				{
					return null;
				}
				if (this.connectorPoints == null)
				{
					this.connectorPoints = this.CreateDefaultConnectorPoints();
				}
				return this.connectorPoints;
			}
		}

		/// <summary>
		/// Copies each point into a new ConnectorPoint with the same unit location, so the copy can
		/// change without touching this object. It needs ILC2() to be true, because ConnectorPoints
		/// is null otherwise.
		/// </summary>
		public Dictionary<Guid, ConnectorPoint> WI6t()
		{
			Dictionary<Guid, ConnectorPoint> copy = new Dictionary<Guid, ConnectorPoint>();
			foreach (Guid id in this.ConnectorPoints.Keys)
			{
				copy.Add(id, new ConnectorPoint(this.QI6d(id).UnitRelativeLocation));
			}
			return copy;
		}

		/// <summary>
		/// Returns null for an unknown id instead of throwing. Like the other point methods, it
		/// needs ConnectorPoints to be non-null.
		/// </summary>
		public ConnectorPoint QI6d(Guid id)
		{
			Dictionary<Guid, ConnectorPoint> points = this.ConnectorPoints;
			if (points.ContainsKey(id))
			{
				return points[id];
			}
			return null;
		}

		/// <summary>
		/// Replaces the whole set with the result of mVap.AVRP over points and raises RI2r once.
		/// </summary>
		public void CI6m(IEnumerable<KeyValuePair<Guid, ConnectorPoint>> points)
		{
			this.connectorPoints = mVap.AVRP<Guid, ConnectorPoint>(points, false);
			this.NI6i(EventArgs.Empty);
		}

		public virtual bool ILC2()
		{
			return false;
		}

		/// <summary>
		/// North (0.5, 0.0) and South (0.5, 1.0) are midpoints of opposite edges in unit space, as
		/// are West (0.0, 0.5) and East (1.0, 0.5).
		/// </summary>
		private Dictionary<Guid, ConnectorPoint> CreateDefaultConnectorPoints()
		{
			Dictionary<Guid, ConnectorPoint> points = new Dictionary<Guid, ConnectorPoint>();
			points.Add(ConnectorPoint.North, new ConnectorPoint(new dAPE(0.5, 0.0)));
			points.Add(ConnectorPoint.West, new ConnectorPoint(new dAPE(0.0, 0.5)));
			points.Add(ConnectorPoint.East, new ConnectorPoint(new dAPE(1.0, 0.5)));
			points.Add(ConnectorPoint.South, new ConnectorPoint(new dAPE(0.5, 1.0)));
			return points;
		}

		/// <summary>
		/// Moves the listed ids by the shift that would put the anchor at location. For example, an
		/// anchor at (10, 20) and a location of (15, 20) give an offset of (5, 0) for every id. The
		/// anchor itself moves only if it is listed. lI6G then raises a change with no rects.
		/// </summary>
		public void LI6o(IEnumerable<Guid> ids, dAPE location, Guid anchorId)
		{
			ConnectorPoint anchor = this.ConnectorPoints[anchorId];
			dAPE offset = location - this.HI6n(anchor.UnitRelativeLocation);
			this.jI6Q(ids, offset);
			this.lI6G(false, null);
		}

		/// <summary>
		/// The offset is converted once into unit space by SizingRect.tFc1, and each moved point is
		/// clamped. A unit point at (0.5, 0.5) shifted by (0.7, 0) ends at x 1.0, or at 0.99 on a
		/// 100-wide rect under the box-model bound. An unknown id throws from the dictionary
		/// indexer. RI2r is raised once, after the loop.
		/// </summary>
		public void jI6Q(IEnumerable<Guid> ids, dAPE offset)
		{
			GA5f sizingRect = this.SizingRect;
			dAPE unitOffset = sizingRect.tFc1(offset);
			foreach (Guid id in ids)
			{
				ConnectorPoint point = this.ConnectorPoints[id];
				// When the box-model check holds, the maximum is one pixel short of 1. For a
				// 100-wide rect that is 1 - 1/100 = 0.99, which keeps the point inside the last
				// pixel column. Otherwise the pA5n.Unit bounds are used.
				pA5n bounds = l1RN.y1RF(this.BoxModel)
					? new pA5n(0.0, 0.0, 1.0 - 1.0 / sizingRect.Width, 1.0 - 1.0 / sizingRect.Height)
					: pA5n.Unit;
				dAPE moved = point.UnitRelativeLocation + unitOffset;
				// Writes the field directly; the ConnectorPoints read above has already created
				// it.
				this.connectorPoints[id] = new ConnectorPoint(moved.Clamp(bounds));
			}
			this.NI6i(EventArgs.Empty);
		}

		/// <summary>
		/// Ids that are absent are skipped, yet RI2r is raised even when nothing was removed.
		/// </summary>
		public void oI6f(IEnumerable<Guid> ids)
		{
			foreach (Guid id in ids)
			{
				if (this.ConnectorPoints.ContainsKey(id))
				{
					this.connectorPoints.Remove(id);
				}
			}
			this.NI6i(EventArgs.Empty);
		}

		/// <summary>
		/// Adds a point under a fresh Guid returned through id. The location is taken relative to
		/// SizingRect.rFN8() and converted by tFc1, without the clamping that jI6Q applies.
		/// </summary>
		public void BI6v(dAPE location, out Guid id)
		{
			id = Guid.NewGuid();
			GA5f sizingRect = this.SizingRect;
			dAPE unitLocation = sizingRect.tFc1(location - sizingRect.rFN8());
			this.ConnectorPoints.Add(id, new ConnectorPoint(unitLocation));
			this.NI6i(EventArgs.Empty);
		}

		/// <summary>
		/// Turns a unit location into a position on SizingRect through PAZt.HAZ8. xI60 and iI6W
		/// both go through this.
		/// </summary>
		public dAPE HI6n(dAPE unitLocation)
		{
			return FI6j.bI6e(unitLocation, this.SizingRect);
		}

		protected static dAPE bI6e(dAPE unitLocation, object rect)
		{
			return PAZt.HAZ8(rect, unitLocation);
		}

		public dAPE xI60(Guid id)
		{
			return this.iI6W(this.ConnectorPoints[id]);
		}

		public dAPE iI6W(ConnectorPoint point)
		{
			return this.HI6n(point.UnitRelativeLocation);
		}

		/// <summary>
		/// When true, RaiseInvalidated accumulates into pendingInvalidRect instead of raising vI2O.
		/// </summary>
		public bool XI2o;

		public bool NIpq;

		public readonly LyrG iIpT;

		protected bool BIpj;

		public bool TIpb;

		private QIK2 helper;

		/// <summary>
		/// Created lazily by ConnectorPoints, and replaced as a whole by CI6m.
		/// </summary>
		private Dictionary<Guid, ConnectorPoint> connectorPoints;

		internal Kyfz QIpB;

		private Layer cIpg;

		private IDiagramObjectContainer SIpN;

		private SimpleWeakEvent eventHandlers5;

		private string tIpV;

		private bool QIpL;

		private bool forceVisible;

		private readonly kVS9<QAge> eIp1 = new kVS9<QAge>(null, true);

		private zO8b AIpU;

		private eOn7 fIpO;

		internal readonly Dictionary<Guid, zO8b> xIpA = new Dictionary<Guid, zO8b>();

		private Guid QIpM = eOn7.bOeu;

		private bool flagValue5;

		private bool flagValue6;

		protected readonly kVS9<IxStyleState> oIps = new kVS9<IxStyleState>(IxStyleState.Normal, false);

		private zO8b entryB;

		private zO8b entryC;

		protected static readonly Quaratia.Constants.IxEventType[] kIpY;

		protected static readonly Quaratia.Constants.IxEventType[] PIp3;

		private readonly PVPe<Quaratia.Constants.IxEventType> tIpG = new PVPe<Quaratia.Constants.IxEventType>();

		private bool EIpy;

		private TycJ.pyc8 jIpE;

		private SimpleWeakEvent eventHandlers6;

		private string toolTip;

		private string selectedStyleGroup;

		private AygU submitButton;

		private SimpleWeakEvent xIpc;

		private readonly Dictionary<Guid, pA5n> gI26 = new Dictionary<Guid, pA5n>();

		/// <summary>
		/// Holds the invalidation area gathered while XI2o is true.
		/// </summary>
		private pA5n pendingInvalidRect;

		private readonly Dictionary<FI6j.X1nk, pA5n> xI25 = new Dictionary<FI6j.X1nk, pA5n>();

		private readonly Dictionary<FI6j.X1nk, List<NA5v.GA5f>> VI24 = new Dictionary<FI6j.X1nk, List<NA5v.GA5f>>();

		public static readonly fABu EI2J;

		public static readonly Size2D TI28;

		public static readonly ColorBrush sI22;

		public static readonly ColorBrush yI2p;

		public static readonly ColorBrush LI2z;

		public static readonly ColorBrush QIpx;

		private readonly kVS9<bool> disabledFlag = new kVS9<bool>(false, false);

		private readonly kVS9<bool> selectedFlag = new kVS9<bool>(false, false);

		private readonly kVS9<bool> errorFlag = new kVS9<bool>(false, false);

		private readonly kVS9<bool> stateFlag4 = new kVS9<bool>(true, true);

		protected bool? pI2S;

		private bool oIpI;

		private readonly kVS9<bool> stateFlag5 = new kVS9<bool>(true, true);

		private readonly kVS9<dAPE> observablePoint = new kVS9<dAPE>(dAPE.Zero, true);

		private SimpleWeakEvent EIpw;

		private SimpleWeakEvent connectorPointsChangedHandlers;

		/// <summary>
		/// Evaluated once when the type is initialized. It is false when ANAu.RpwC returns true for
		/// the "AnnotationMode" entry.
		/// </summary>
		protected static bool SIpr = !ANAu.RpwC<string>(ANAu.d7lT(), "AnnotationMode");

		private SimpleWeakEvent resizedHandlers;

		private SimpleWeakEvent rotationChangedHandlers;

		/// <summary>
		/// Set by zI6B. While it is non-null, any further zI6B call on this object returns null.
		/// </summary>
		private PVPe<Quaratia.Constants.PName> pendingChangedProperties;

		/// <summary>
		/// Set to true by GI6Y when a name is queued, and reset to false by zI6B.
		/// </summary>
		private bool hasPendingChanges;

		private WeakEvent<N15m<object>> changedHandlers;

		private WeakEvent<QuaratiaRP.Shapes.TooltipEventArgs<pA5n>> invalidatedHandlers;

		private SimpleWeakEvent eventHandlers4;

		private readonly kVS9<Size2D> observableMeasure = new kVS9<Size2D>(Size2D.Zero, true);

		protected double sI2R = -3.702276E+07;

		internal static FI6j Ds7o;
	}
}
