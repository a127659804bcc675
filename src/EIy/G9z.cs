/*
 * Represents one state of a dynamic panel as an editable container of diagram objects, and derives
 * its location, bounds and background drawing from the owning DynamicPanel. Most geometry branches
 * on the panel's InAllStatesMode flag, read through EgFu. In that mode the state keeps its own
 * stored location, and its rect is sized from content or offset by that location. Otherwise it
 * uses the panel's location and bounding rect directly. qgFG, zgFO and FitBoundingRectInEditor
 * build on sgF7 plus OffsetToEditorDiagram, and InvalidRect, bgFg and ClipBackgroundRect build on
 * those.
 */
using FRF;
using System;
using System.Collections.Generic;
using zrxP;
using irxv;
using NrVy;
using jHD = FHt.jHD;
using GrVi;
using p9P;
using Quaratia.Platform;
using Quaratia.DocumentModel.Objects;
using mRL;
using Mrn8;
using lrbk;
using yrx9;
using Yl3;
using xrnm;
using erxY;
using KrrO;
using DrxM;
using lrVk;
using ShapeGeometry;
using XrKJ;
using Rendering;

namespace EIy
{
    public class G9z : E9l.U9j, Quaratia.DocumentModel.Objects.IEditContainer
	{
		[System.Runtime.CompilerServices.SpecialName]
		public Quaratia.DocumentModel.Objects.DynamicPanel PgFn()
		{
			return dynamicPanel;
		}

		/// <summary>
		/// The old panel's CurrentPanelDiagram is read before the field is overwritten, so a detach
		/// keeps it in lastPanelDiagram. Attaching a new panel clears it, so lastPanelDiagram holds
		/// a value only while no panel is set.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		private void SetDynamicPanel(Quaratia.DocumentModel.Objects.DynamicPanel panel)
		{
			bool hasPanel = dynamicPanel != null;
			if (hasPanel)
			{
				lastPanelDiagram = dynamicPanel.CurrentPanelDiagram;
			}
			dynamicPanel = panel;
			bool hasNewPanel = dynamicPanel != null;
			if (hasNewPanel)
			{
				lastPanelDiagram = null;
			}
		}

		/// <summary>
		/// Both constructors give EgFJ the same default shadow style. Only this overload also calls
		/// ongF with the data's PackageId.
		/// </summary>
		public G9z(SzW.rz2 data) : base(data)
		{
			EgFJ = new VrxX.brxf(true, 2.0, 2.0, 3.0, 0.0, default(WrKo?));
			ongF(data.PackageId);
		}

		public G9z(SzW.rz2 data, System.Guid id) : base(data, id)
		{
			EgFJ = new VrxX.brxf(true, 2.0, 2.0, 3.0, 0.0, default(WrKo?));
		}

