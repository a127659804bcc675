/*
 * Nested helpers of the RMZ editor: WW6 computes a placement rectangle and holds small filter and
 * lookup holders, VWR gives subclasses access to the editor's state, and gWb keeps objects wired
 * to that editor. gWb forces selected objects visible and restores them when they leave the
 * selection. It subscribes to the add, remove and reset events of each container's object list,
 * descending into nested containers, dynamic panel state diagrams and repeater base diagrams, and
 * unsubscribes along the same paths. Bounds and connector changes are queued on the editor while
 * Client.cCQu() is true and forwarded at once otherwise.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Quaratia.DocumentModel.Objects;
using hF7;
using global::Events;
using Quaratia.CrossPlatform.WindowlessControls.States;
using global::MelsaVan.Models.Grid;
using gxqi;
using lMo;
using YJv;
using pJE;
using vxqL = global::Geometry.Vector2D;
using Jr9;
using hdw;
using YgM;
using UxuM = global::Quaratia.SizeD;
using uv8;
using yYd;
using PM6;

namespace PM6
{
	public partial class RMZ : GridTrackSizeList
	{
		internal partial class WW6 : RMZ.VWR
		{
			/// <summary>
			/// With a location, the rectangle starts at that location shifted by 10 units per
			/// offset step on both axes, so offset 3 adds (30, 30); without one, the size is passed
			/// with VisibleArea to the Center helper and offset is ignored.
			/// </summary>
			private gxqi.Qxqy kynd(ref RMZ.WW6.se placement, ref RMZ.WW6.sf sizing)
			{
				if (placement.location.HasValue)
				{
					return new gxqi.Qxqy(placement.location.Value + new global::Geometry.Vector2D(10 * placement.offset, 10 * placement.offset), sizing.size);
				}
				return exQj.dxQC.Center(sizing.size, VisibleArea);
			}

			internal static bool gz0()
			{
				return Instance == null;
			}

			internal static RMZ.WW6 DzE()
			{
				return Instance;
			}

			/// <summary>
			/// Filter holder: ezg accepts an object that passes the zT4Q test against selection
			/// and, unless includeLocked is true, is also unlocked.
			/// </summary>
			internal sealed class sb
			{
				public sb()
				{
					VxDz.txDm.oWct5B();
				}

				internal bool ezg(YJv.oJ2 obj)
				{
					if (!Wgh.zgc.zT4Q<YJv.oJ2>(selection, obj))
					{
						return false;
					}
					// With includeLocked false a locked object is rejected even when it passes the
					// test; with it true lock state is not checked.
					return includeLocked || !obj.IsLocked;
				}

				internal static bool Gy1Z()
				{
					return zy1H == null;
				}

				internal static RMZ.WW6.sb ry1V()
				{
					return zy1H;
				}

				public IEnumerable<YJv.oJ2> selection;

				public bool includeLocked;

				internal static RMZ.WW6.sb zy1H;
			}

			/// <summary>
			/// Per-object projections: ezl yields the object's CSV text, ezn its CanAnnotate flag
			/// and ezo true for unlocked objects.
			/// </summary>
			[Serializable]
			internal sealed class sc
			{
				static sc()
				{
					VxDz.txDm.oWct5B();
					// Running in the static constructor means ezh exists before any static member
					// of sc is first read.
					ezh = new RMZ.WW6.sc();
				}

				public sc()
				{
					VxDz.txDm.oWct5B();
				}

				internal string ezl(YJv.oJ2 obj)
				{
					return obj.GetCsv();
				}

				internal bool ezn(YJv.oJ2 obj)
				{
					return obj.CanAnnotate;
				}

				internal bool ezo(YJv.oJ2 obj)
				{
					return !obj.IsLocked;
				}

				internal static bool oy1U()
				{
					return By1C == null;
				}

				internal static RMZ.WW6.sc jy12()
				{
					return By1C;
				}

				public static readonly RMZ.WW6.sc ezh;

				public static igb<YJv.oJ2, string> ezi;

				public static igb<YJv.oJ2, bool> ezj;

				public static igb<YJv.oJ2, bool> ezk;

				private static RMZ.WW6.sc By1C;
			}

			[StructLayout(LayoutKind.Auto)]
			internal struct sd
			{
				public RMZ.WW6 ezp;

				public global::Geometry.Vector2D? location;
			}

			/// <summary>
			/// Passed by ref into kynd together with sf, which supplies the size.
			/// </summary>
			[StructLayout(LayoutKind.Auto)]
			internal struct se
			{
				public global::Geometry.Vector2D? location;

				public RMZ.WW6 ezr;

				public int offset;
			}

			[StructLayout(LayoutKind.Auto)]
			internal struct sf
			{
				public global::Quaratia.SizeD size;
			}

			/// <summary>
			/// Reference checks bound to the editor in ezs; ezs must be set before ezt or ezv is
			/// called, and badRdo or badScreenshot before ezu or ezw.
			/// </summary>
			internal sealed class sg
			{
				public sg()
				{
					VxDz.txDm.oWct5B();
				}

				internal bool ezt(Quaratia.DocumentModel.Objects.ReferenceDiagramObject rdo)
				{
					rdo.EnsureBadReferenceCheck();
					// EnsureBadReferenceCheck runs first, then IsBadMaster is asked with the
					// diagram's Vmsi() result, the active diagram from iynp and the page the
					// object refers to.
					return rdo.IsBadMaster(ezs.Diagram.Vmsi(), ezs.iynp(), rdo.ReferredPage);
				}

				internal string ezu(Guid id)
				{
					return badRdo.uCEn().Wm04(id).rmhH();
				}

				internal bool ezv(Quaratia.DocumentModel.Objects.Screenshot ss)
				{
					ss.EnsureBadReferenceCheck();
					return ss.IsBadScreenshot(ezs.Diagram.Vmsi(), ezs.Diagram, ss.ReferredPackageInfo);
				}

				internal string ezw(Guid id)
				{
					return badScreenshot.uCEn().Wm04(id).rmhH();
				}

				internal bool ezx(Quaratia.DocumentModel.Objects.Repeater repeater)
				{
					// The cached inner-repeater check is invalidated before
					// CheckInnerRepeater(true) is called, so that call is made after the cache is
					// cleared.
					repeater.InvalidateInnerRepeaterCheck();
					return repeater.CheckInnerRepeater(true);
				}

				internal static bool sy1v()
				{
					return gy1q == null;
				}

				internal static RMZ.WW6.sg Wy1J()
				{
					return gy1q;
				}

				public RMZ.WW6 ezs;

				public Quaratia.DocumentModel.Objects.ReferenceDiagramObject badRdo;

				public Quaratia.DocumentModel.Objects.Screenshot badScreenshot;

				internal static RMZ.WW6.sg gy1q;
			}

			internal sealed class sh
			{
				public sh()
				{
					VxDz.txDm.oWct5B();
				}

				/// <summary>
				/// Accepts an object that passes the zT4Q test against pasteDataObjects and has not
				/// been placed yet.
				/// </summary>
				internal bool ezy(YJv.oJ2 obj)
				{
					if (!Wgh.zgc.zT4Q<YJv.oJ2>(pasteDataObjects, obj))
					{
						return false;
					}
					return !obj.Placed;
				}

				internal static bool Vy1E()
				{
					return my10 == null;
				}

				internal static RMZ.WW6.sh Iy16()
				{
					return my10;
				}

				public IEnumerable<YJv.oJ2> pasteDataObjects;

				private static RMZ.WW6.sh my10;
			}
		}

		/// <summary>
		/// Base for editor helpers; the editor is stored once, and each property reads the editor
		/// again on every access, so results follow the editor's current state. Diagram and iynp
		/// come from different editor members.
		/// </summary>
		internal abstract class VWR
		{
			protected VWR(RMZ editor)
			{
				VxDz.txDm.oWct5B();
				KynL = editor;
			}

			internal static bool czf()
			{
				return gz6 == null;
			}

			internal static RMZ.VWR XzW()
			{
				return gz6;
			}

			protected RMZ Editor
			{
				get
				{
					return KynL;
				}
			}

			protected Xdn Client
			{
				get
				{
					return Editor.Client;
				}
			}

			protected IMY PynY()
			{
				return Editor.pMp3();
			}

			protected tJh Diagram
			{
				get
				{
					return Editor.Diagram;
				}
			}

			protected tJh iynp()
			{
				return Editor.GetActiveDiagram();
			}

			protected IEnumerable<oJ2> DiagramObjects
			{
				get
				{
					return Diagram.DiagramObjects;
				}
			}

			protected SameContainerObjectList Selection
			{
				get
				{
					return Editor.Selection;
				}
			}

			private readonly RMZ KynL;

			internal static RMZ.VWR gz6;
		}

		private partial class gWb : RMZ.VWR
		{
			/// <summary>
			/// uyUP is created before the selection handlers are attached.
			/// </summary>
			public gWb(RMZ editor) : base(editor)
			{
				VxDz.txDm.oWct5B();
				uyUP = new List<oJ2>();
				Selection.w0Wp(new EventHandler<global::Events.IndexedValueEventArgs<oJ2>>(OnSelectionItemAdded));
				Selection.m0Wj(new EventHandler<global::Events.IndexedValueEventArgs<oJ2>>(OnSelectionItemRemoved));
				Selection.CollectionChanged += new EventHandler<Tvu<oJ2>>(OnSelectionReset);
			}

			private void OnSelectionItemAdded(object sender, global::Events.IndexedValueEventArgs<oJ2> e)
			{
				SetForceVisible(true, e.Value);
			}

			private void OnSelectionItemRemoved(object sender, global::Events.IndexedValueEventArgs<oJ2> e)
			{
				SetForceVisible(false, e.Value);
			}

			/// <summary>
			/// A reset with no items does nothing; otherwise every item carried by the event is
			/// made not force-visible.
			/// </summary>
			private void OnSelectionReset(object sender, Tvu<oJ2> e)
			{
				if (!e.IsEmpty())
				{
					SetForceVisible(false, Wgh.zgc.vTqL<oJ2>(e.TvPH()));
				}
			}

			/// <summary>
			/// Collects the objects whose preview mode changed plus any panel reset to its first
			/// state, and hands that set to Editor.kMST once, after the loop, when the PTqx check
			/// on it passes.
			/// </summary>
			private void SetForceVisible(bool visible, params oJ2[] objs)
			{
				brh<oJ2> changed = new brh<oJ2>();
				foreach (oJ2 obj in objs)
				{
					obj.ForceVisible = visible;
					Layer layer = obj as Layer;
					if (layer != null)
					{
						// For a layer the preview update goes to its nested children, not to the
						// layer itself.
						foreach (oJ2 child in layer.GetNestedObjects(false))
						{
							// A child is forced visible only when both visible and its own j0yY()
							// hold; visible true with j0yY() false leaves it false.
							child.ForceVisible = visible && child.j0yY();
							if (child.q0sS.UpdatePreviewMode(visible))
							{
								changed.Add(child);
							}
						}
					}
					else if (obj.q0sS.UpdatePreviewMode(visible))
					{
						changed.Add(obj);
					}
					// Panel resetting happens only when hiding and when Editor.tMLc() is false.
					if (visible || Editor.tMLc())
					{
						continue;
					}
					DynamicPanel panel = obj as DynamicPanel;
					// Example: deselecting a panel at index 2 that is not in all-states mode moves
					// it to index 0 and adds it to the change set even if its preview mode did not
					// change.
					if (panel != null && !panel.InAllStatesMode && panel.CurrentPanelIndex != 0)
					{
						DynamicPanelToolbar.SetPanelIndex(panel, 0, false);
						changed.Add(panel);
					}
				}
				if (Wgh.zgc.PTqx<oJ2>(changed))
				{
					Editor.kMST(changed, null);
				}
			}

			/// <summary>
			/// The object list of a container: the shared interface leaves the list out (each build
			/// keeps it under its own type), so the C list is taken from the diagram or the widget.
			/// </summary>
			private static nF8.qFa DiagramObjectsOf(IDiagramObjectContainer container)
			{
				// A container that is neither a tJh nor a DiagramObjectContainer makes the cast
				// throw InvalidCastException.
				return container is tJh diagram ? diagram.DiagramObjects : ((DiagramObjectContainer)container).DiagramObjects;
			}

			/// <summary>
			/// Handlers are attached before the existing objects are hooked; HookObject calls back
			/// here for contained lists, so the whole object tree below the container gets hooked.
			/// </summary>
			internal void fyUM(IDiagramObjectContainer container)
			{
				nF8.qFa objects = DiagramObjectsOf(container);
				objects.w0Wp(new EventHandler<global::Events.IndexedValueEventArgs<oJ2>>(OnObjectAdded));
				objects.m0Wj(new EventHandler<global::Events.IndexedValueEventArgs<oJ2>>(OnObjectRemoved));
				objects.J0Bw(new EventHandler<Tvu<oJ2>>(OnObjectsReset));
				foreach (oJ2 obj in objects)
				{
					HookObject(obj);
				}
			}

			/// <summary>
			/// Mirror of fyUM; nested is passed to UnhookObject for every object in this list.
			/// </summary>
			internal void XyUy(IDiagramObjectContainer container, bool nested)
			{
				nF8.qFa objects = DiagramObjectsOf(container);
				objects.Y0WX(new EventHandler<global::Events.IndexedValueEventArgs<oJ2>>(OnObjectAdded));
				objects.a0WL(new EventHandler<global::Events.IndexedValueEventArgs<oJ2>>(OnObjectRemoved));
				objects.h0Bt(new EventHandler<Tvu<oJ2>>(OnObjectsReset));
				foreach (oJ2 obj in objects)
				{
					UnhookObject(obj, nested);
				}
			}

			private void HookObject(oJ2 obj)
			{
				obj.InvalidateRequested += new EventHandler<Tvu<Qxqy>>(OnBoundsChanged);
				obj.ConnectorPointsChanged += new EventHandler(OnObjectChanged);
				IDiagramObjectContainer container = obj as IDiagramObjectContainer;
				if (container != null)
				{
					fyUM(container);
				}
				DynamicPanel panel = obj as DynamicPanel;
				if (panel != null)
				{
					panel.PanelStateAdded += new EventHandler<PanelStatesEventArgs>(OnPanelStateAdded);
					panel.PanelStatesRemoved += new EventHandler<PanelStatesEventArgs>(OnPanelStatesRemoved);
					foreach (cYx stateDiagram in panel.PanelDiagrams)
					{
						fyUM(stateDiagram);
					}
				}
				Repeater repeater = obj as Repeater;
				if (repeater != null)
				{
					fyUM(repeater.BaseDiagram);
				}
				// A controller is made only for objects whose R0Tc() result is a diagram.
				if (obj.R0Tc() is tJh)
				{
					PynY().MakeController(obj);
				}
			}

			private void OnPanelStatesRemoved(object sender, PanelStatesEventArgs e)
			{
				foreach (global::Quaratia.Diagram.Interface.PanelState state in e.PanelStates)
				{
					// State diagrams leaving the panel are unhooked as top-level objects, with
					// nested false.
					XyUy(state.StateDiagram, false);
				}
			}

			private void OnPanelStateAdded(object sender, PanelStatesEventArgs e)
			{
				foreach (global::Quaratia.Diagram.Interface.PanelState state in e.PanelStates)
				{
					fyUM(state.StateDiagram);
				}
			}

			private void UnhookObject(oJ2 obj, bool nested = false)
			{
				IDiagramObjectContainer container = obj as IDiagramObjectContainer;
				if (container != null)
				{
					// Contents are unhooked with nested true, so only the outer object goes
					// through the selection, controller and tool step below.
					XyUy(container, true);
				}
				if (!nested)
				{
					if (Selection.j0Wm(obj))
					{
						Editor.SelectObject(obj, false);
					}
					PynY().RemoveController(obj);
					// When the current tool is the third or seventh tool, qMnf is called on the
					// editor.
					if (ReferenceEquals(Editor.cMjt(), Editor.xMjy().ThirdTool) || ReferenceEquals(Editor.cMjt(), Editor.xMjy().SeventhTool))
					{
						Editor.qMnf();
					}
				}
				// Removing a newly created delegate works because delegates with the same target
				// and method compare equal.
				obj.InvalidateRequested -= new EventHandler<Tvu<Qxqy>>(OnBoundsChanged);
				obj.ConnectorPointsChanged -= new EventHandler(OnObjectChanged);
				DynamicPanel panel = obj as DynamicPanel;
				if (panel != null)
				{
					panel.PanelStateAdded -= new EventHandler<PanelStatesEventArgs>(OnPanelStateAdded);
					panel.PanelStatesRemoved -= new EventHandler<PanelStatesEventArgs>(OnPanelStatesRemoved);
					foreach (cYx stateDiagram in panel.PanelDiagrams)
					{
						XyUy(stateDiagram, false);
					}
					// Panels end here, so the repeater branch runs only for objects that are not
					// dynamic panels.
					return;
				}
				Repeater repeater = obj as Repeater;
				if (repeater != null)
				{
					XyUy(repeater.BaseDiagram, false);
				}
			}

			private void OnObjectsReset(object sender, Tvu<oJ2> e)
			{
				// A reset only calls pMSf(true); no objects are hooked or unhooked here.
				Editor.pMSf(true);
			}

			private void OnObjectAdded(object sender, global::Events.IndexedValueEventArgs<oJ2> e)
			{
				oJ2 obj = e.Value;
				HookObject(obj);
				Editor.pMSf(true);
			}

			private void OnObjectRemoved(object sender, global::Events.IndexedValueEventArgs<oJ2> e)
			{
				oJ2 obj = e.Value;
				UnhookObject(obj, false);
				// UnhookObject with nested false has already called RemoveController through
				// PynY(), which is the same pMp3() call, so the controller is removed twice.
				Editor.pMp3().RemoveController(obj);
				Editor.pMSf(true);
			}

			private brh<oJ2> syUx()
			{
				return Editor.Kyty;
			}

			private List<Qxqy> VyUi()
			{
				return Editor.yytT;
			}

			private void OnBoundsChanged(object sender, Tvu<Qxqy> e)
			{
				// While the static RMZ.gywQ flag is true, bounds changes are ignored.
				if (RMZ.gywQ)
				{
					return;
				}
				oJ2 obj = (oJ2)sender;
				if (Client.cCQu())
				{
					// The object and its invalidated rectangles are stored in the editor's Kyty
					// set and yytT list rather than handled now.
					syUx().Add(obj);
					VyUi().AddRange(e.TvPH());
					return;
				}
				KyU4(Wgh.zgc.GTqU<oJ2>(obj), e.TvPH(), null, true);
			}

			private void OnObjectChanged(object sender, EventArgs e)
			{
				oJ2 obj = (oJ2)sender;
				if (Client.cCQu())
				{
					// Kept locally in uyUP instead of going to fyUO while Client.cCQu() is true.
					uyUP.Add(obj);
					return;
				}
				fyUO(Wgh.zgc.WTqS<oJ2>(obj), true);
			}

			private readonly List<oJ2> uyUP;

			internal static RMZ.gWb Dzl;
		}
	}
}
