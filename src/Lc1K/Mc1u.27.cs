/*
 * Keeps the editor in step with a tree of diagram objects by hooking the collection and object
 * events beneath a container and unhooking them again. kVTr subscribes to a container's added,
 * removed and changed events and then attaches each object in it. AttachObject recurses into
 * nested containers, dynamic panel diagrams and states, and repeater base diagrams, while FVTg and
 * DetachObject undo those steps. While Client.ValidateEditProvider is set, style and change
 * notifications are queued in lists held on Editor and in trackedObjects until tVTM flushes them;
 * otherwise they are applied at once.
 */
using System;
using System.Collections.Generic;
using C18p;
using COnD;
using cyM2;
using eTcZ;
using kOsf;
using LkdZ;
using LVaf;
using LVWU;
using mMMH;
using PABA;
using pA5n = global::Geometry.Rect;
using SIDp;
using SyMy;
using TcP2;
using tIyy;
using VlbR;
using zVPW;
using Quaratia;
using Quaratia.DocumentModel.Objects;
using Quaratia.RP;
using eI6b;
using eVaz;
using Lc1K;
using lLQ0;
using tkv1;
using wORE;
using WUWq;
using xM4y;
using xvny;

namespace Lc1K
{
	public partial class Mc1u : GridDefinition
	{
		private partial class kVHJ : NVHa
		{
			/// <summary>
			/// Counterpart of FVTg: each handler added here is removed there, and AttachObject's
			/// recursion mirrors DetachObject's, so a subtree is unhooked along the same paths it
			/// was hooked.
			/// </summary>
			internal void kVTr(IDiagramObjectContainer container)
			{
				container.DiagramObjects.Tyxp(new EventHandler<GVWy<FI6j>>(OnObjectAdded));
				container.DiagramObjects.syrr(new EventHandler<GVWy<FI6j>>(OnObjectRemoved));
				container.DiagramObjects.byrc(new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<FI6j>>(OnObjectsChanged));
				foreach (FI6j obj in container.DiagramObjects)
				{
					AttachObject(obj);
				}
			}

			internal void FVTg(IDiagramObjectContainer container, bool skipSelection)
			{
				container.DiagramObjects.uyxz(new EventHandler<GVWy<FI6j>>(OnObjectAdded));
				container.DiagramObjects.xyrg(new EventHandler<GVWy<FI6j>>(OnObjectRemoved));
				container.DiagramObjects.DyrV(new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<FI6j>>(OnObjectsChanged));
				foreach (FI6j obj in container.DiagramObjects)
				{
					DetachObject(obj, skipSelection);
				}
			}

			private void AttachObject(FI6j obj)
			{
				obj.vI2O(new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<pA5n>>(OnObjectStylesChanged));
				obj.bI2q(new EventHandler(OnObjectChanged));
				IDiagramObjectContainer container = obj as IDiagramObjectContainer;
				if (container != null)
				{
					kVTr(container);
				}
				DynamicPanel panel = obj as DynamicPanel;
				if (panel != null)
				{
					panel.PanelStateAdded += new EventHandler<PanelStatesEventArgs>(OnPanelStateAdded);
					panel.PanelStatesRemoved += new EventHandler<PanelStatesEventArgs>(OnPanelStatesRemoved);
					foreach (ByMI diagram in panel.PanelDiagrams)
					{
						kVTr(diagram);
					}
				}
				Repeater repeater = obj as Repeater;
				if (repeater != null)
				{
					kVTr(repeater.BaseDiagram);
				}
				// Only objects whose wI8j() result is an xID2 are registered through mVHD().Kcd7.
				// DetachObject calls mVHD().JcdC unless skipSelection is set.
				if (obj.wI8j() is xID2)
				{
					mVHD().Kcd7(obj);
				}
			}

			/// <summary>
			/// Panel states removed after AttachObject are unhooked through each state's nyqg()
			/// container.
			/// </summary>
			private void OnPanelStatesRemoved(object sender, PanelStatesEventArgs e)
			{
				foreach (syMJ state in e.PanelStates)
				{
					FVTg(state.nyqg(), false);
				}
			}