		/// <summary>
		/// Returns the diagram captured by SetDynamicPanel when the panel was removed, or null
		/// while a panel is attached.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		protected override mRL.NRt cFsC()
		{
			return lastPanelDiagram;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override FRF.sR1 EFsg()
		{
			return PgFn();
		}

		/// <summary>
		/// Comes from the object TngZ returns, which State also exposes cast to PanelState.
		/// </summary>
		public override System.Guid PackageId
		{
			get
			{
				return TngZ().PackageId;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override System.Guid JFZt()
		{
			return vngU();
		}

		public override string TypeName
		{
			get
			{
				return fraD.xraI.qESJ(18288);
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override bool MFbl()
		{
			return false;
		}

		public override bool IsSubPackage
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Falls back to a resource string when the panel has no name. The panel name is prefixed
		/// to this state's Name only when hUM.aUs.Y2qf accepts it; otherwise the result is the bare
		/// Name.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public override string rFsu()
		{
			string panelName = PgFn().Name;
			bool flag = string.IsNullOrEmpty(panelName);
			if (flag)
			{
				panelName = DfF.nf1.i2JE(fraD.xraI.qESJ(303262));
			}
			bool flag2 = hUM.aUs.Y2qf(panelName);
			string result;
			if (flag2)
			{
				result = panelName + fraD.xraI.qESJ(68370) + Name;
			} else
			{
				result = Name;
			}
			return result;
		}

		public void bg38(System.Guid packageId)
		{
			ongF(packageId);
		}

		public void hg3t(Quaratia.DocumentModel.Objects.DynamicPanel panel)
		{
			SetDynamicPanel(panel);
		}

		public global::Quaratia.Diagram.Interface.PanelState State
		{
			get
			{
				return (global::Quaratia.Diagram.Interface.PanelState)TngZ();
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public KrrO.Orr7 mgFe()
		{
			return State.bgif();
		}

		public override drVX Fill
		{
			get
			{
				return mgFe().JnSX().Value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override KrrO.Orr7 IFbu()
		{
			return mgFe();
		}

		protected override void OnLoadComplete()
		{
			State.qgiu(Fngw());
			base.OnLoadComplete();
		}

		/// <summary>
		/// Reports, per side, whether the combined sizing rect of the contained objects sticks out
		/// of the editor rect. For example, content left 80 against editor left 100 sets the first
		/// flag. With no objects, all four are false. Right and bottom are never reported under
		/// FitToContent.
		/// </summary>
		public System.ValueTuple<bool, bool, bool, bool> Eg3z()
		{
			bool flag = !jHD.F2en<FRF.sR1>(i2z8());
			System.ValueTuple<bool, bool, bool, bool> result;
			if (flag)
			{
				result = new System.ValueTuple<bool, bool, bool, bool>(false, false, false, false);
			} else
			{
				prxs editorRect = qgFG();
				prxs contentRect = CRj.LogicExtensions.CombinedSizingRect(i2z8());
				bool left = contentRect.Left < editorRect.Left;
				bool top = contentRect.Top < editorRect.Top;
				bool right = !PgFn().FitToContent && contentRect.Right > editorRect.Right;
				bool bottom = !PgFn().FitToContent && contentRect.Bottom > editorRect.Bottom;
				result = new System.ValueTuple<bool, bool, bool, bool>(left, top, right, bottom);
			}
			return result;
		}

		public bool Contains(FRF.sR1 obj)
		{
			return DiagramObjects.HgY8(obj);
		}

		/// <summary>
		/// In all-states mode the offset is srxh.BcjK instead of the base calculation, so every
		/// editor-space rect built from it shifts by that value.
		/// </summary>
		public override srxh OffsetToEditorDiagram(NRt diagram = null)
		{
			bool flag = EgFu();
			srxh result;
			if (flag)
			{
				result = srxh.BcjK;
			} else
			{
				result = base.OffsetToEditorDiagram(diagram);
			}
			return result;
		}

		/// <summary>
		/// Four cases. Outside all-states mode: fit-to-content clips the rect to the region
		/// starting at HFsF() and extending to double.MaxValue, otherwise the panel's lgOE rect is
		/// used. In all-states mode: fit-to-content clips to FitBoundingRectInEditor, otherwise the
		/// editor rect qgFG is used.
		/// </summary>
		private prxs ClipBackgroundRect(prxs rect)
		{
			bool flag = !EgFu();
			prxs result;
			if (flag)
			{
				bool fitToContent = PgFn().FitToContent;
				if (fitToContent)
				{
					result = rect.Intersection(new prxs(HFsF(), new wrnp(double.MaxValue, double.MaxValue)));
				} else
				{
					result = PgFn().lgOE();
				}
			} else
			{
				bool fitToContent = PgFn().FitToContent;
				if (fitToContent)
				{
					result = rect.Intersection(FitBoundingRectInEditor());
				} else
				{
					result = qgFG();
				}
			}
			return result;
		}

		public void RenderBackgroundToRect(e94 a, prxs b)
		{
			prxs backgroundRect = ClipBackgroundRect(b);
			Orr7 style = mgFe();
			FrbA frbA = a.UgIt();
			// The outer scope applies the panel's OverrideOpacity to everything drawn inside,
			// including the image and shadow. The inner scope only wraps the colour fill.
			using (hrVA.vnvb(frbA, default(srxh), PgFn().OverrideOpacity, double.NaN))
			{
				using (hrVA.vnvb(frbA, default(srxh), double.NaN, double.NaN))
				{
					frbA.WFQC((Erx4)backgroundRect, (Erx4)b);
					WrKo color;
					// When the fill colour matches InZG in all-states mode, a substitute colour is
					// painted instead. The same substitute is passed below as the image tint.
					if (PgFn().InAllStatesMode && Fill.Color.InZG())
					{
						color = hOX.TOf.Uqam().dqAC();
					} else
					{
						color = Fill.Color;
					}
					frbA.FFQD(color.mnQn(), b);
				}
				Xrna tint;
				if (PgFn().InAllStatesMode && Fill.Color.InZG())
				{
					tint = new Xrna(hOX.TOf.Uqam().dqAC());
				} else
				{
					tint = null;
				}
				wrxR renderer = wrxR.Oc2s(style, backgroundRect, 0.0, tint);
				renderer.PFWk();
				zrxi target = a.LgIN();
				Rendering.Stroke outline = new Rendering.Stroke(WrKo.znLg(), 0.0);
				renderer.zcgJ(target, outline, style.qnSb().Value, null, false);
				// A shadow is drawn only in all-states mode, using this state's EgFJ style around
				// rect b.
				bool flag = NgF3();
				if (flag)
				{
					Quaratia.DocumentModel.Objects.DynamicPanel.RenderShadow(frbA, EgFJ, ShapeGeometry.ShapePath.Rectangle(b, default(prKz?), BoxModel.BorderBox, 0.0), b);
				}
			}
			// Stored after drawing so callers can later read which rect was last painted.
			LastBoundsRendered = b;
		}

		/// <summary>
		/// A positive corner radius gives a rounded rectangle. Otherwise a plain rectangle is built
		/// with thickness 0 when pnSW() is true and 1 when it is false.
		/// </summary>
		public ShapeGeometry.ShapePath LgFj(prxs rect)
		{
			Orr7 style = mgFe();
			bool borderFlag = style.pnSW();
			double radius = style.bn5I().Value;
			Position position = style.Gn5u().Value;
			prKz thickness = new prKz(borderFlag ? 0.0 : 1.0);
			ShapeGeometry.ShapePath box;
			bool flag = radius > 0.0;
			if (flag)
			{
				box = new ShapeGeometry.ShapePath(default(prKz?), BoxModel.BorderBox);
				box.RoundedRectangle((Erx4)rect, radius, position);
			} else
			{
				box = ShapeGeometry.ShapePath.Rectangle(rect, new prKz?(thickness), BoxModel.BorderBox, 0.0);
			}
			return box;
		}

		/// <summary>
		/// In all-states mode, fit-to-content sizes the rect from the visual bounds of the content
		/// (BgF2 with every option off). Without fit-to-content, the panel rect is offset by this
		/// state's location. Outside that mode, the panel's BoundingRect is returned unchanged.
		/// </summary>
		public prxs sgF7()
		{
			bool flag = EgFu();
			prxs result;
			if (flag)
			{
				bool fitToContent = PgFn().FitToContent;
				if (fitToContent)
				{
					result = hrVA.mnXI(BgF2(false, false, false, false, false));
				} else
				{
					result = PgFn().BoundingRect.BcjX(LocationInDiagram);
				}
			} else
			{
				result = PgFn().BoundingRect;
			}
			return result;
		}

		public prxs qgFG()
		{
			return sgF7() + OffsetToEditorDiagram(null);
		}

		/// <summary>
		/// Merges the panel-derived rect with this state's own BoundingRect moved to
		/// LocationInDiagram.
		/// </summary>
		public prxs zgFO()
		{
			prxs panelRect = sgF7();
			prxs stateRect = BoundingRect + LocationInDiagram;
			return hrVA.YnXc(panelRect, stateRect, true);
		}

		/// <summary>
		/// Recurses through the OpenChildContainer chain, so an open nested container widens the
		/// rect by its own fit rect.
		/// </summary>
		public prxs FitBoundingRectInEditor()
		{
			prxs rect = zgFO() + OffsetToEditorDiagram(null);
			bool flag = OpenChildContainer != null;
			if (flag)
			{
				rect = hrVA.YnXc(rect, OpenChildContainer.FitBoundingRectInEditor(), true);
			}
			return rect;
		}

		/// <summary>
		/// Yields the content's visual bounds, moved to LocationInDiagram and grown by the shadow
		/// style. That rect is then adjusted by wrnp.HcIP, or by DefaultFitSize when there are no
		/// objects. The panel's SgjQ rect follows only when footnote is set.
		/// </summary>
		public System.Collections.Generic.IEnumerable<Erx4> BgF2(bool shadow, bool border, bool footnote, bool option4, bool option5)
		{
			prxs contentRect = CRj.LogicExtensions.VisualBounds(i2z8(), shadow, border, false, false, false);
			prxs offsetRect = contentRect.Gc7G() + LocationInDiagram;
			VrxX.brxf shadowStyle = mgFe().Pn5R().Value;
			bool hasObjects = jHD.F2en<FRF.sR1>(i2z8());
			if (hasObjects)
			{
				prxs expanded = Quaratia.DocumentModel.Objects.DynamicPanel.ExpandByShadow(shadow, shadowStyle, (Erx4)offsetRect).pFWB();
				yield return (Erx4)expanded.Xcj0(wrnp.HcIP);
			} else
			{
				prxs expanded = Quaratia.DocumentModel.Objects.DynamicPanel.ExpandByShadow(shadow, shadowStyle, (Erx4)offsetRect).pFWB();
				yield return (Erx4)expanded.Xcj0(Quaratia.DocumentModel.Objects.DynamicPanel.DefaultFitSize);
			}
			if (footnote)
			{
				yield return (Erx4)PgFn().SgjQ();
			}
		}

		public bool bgFg(srxh point)
		{
			return FitBoundingRectInEditor().Contains(point);
		}

		/// <summary>
		/// Outside all-states mode this is the panel's location, since EFsg returns PgFn(). The
		/// stored value set by LFsM is read only in all-states mode.
		/// </summary>
		public override srxh LocationInDiagram
		{
			get
			{
				bool flag = EgFu();
				srxh result;
				if (flag)
				{
					result = locationInDiagram;
				} else
				{
					result = EFsg().LocationInDiagram;
				}
				return result;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override void LFsM(srxh location)
		{
			locationInDiagram = location;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool EgFu()
		{
			return PgFn().InAllStatesMode;
		}

		/// <summary>
		/// True only in all-states mode and only when this state is the panel's current diagram.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public bool FgFR()
		{
			bool flag = EgFu();
			if (flag)
			{
				bool isCurrent = PgFn().CurrentPanelDiagram == this;
				return isCurrent;
			}
			return false;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override srxh HFsF()
		{
			return LocationInDiagram + OffsetToEditorDiagram(null);
		}

		private prxs GetEditorBounds()
		{
			return FitBoundingRectInEditor();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool NgF3()
		{
			return EgFu();
		}

		/// <summary>
		/// Starts from the editor fit rect and folds in each object's InvalidRect. Objects with
		/// UnplacedOverride count when tgGo() holds; others also need CgGw(). In all-states mode
		/// the result is then grown by the EgFJ shadow.
		/// </summary>
		public prxs InvalidRect(bool footnote = true)
		{
			prxs rect = jHD.Q2et<FRF.sR1, prxs>(
				jHD.G2Em<FRF.sR1>(DiagramObjects, obj => obj.UnplacedOverride ? obj.tgGo() : (obj.CgGw() && obj.tgGo())),
				GetEditorBounds(),
				(current, obj) => hrVA.YnXc(current, obj.InvalidRect(footnote), true));
			bool flag = NgF3();
			prxs result;
			if (flag)
			{
				result = qgFY(rect, EgFJ);
			} else
			{
				result = rect;
			}
			return result;
		}

		public prxs qgFY(prxs rect, VrxX.brxf shadow)
		{
			return FRF.sR1.Ogj9(rect, shadow, 0.0);
		}

		public prxs BoundingRect
		{
			get
			{
				return f2tb(false);
			}
		}

		/// <summary>
		/// Is false unless the panel fits to content and the background image has a source. With
		/// both VnS0 components near zero, only the Stretch, StretchContain and StretchCover repeat
		/// modes return true. Any other VnS0 value returns true.
		/// </summary>
		public bool ShouldInvalidateFullBounds
		{
			get
			{
				bool flag = !PgFn().FitToContent;
				bool result;
				if (flag)
				{
					result = false;
				} else
				{
					Orr7 style = IFbu();
					ImageAsset image = style.qnSb().Value;
					bool flag2 = image.HasSource();
					if (flag2)
					{
						bool flag3 = l50.i5Q.Near(style.VnS0().Value.AcmJ) && l50.i5Q.Near(IFbu().VnS0().Value.ocm4);
						if (flag3)
						{
							bool flag4 = style.CnS8().Value == ImageRepeat.Stretch || style.CnS8().Value == ImageRepeat.StretchContain;
							if (flag4)
							{
								result = true;
							} else
							{
								result = (style.CnS8().Value == ImageRepeat.StretchCover);
							}
						} else
						{
							result = true;
						}
					} else
					{
						result = false;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Is true for a fill colour not matching InZG, for an image with a source, or in
		/// all-states mode, where a substitute colour is painted anyway.
		/// </summary>
		public bool HasBackgroundToRender
		{
			get
			{
				bool flag = !Fill.Color.InZG();
				bool result;
				if (flag)
				{
					result = true;
				} else
				{
					bool hasImage = mgFe().qnSb().Value.HasSource();
					if (hasImage)
					{
						result = true;
					} else
					{
						result = PgFn().InAllStatesMode;
					}
				}
				return result;
			}
		}

		public prxs LastBoundsRendered
		{
			get
			{
				return lastBoundsRendered;
			}
			set
			{
				lastBoundsRendered = value;
			}
		}

		/// <summary>
		/// Set from outside; FitBoundingRectInEditor follows it to include a nested container's
		/// extent.
		/// </summary>
		public Quaratia.DocumentModel.Objects.IEditContainer OpenChildContainer
		{
			get
			{
				return openChildContainer;
			}
			set
			{
				openChildContainer = value;
			}
		}

		System.Collections.Generic.IEnumerable<FRF.sR1> Quaratia.DocumentModel.Objects.IEditContainer.DiagramObjects
		{
			get
			{
				return DiagramObjects;
			}
		}

		/// <summary>
		/// Replaced only through SetDynamicPanel, which keeps lastPanelDiagram in step with it.
		/// </summary>
		private Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel;

		private NRt lastPanelDiagram;

		/// <summary>
		/// Written by LFsM and read only in all-states mode.
		/// </summary>
		private srxh locationInDiagram;

		/// <summary>
		/// Shadow style set to the same defaults in both constructors; used for rendering and for
		/// InvalidRect expansion.
		/// </summary>
		public readonly VrxX.brxf EgFJ;

		private prxs lastBoundsRendered;

		private Quaratia.DocumentModel.Objects.IEditContainer openChildContainer;
	}
}
