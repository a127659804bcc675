/*
 * Part of the sR1 class: reads the object's interaction events through OFi7() to tell whether any
 * click, key or focus handler exists, whether OnLoad has content, and whether OnClick reduces to
 * exactly one unconditional link action. It also finds annotations in the containing design whose
 * OwnerId matches vngU(), and creates new ones registered with that design. The nested types are
 * helpers. akb holds a singleton, lazily cached static delegate fields and small adapter methods,
 * aka runs a cleanup step over this object and a list of disposables, and O1W scopes a temporary
 * Ygqg value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using FHt;
using XRB = AnnotationModel.Annotation;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Gryj;
using MryA;
using Nrec;
using arNh;
using dln;
using dryh;
using gR7;
using irxv;
using jrVc;
using kHp;
using MathUtilities;
using qreK;
using s9X;
using sHu;
using u7n;
using uRC;
using vrr2;
using XrKJ;
using y90;
using zrxP;

namespace FRF
{
	public abstract partial class sR1 : pryg, TR5, iRO, ereL
	{
		/// <summary>
		/// Tests OnClick, OnKeyDown, OnKeyUp, OnFocus and OnLostFocus in that order and returns
		/// true at the first one for which jHD.F2en is true. When OFi7() returns null the result is
		/// false.
		/// </summary>
		public bool Og7v()
		{
			if (OFi7() != null)
			{
				if (jHD.F2en(OFi7().Ngem(IxEventType.OnClick)))
				{
					return true;
				}
				if (jHD.F2en(OFi7().Ngem(IxEventType.OnKeyDown)))
				{
					return true;
				}
				if (jHD.F2en(OFi7().Ngem(IxEventType.OnKeyUp)))
				{
					return true;
				}
				if (jHD.F2en(OFi7().Ngem(IxEventType.OnFocus)))
				{
					return true;
				}
				return jHD.F2en(OFi7().Ngem(IxEventType.OnLostFocus));
			}
			return false;
		}

		public virtual bool NaturalFocus => false;

		/// <summary>
		/// True only when an events object exists and its OnLoad entry is not empty according to
		/// jHD.IsEmpty.
		/// </summary>
		public bool eg7B()
		{
			if (OFi7() != null && !jHD.IsEmpty(OFi7().Ngem(IxEventType.OnLoad)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns an action only when OnClick has exactly one case, that case has no Condition,
		/// and the case yields exactly one action. For example, two OnClick cases, or one case with
		/// two actions, give null. A missing events object also gives null.
		/// </summary>
		public IxLinkAction LggI()
		{
			h9Q events = OFi7();
			List<IxCase> list = ((events != null) ? jHD.c2ed<IxCase>(events.Ngem(IxEventType.OnClick)) : null);
			if (list == null || jHD.Count<IxCase>(list) != 1)
			{
				return null;
			}
			IxCase ixCase = jHD.First<IxCase>(list);
			if (ixCase.Condition != null)
			{
				return null;
			}
			IEnumerable<IxAction> enumerable = OFi7().TgeK(ixCase);
			if (jHD.Count(enumerable) != 1)
			{
				return null;
			}
			IxAction ixAction = jHD.First<IxAction>(enumerable);
			IxLinkWindowAction ixLinkWindowAction = ixAction as IxLinkWindowAction;
			IxLinkFrameAction ixLinkFrameAction = ixAction as IxLinkFrameAction;
			// A frame link qualifies only when it does not target a child frame. A window link
			// qualifies only when hasSingleBasicLinkInOnClick is set, and any other action type
			// falls through to null.
			if (ixLinkFrameAction != null && !ixLinkFrameAction.IsChildFrame)
			{
				return (IxLinkAction)ixAction;
			}
			if (ixLinkWindowAction != null && ixLinkWindowAction.hasSingleBasicLinkInOnClick)
			{
				return (IxLinkAction)ixAction;
			}
			return null;
		}

		public virtual bool HandlesOwnHtmlLink()
		{
			return false;
		}

		/// <summary>
		/// Filters the design's annotations with WgGG, so only those owned by this object remain.
		/// Without a containing design it returns an empty array, never null.
		/// </summary>
		public IEnumerable<XRB> Ngge()
		{
			mRL.NRt diagram = GetContainingDesign();
			IEnumerable<XRB> notes = ((diagram != null) ? jHD.G2Em<XRB>(diagram.OFbe(), WgGG) : null);
			return notes ?? new XRB[0];
		}

		/// <summary>
		/// Returns false unless a containing design and its BaseDiagram both exist. Otherwise it
		/// returns jHD.b2eI over the design's annotations with the LgGO owner predicate.
		/// </summary>
		public bool TFiH()
		{
			if (GetContainingDesign() != null)
			{
				mRL.NRt baseDiagram = GetContainingDesign().BaseDiagram;
				if (baseDiagram != null)
				{
					return jHD.b2eI<XRB>(GetContainingDesign().OFbe(), LgGO);
				}
			}
			return false;
		}

		public List<XRB> Uggu()
		{
			// Returns a new empty list when there is no containing design.
			return GetContainingDesign()?.v2zJ(this) ?? new List<XRB>();
		}

		public bool XFiX()
		{
			return TFiH();
		}

		/// <summary>
		/// Requires a containing design: GetContainingDesign() is dereferenced without a null
		/// check. The annotation gets this object's owner id and a kind before it is added to the
		/// design through B2zR.
		/// </summary>
		public XRB kFiy()
		{
			XRB xRB = new XRB(TngZ());
			xRB.OwnerId = vngU();
			xRB.SetKind(fraD.xraI.qESJ(52584));
			GetContainingDesign().B2zR(xRB);
			return xRB;
		}

		private Erx4 Kg7b(Erx4 a)
		{
			return a.Translate(OffsetToEditorDiagram());
		}

		private KeyValuePair<Guid, Err8.rrra> Ag7N(ulx a)
		{
			return new KeyValuePair<Guid, Err8.rrra>(a.Id, AdaptiveStyle(a.Id));
		}

		/// <summary>
		/// When a.info.aYBc is set and egq9 is false, it passes an empty R7b to vgra and raises
		/// OnResized. Otherwise it applies a.overridden through Pgjs as an interaction.
		/// </summary>
		private void ng70(ref akm a)
		{
			if (a.info.aYBc && !egq9)
			{
				vgra(new R7b<PName>());
				OnResized(EventArgs.Empty);
			}
			else
			{
				Pgjs(a.overridden, isInteraction: true);
			}
		}

		private void Qg7C(bool a)
		{
			SettingStateStyle = a;
		}

		private void Lg78()
		{
			mgqK = false;
		}

		/// <summary>
		/// Builds an rrra for this object carrying its Capabilities and lets sryw.cnYY combine it
		/// with the given style.
		/// </summary>
		private Quaratia.Model.Style.ObjectStyle vg7t(Quaratia.Model.Style.ObjectStyle a)
		{
			Quaratia.Model.Style.ObjectStyle result = a;
			Err8.rrra rrra = new Err8.rrra(TngZ(), fraD.xraI.qESJ(294454));
			rrra.Capabilities = Capabilities;
			return sryw.cnYY(result, rrra);
		}

		private void Cg7z(Quaratia.Model.Style.ObjectStyle a)
		{
			a.Head.Onnu(gg2R().Inl6(Err8.rrra.VneV), actual: true, fromOverride: true);
		}

		private void CgGr(bool a)
		{
			Jgqm = a;
		}

		private bool DgG7(g9f a)
		{
			return !OFi7().mgep(a);
		}

		/// <summary>
		/// WgGG and LgGO apply the same test, matching an annotation's OwnerId to vngU().
		/// </summary>
		private bool WgGG(XRB a)
		{
			return a.OwnerId == vngU();
		}

		private bool LgGO(XRB a)
		{
			return a.OwnerId == vngU();
		}

		/// <summary>
		/// Both explicit FFb8 implementations, for TR5 and iRO, return the same TngZ() value.
		/// </summary>
		SzW.rz2 TR5.FFb8()
		{
			return TngZ();
		}

		SzW.rz2 iRO.FFb8()
		{
			return TngZ();
		}

		Guid ereL.UniqueIdentifier => vngU();

		/// <summary>
		/// Sets target.Ygqg on construction and writes -3.702276e+07 back on Dispose. The default
		/// argument equals that value, so constructing it without one leaves Ygqg at the same value
		/// Dispose writes.
		/// </summary>
		public class O1W : IDisposable
		{
			private readonly sR1 target;

			public O1W(sR1 target, double value = -3.702276e+07)
			{
				this.target = target;
				this.target.Ygqg = value;
			}

			public void Dispose()
			{
				target.Ygqg = -3.702276e+07;
			}
		}

		/// <summary>
		/// Immutable flag set plus a replacement property name and an id. The debugger display
		/// shows only the five flags.
		/// </summary>
		[DebuggerDisplay("Shadow:{_Shadow.ToLetter()}, Border:{_Border.ToLetter()}, Footnote:{_Footnote.ToLetter()}, Hidden:{_Hidden.ToLetter()}, Fixed:{_Fixed.ToLetter()}")]
		private struct p1w
		{
			private readonly bool _Shadow;

			private readonly bool _Border;

			private readonly bool _Hidden;

			private readonly bool _Fixed;

			private readonly bool _Footnote;

			private string _ReplacementProperty;

			private Guid _Id;

			public p1w(bool thisShadow, bool thisBorder, bool thisHidden, bool thisFixed, bool thisFootnote, string replacementProperty, Guid id)
			{
				_Shadow = thisShadow;
				_Border = thisBorder;
				_Hidden = thisHidden;
				_Fixed = thisFixed;
				_Footnote = thisFootnote;
				_ReplacementProperty = replacementProperty;
				_Id = id;
			}
		}

		private sealed class aka
		{
			public sR1 idc;

			public List<IDisposable> linkTrappers;

			/// <summary>
			/// zgrH runs first, while qggw still holds its names for the R7b copy. Then every
			/// trapper is disposed, and qggw is cleared last.
			/// </summary>
			internal void idd()
			{
				if (idc.lggM || jHD.F2en<PName>(idc.qggw))
				{
					idc.zgrH(new R7b<PName>((IEnumerable<PName>)idc.qggw), true);
				}
				foreach (IDisposable linkTrapper in linkTrappers)
				{
					linkTrapper.Dispose();
				}
				idc.qggw = null;
			}
		}

		/// <summary>
		/// ide is the single shared instance. The static fields cache delegates to its methods and
		/// are filled lazily, as ifj does with ieh.
		/// </summary>
		[Serializable]
		private sealed class akb
		{
			public static readonly akb ide = new akb();

			public static VHP<InlineLink, IDisposable> idf;

			public static VHP<Layer, bool> idg;

			public static VHP<DynamicPanel, bool> idh;

			public static VHP<Layer, bool> idi;

			public static VHP<DynamicPanel, bool> idj;

			public static VHP<Layer, bool> idk;

			public static VHP<DynamicPanel, bool> idl;

			public static VHP<Err8.rrra, bool> idm;

			public static VHP<Err8.rrra, bool> idn;

			public static VHP<KeyValuePair<Guid, Err8.rrra>, bool> ido;

			public static JHH<bool> idp;

			public static VHP<Err8.rrra, Err8.rrra> idq;

			public static VHP<Err8.rrra, Err8.rrra> idr;

			public static VHP<Err8.rrra, bool> idt;

			public static VHP<PropertyValue, PName> idv;

			public static VHP<SrVL, bool> idw;

			public static VHP<SrVL, bool> idx;

			public static VHP<sR1, IDisposable> idy;

			public static VHP<ConnectorPoint, Vryk> idz;

			public static VHP<Vryk, ConnectorPoint> iea;

			public static VHP<Vryk, ConnectorPoint> iec;

			public static VHP<IxEvent, IxEventType> ied;

			public static VHP<IxEvent, IxEventType> ief;

			public static VHP<IxEvent, IxEventType> ieg;

			public static VHP<IxCase, IEnumerable<IxAction>> ieh;

			public static VHP<IxEvent, IEnumerable<IxAction>> iei;

			public static VHP<IxEvent, bool> iek;

			internal IDisposable iel(InlineLink link)
			{
				return link.GgrM();
			}

			internal bool iem(Layer layer)
			{
				return layer.Disabled;
			}

			internal bool ien(DynamicPanel panel)
			{
				return panel.Disabled;
			}

			internal bool ieo(Layer layer)
			{
				return layer.Selected;
			}

			internal bool iep(DynamicPanel panel)
			{
				return panel.Selected;
			}

			internal bool ieq(Layer layer)
			{
				return layer.Error;
			}

			internal bool ier(DynamicPanel panel)
			{
				return panel.Error;
			}

			/// <summary>
			/// ies, iet and ieu test the state returned by kncZ(). ieu is true unless that state is
			/// overridden and already placed.
			/// </summary>
			internal bool ies(Err8.rrra style)
			{
				return wrrC.Ignore(style.kncZ());
			}

			internal bool iet(Err8.rrra style)
			{
				return !style.kncZ().Placed;
			}

			internal bool ieu(KeyValuePair<Guid, Err8.rrra> pair)
			{
				if (wrrC.Overridden(pair.Value.kncZ()))
				{
					return !pair.Value.kncZ().Placed;
				}
				return true;
			}

			internal void iev(bool val)
			{
				ugqF = val;
			}

			internal Err8.rrra iew(Err8.rrra style)
			{
				return style.znew();
			}

			internal Err8.rrra iex(Err8.rrra style)
			{
				return style.znew();
			}

			internal bool iey(Err8.rrra style)
			{
				return wrrC.Overridden(style.nncl());
			}

			internal PName iez(PropertyValue prop)
			{
				return prop.Name;
			}

			/// <summary>
			/// True when tnQW() of the stop color is not within 1e-05 of one.
			/// </summary>
			internal bool ifa(SrVL stop)
			{
				WrKo color = stop.Color;
				return !MathExtensions.IsOne(color.tnQW(), 1e-05);
			}

			/// <summary>
			/// True for any alpha below the byte maximum of 255.
			/// </summary>
			internal bool ifb(SrVL s)
			{
				WrKo color = s.Color;
				return color.A != byte.MaxValue;
			}

			internal IDisposable ifc(sR1 obj)
			{
				return obj.TrapPreviewStyle(10);
			}

			internal Vryk ifd(ConnectorPoint point)
			{
				return point.UnitRelativeLocation.tndJ();
			}

			internal ConnectorPoint ife(Vryk saveable)
			{
				return new ConnectorPoint(saveable.jnd4());
			}

			internal ConnectorPoint iff(Vryk saveable)
			{
				return new ConnectorPoint(saveable.jnd4());
			}

			internal IxEventType ifg(IxEvent e)
			{
				return e.EventType;
			}

			internal IxEventType ifh(IxEvent @event)
			{
				return @event.EventType;
			}

			internal IxEventType ifi(IxEvent @event)
			{
				return @event.EventType;
			}

			/// <summary>
			/// Flattens the actions of every case in the event, reusing the cached ieh delegate,
			/// which points to ifk, instead of creating a new one per call.
			/// </summary>
			internal IEnumerable<IxAction> ifj(IxEvent e)
			{
				IEnumerable<IxCase> cases = e.GetCaseEvents();
				return jHD.D2EN<IxCase, IxAction>(cases, ieh ?? (ieh = ide.ifk), false);
			}

			internal IEnumerable<IxAction> ifk(IxCase kase)
			{
				return kase.IxActions();
			}

			/// <summary>
			/// Delegates to IsBeforeItemLoad on the event's type.
			/// </summary>
			internal bool ifl(IxEvent e)
			{
				return PiS.EventTypeExtensions.IsBeforeItemLoad(e.EventType);
			}
		}

		private sealed partial class akc
		{
			public srxh point;
		}
	}
}