			/// <summary>
			/// Panel states added after AttachObject are hooked through each state's nyqg()
			/// container, so their diagrams are tracked too.
			/// </summary>
			private void OnPanelStateAdded(object sender, PanelStatesEventArgs e)
			{
				foreach (syMJ state in e.PanelStates)
				{
					kVTr(state.nyqg());
				}
			}

			private void DetachObject(FI6j obj, bool skipSelection = false)
			{
				IDiagramObjectContainer container = obj as IDiagramObjectContainer;
				if (container != null)
				{
					// Nested containers are unhooked with skipSelection true, so their children
					// get no selection cleanup here. Panel diagrams and repeater base diagrams
					// below pass false, so their children do.
					FVTg(container, true);
				}
				if (!skipSelection)
				{
					if (Selection.Yyxq(obj))
					{
						Editor.scMP(obj, false);
					}
					mVHD().JcdC(obj);
					if (Editor.McTM() == Editor.vcTF().FcKC || Editor.McTM() == Editor.vcTF().LcK5)
					{
						Editor.AcAC();
					}
				}
				obj.OI2A(new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<pA5n>>(OnObjectStylesChanged));
				obj.EI2L(new EventHandler(OnObjectChanged));
				DynamicPanel panel = obj as DynamicPanel;
				if (panel != null)
				{
					panel.PanelStateAdded -= new EventHandler<PanelStatesEventArgs>(OnPanelStateAdded);
					panel.PanelStatesRemoved -= new EventHandler<PanelStatesEventArgs>(OnPanelStatesRemoved);
					foreach (ByMI diagram in panel.PanelDiagrams)
					{
						FVTg(diagram, false);
					}
					Editor.dcst().gcns(panel);
					// The early return means a DynamicPanel never reaches the Repeater check.
					return;
				}
				Repeater repeater = obj as Repeater;
				if (repeater != null)
				{
					FVTg(repeater.BaseDiagram, false);
				}
			}

			private void OnObjectsChanged(object sender, QuaratiaRP.Shapes.TooltipEventArgs<FI6j> e)
			{
				Editor.wcOl(true);
			}

			private void OnObjectAdded(object sender, GVWy<FI6j> e)
			{
				FI6j obj = e.Value;
				AttachObject(obj);
				Editor.wcOl(true);
			}

			/// <summary>
			/// Detaches with selection cleanup, removes the object through ics0().JcdC, and then
			/// calls wcOl(true).
			/// </summary>
			private void OnObjectRemoved(object sender, GVWy<FI6j> e)
			{
				FI6j obj = e.Value;
				DetachObject(obj, false);
				Editor.ics0().JcdC(obj);
				Editor.wcOl(true);
			}

			private PVPe<FI6j> PendingObjects
			{
				get
				{
					return Editor.ycBF;
				}
			}

			private List<pA5n> PendingStyles
			{
				get
				{
					return Editor.AcBs;
				}
			}

			/// <summary>
			/// While the static Mc1u.xciW is true, every style notification is dropped, not queued.
			/// </summary>
			private void OnObjectStylesChanged(object sender, QuaratiaRP.Shapes.TooltipEventArgs<pA5n> e)
			{
				if (Mc1u.xciW)
				{
					return;
				}
				FI6j obj = (FI6j)sender;
				if (Client.ValidateEditProvider)
				{
					// Queued objects and styles stay on Editor until tVTM passes them to
					// ApplyStyleChanges.
					PendingObjects.Add(obj);
					PendingStyles.AddRange(e.Tooltip);
					return;
				}
				ApplyStyleChanges(mVap.fVDD<FI6j>(obj), e.Tooltip, null, true);
			}

			private void OnObjectChanged(object sender, EventArgs e)
			{
				FI6j obj = (FI6j)sender;
				if (Client.ValidateEditProvider)
				{
					// Queued objects are refreshed later by tVTM, or passed along with a style
					// flush.
					trackedObjects.Add(obj);
					return;
				}
				RefreshObjects(mVap.yVDZ<FI6j>(obj), true);
			}

			public void tVTM(bool select)
			{
				// The style queue takes priority. trackedObjects is passed along as the changed objects,
				// which is why all three lists are cleared together. trackedObjects is refreshed alone only
				// when no style changes are pending.
				if (mVap.yV7Q<FI6j>(PendingObjects))
				{
					ApplyStyleChanges(PendingObjects, PendingStyles, trackedObjects, select);
					PendingObjects.Clear();
					PendingStyles.Clear();
					trackedObjects.Clear();
				}
				else if (mVap.yV7Q<FI6j>(trackedObjects))
				{
					RefreshObjects(trackedObjects, select);
					trackedObjects.Clear();
				}
			}

			private void ApplyStyleChanges(IEnumerable<FI6j> objects, IEnumerable<pA5n> styles, IEnumerable<FI6j> changedObjects = null, bool select = true)
			{
				objects = mVap.hVCN<FI6j>(objects);
				RefreshObjects(mVap.IV74<FI6j>(objects, changedObjects), select);
				if (select)
				{
					Editor.PcOO(mVap.lVD1<pA5n>(styles), null);
					Editor.AcUs();
				}
				DynamicPanel panel;
				// && binds tighter than ||, so tcOi runs when Ncbn() holds, EV7h yields a
				// DynamicPanel and that panel equals zcbQ(), or when YcAB(objects) is true. The
				// panel is compared only after EV7h has assigned it.
				if (Editor.Ncbn() && mVap.EV7h<DynamicPanel>(objects, out panel) && panel == Editor.zcbQ() || Editor.YcAB(objects))
				{
					Editor.tcOi();
				}
			}

			private void RefreshObjects(IEnumerable<FI6j> objects, bool select = true)
			{
				Editor.wcOl(true);
				objects = mVap.hVCN<FI6j>(objects);
				// scMP(obj, false) runs only for objects that pass IsSelectableObject. UcOI below
				// still receives the whole set.
				foreach (FI6j obj in mVap.CVkx<FI6j>(objects, new gVah<FI6j, bool>(IsSelectableObject)))
				{
					Editor.scMP(obj, false);
				}
				if (select)
				{
					Editor.UcOI(objects, null);
				}
			}

			/// <summary>
			/// An object qualifies when pcAb(obj, false, false) accepts it and its rI6S() is false.
			/// </summary>
			private bool IsSelectableObject(FI6j obj)
			{
				return Editor.pcAb(obj, false, false) && !obj.rI6S();
			}
		}

		/// <summary>
		/// Event data that carries a single Edit flag, which is false until set.
		/// </summary>
		public class VVTi : EventArgs
		{
			private bool edit;

			public bool Edit
			{
				get
				{
					return edit;
				}
				set
				{
					edit = value;
				}
			}

			public VVTi()
			{
				dLvA.DLvO.MTTr();
			}
		}

		/// <summary>
		/// Two eOn7 values whose Id both equal eOn7.bOeu count as equal whatever else they hold.
		/// Any other pair is decided by a.zORd(b).
		/// </summary>
		public class JVTG : IEqualityComparer<eOn7>
		{
			/// <summary>
			/// Id is read from both arguments, so a null argument throws NullReferenceException.
			/// </summary>
			public bool Equals(eOn7 a, eOn7 b)
			{
				if (a.Id == eOn7.bOeu && b.Id == eOn7.bOeu)
				{
					return true;
				}
				return a.zORd(b);
			}

			/// <summary>
			/// Hashing on Id alone gives every bOeu-id value the same hash, which the special case
			/// in Equals needs.
			/// </summary>
			public int GetHashCode(eOn7 obj)
			{
				return obj.Id.GetHashCode();
			}

			public JVTG()
			{
				dLvA.DLvO.MTTr();
			}
		}
	}
}
