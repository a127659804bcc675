using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;

namespace Lc1K
{
	public partial class Mc1u : WUWq.GridDefinition
	{
		/// <summary>
		/// The returned scope runs the announcement only when it is disposed, so the changes made
		/// inside a using block go into the undo entry a.
		/// </summary>
		public IDisposable wcMU(R1w1.D1wy a, bool b = true)
		{
			return new YVS5.dVSP(new rVaK.dVau(() =>
			{

				if (b)
				{
					// Save the old focus so that we can set it back when plugin is finished
					xcSS.tcSZ previous = this.Action;
					// The undo entry is announced first, then the earlier action is restored, so
					// the earlier action stays current afterwards.
					this.rcTn(new xcSS.tcSZ(new uxqV.uVq2(this, a, 0, null)));
					// Must set focus after announcing the undo is logged so that tooltips are not cleared before they are shown
					if (previous != null)
						this.rcTn(previous);
				}
				else
				{
					// Without b, the undo entry is announced and remains the current action.
					this.rcTn(new xcSS.tcSZ(new uxqV.uVq2(this, a, 0, null)));
				}

			}), null);
		}

		/// <summary>
		/// For usage: Use 'using' block or call 'Dispose'.
		/// </summary>
		public IDisposable ecMO()
		{
			Quaratia.UI.Controls.ControlHost source = this.Hcsj();
			return source != null ? source.BeginUpdate() : null;
		}

		private void xcMA(object a, R1w1.D1wy.m1lL b)
		{
			B12G.C123.u12S(b.Message);
		}

		/// <summary>
		/// Deletes all selected objects.
		/// </summary>
		public bool Delete(bool allAdaptiveViews = false, System.Collections.Generic.IEnumerable<eI6b.FI6j> objects = null)
		{
			// Do nothing if design mode is disabled
			if (this.wc9o())
				return false;

			// If editing within an AIP skip recursive deletion and allow Delete implementation to handle AIP logic.
			foreach (xcSS.tcSZ item in Eci8)
			{
				// An active action that handles the delete itself ends here and reports success,
				// and the default deletion below never runs.
				if (item.jLaC() && item.Delete())
					return true;
			}

			// Redirect none named parameters
			objects = eVaz.mVap.lVD1(objects ?? Selection);
			// If there's nothing to delete just abort
			if (eVaz.mVap.IsEmpty(objects))
				return false;

			// We are deleting a dynamic panel in all state mode so get out of that mode
			if (eVaz.mVap.EV7h(objects, out Quaratia.DocumentModel.Objects.DynamicPanel panel) && panel == zcbQ())
			{
				// Leave all-states mode before the panel is removed, so the canvas does not stay
				// in a mode for a panel that no longer exists.
				panel.InAllStatesMode = false;
				this.PcL9(false);
			}

			// When either check holds for the objects, WcM4 is called instead of filtering out
			// locked items, so objects stays unfiltered.
			if (eIpl.DiagramObjectExtensions.AllLocked(objects, false) || eIpl.DiagramObjectExtensions.AllUnlocked(objects, false))
			{
				WcM4(false, true);
			}
			else
			{
				// Check that selection doesn't contain any locked items and announce if any are found.
				this.ncMp(eIpl.DiagramObjectExtensions.Locked(objects, false), false, true);
				// Remove the locked items from the selection before performing the main Action.
				// Otherwise undo will break ReferenceDiagramObjects.
				objects = eIpl.DiagramObjectExtensions.Unlocked(objects, false);
			}

			if (this.Client.hLn7().EditAllAdaptive || allAdaptiveViews)
			{
				// With adaptive editing on, or when asked for all adaptive views, one undoable
				// action removes everything, including the items in adaptive views.
				this.ycM1(this.hcMq(objects, true, RetainAnn.None), true);
			}
			else
			{
				// Only objects whose diagram is adaptive; an empty list sends everything down the
				// plain removal path.
				System.Collections.Generic.List<eI6b.FI6j> list = eVaz.mVap.lVD1(eVaz.mVap.CVkx<eI6b.FI6j>(objects, (eI6b.FI6j item) => item.Diagram.IsAdaptive));

				if (eVaz.mVap.yV7Q(list))
				{
					// If we are deleting objects that are in adaptive views we need to explicitly remove these adaptive views from the model
					this.ycM1(this.hcMq(list, true, RetainAnn.None), true);
					using (R1w1.D1wy.o1wA())	// Hide annotations, otherwise adding an annotation and deleting it (e.g. via function node) could crash.
						Client.PHG().KBA(eIpl.DiagramObjectExtensions.ExceptObjects<eI6b.FI6j>(objects, list));
				}
				else
					Client.PHG().KBA(objects);
			}

			// Tell everyone that the Selection is no longer valid
			this.OcFR(null);
			// After a delete that passes every check, the method returns true even when locked
			// items were filtered out and little was removed.
			return true;
		}

		public bool Limbo()
		{
			if (!StyleSupport.CapabilityExtensions.Limbo(this.Client.Capabilities))
				return false;

			List<eI6b.FI6j> list = eVaz.mVap.lVD1<eI6b.FI6j>(this.Selection);
			// The capability check and the list copy come before the design-mode check, so a
			// missing capability returns false first.
			if (this.wc9o())
				return false;
			if (eVaz.mVap.owv(list))
				return false;

			// This follows the same locked-item handling as Delete, so undo sees the same filtered
			// set.
			if (eIpl.DiagramObjectExtensions.AllLocked(list, false) || eIpl.DiagramObjectExtensions.AllUnlocked(list, false))
			{
				this.WcM4(false, true);
			}
			else
			{
				this.ncMp(eIpl.DiagramObjectExtensions.Locked(list, false), false, true);
				list = eVaz.mVap.lVD1<eI6b.FI6j>(eIpl.DiagramObjectExtensions.Unlocked(list, false));
			}

			((Aj4.mj5)this.Client.OLnh()).KBA(list);
			return true;
		}

		private R1w1.D1wy tcMM(eI6b.FI6j a, RetainAnn b)
		{
			// Wraps a single object in a sequence and passes false for b, so it skips the OIzd
			// step that hcMq applies by default.
			return this.hcMq(eVaz.mVap.yVDZ<eI6b.FI6j>(a), false, b);
		}

		internal R1w1.D1wy hcMq(IEnumerable<eI6b.FI6j> a, bool b = true, RetainAnn c = RetainAnn.None)
		{
			System.Collections.Generic.IEnumerable<eI6b.FI6j> d;
			if (!b)
			{
				d = a;
			}
			else
			{
				// Only when b is true do the objects go through OIzd before the action is built;
				// with false they are used as given.
				d = eIpl.DiagramObjectExtensions.FlattenLayers(a, true);
			}
			return s1G4.ObjectsEditAction.CreateDeleteAction(d, c);
		}

		public bool SelectSimilar()
		{
			// Uses one item from the selection as the pattern, and an empty selection returns
			// false.
			eI6b.FI6j item = eVaz.mVap.WV7Y<eI6b.FI6j>(this.Selection);
			if (item == null)
				return false;

			Mc1u.ta filter = new Mc1u.ta();
			// Items match on StyleTypeName, so every object sharing that style type is selected.
			filter.type = item.StyleTypeName;
			this.ncMp(eVaz.mVap.CVkx<eI6b.FI6j>(DiagramObjects, new LVaf.gVah<eI6b.FI6j, bool>(filter.few)), false, true);
			return true;
		}


		public void HcML()
		{
			global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.SendInspectorImages(this.Selection, Quaratia.DocumentModel.Objects.ImageBox.ryCw(), false);
		}

		public void ucMF()
		{
			cyNs.RenderContext image = Quaratia.DocumentModel.Objects.ImageBox.ryCw();
			((oM1j.fM1T)image.GetRenderModel()).cM1Q((NA5v.GA5f)this.Diagram.Bounds);

			// Assigning the diagram bounds first sets the area that pcUx draws into while the
			// scope is open.
			using (IDisposable scope = eAZd.PAZt.iAZm(image.GetRenderModel(), this.Gcih, double.NaN, double.NaN))
			{
				this.pcUx(image.GetRenderModel());
			}
			global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.SendInspectorImages(Diagram.DiagramObjects, image, true);
		}

		public void CombineToImage(bool svg)
		{
			HIz6.TopLevelObjectList selection = this.Selection;
			// Collect the objects before the image is built, because that builder also returns the
			// container actions that have to be undone.
			List<eI6b.FI6j> objects = eVaz.mVap.lVD1<eI6b.FI6j>(eIpl.DiagramObjectExtensions.Descendants(selection, true, true, true, true, false, false, null));
			SIDp.xID2 diagram = eIpl.DiagramObjectExtensions.FirstDiagram(selection);
			// Create the actual compound image
			Quaratia.DocumentModel.Objects.ImageBox image = Quaratia.DocumentModel.Objects.ImageBox.JyCB(diagram, objects, selection, svg, out List<R1w1.D1wy> compoundContainerPanelActions);
			List<R1w1.D1wy> actions = new List<R1w1.D1wy>();
			// The order of actions is: remove the selection (keeping all annotations), add the
			// image, place it, then apply the container-panel actions.
			actions.Add(this.hcMq(selection, true, RetainAnn.All));
			actions.Add(EcqF(image, diagram.TIRu(), global::Quaratia.Geometry.Vector2D.Zero, null));
			actions.Add(I1vw.K1vE.c1vt(diagram, image, eVaz.mVap.First<eI6b.FI6j>(Selection).eI4e()));
			actions.AddRange(compoundContainerPanelActions);

			ycM1(new v1Gq.CompositeEdit(actions), true);
		}

		[System.Runtime.CompilerServices.SpecialName]
		internal IEnumerable<eI6b.FI6j> NcTt()
		{
			// Inside Jcj6 only its items are candidates; otherwise Ic9s supplies them.
			if (Jcj6() != null)
				return Jcj6().ALRX(false);
			return Ic9s();
		}

		public bool SelectAll()
		{
			if (wc9o())
				return false;

			vcX9.pcXs editor = McTM() as vcX9.pcXs;
			// Inside a text editor, select-all acts on the editor item and the diagram selection
			// is left unchanged.
			if (editor != null)
			{
				sc0H.Yc09 item = editor.fcXv();
				if (item != null)
					item.hcWq();
				return true;
			}

			if (!Bcum.mcud.Select(McTM()))
				McTM().TcuS();
			ncMp(NcTt(), false, true);
			return true;
		}

		public void SelectAllBelow()
		{
			ncMp(eVaz.mVap.CVkx<eI6b.FI6j>(NcTt(), new LVaf.gVah<eI6b.FI6j, bool>(wcFX)), false, true);
		}

		public void SelectAllAbove()
		{
			ncMp(eVaz.mVap.CVkx<eI6b.FI6j>(NcTt(), new LVaf.gVah<eI6b.FI6j, bool>(UcFZ)), false, true);
		}

		public bool Group()
		{
			return wcMj(new Action(ucMs), false);
		}

		public void ucMs()
		{
			Mc1u.td state = new Mc1u.td();
			List<eI6b.FI6j> list = eVaz.mVap.lVD1<eI6b.FI6j>(Selection);
			// Record the deep selection and the per-view styles before anything moves, so fey can
			// restore them when the compound action is undone or redone.
			state.selectionDeep = rcAT(true);
			SIDp.xID2 oldDiagram = eIpl.DiagramObjectExtensions.CommonDiagram(Selection);
			Quaratia.DocumentModel.Objects.Layer oldDefaultLayer = eIpl.DiagramObjectExtensions.CommonLayer(Selection);
			state.viewToObjectsToStyles = new Dictionary<COnD.eOn7, IDictionary<eI6b.FI6j, UO8i.zO8b>>();
			lyUF.QyUL.yyUT(oldDiagram, new bVak.tVal<COnD.eOn7>(state.fex), true, false);
			state.newLayer = new Quaratia.DocumentModel.Objects.Layer(oldDiagram.FORD());

			List<R1w1.D1wy> actions = new List<R1w1.D1wy>();
			// The new layer is added before any moves, so every move action has a target that
			// already exists.
			actions.Add(EcqF(state.newLayer, oldDefaultLayer, default(global::Quaratia.Geometry.Vector2D), null));

			// Objects are moved one source layer at a time, so each move records the layer it came
			// from.
			foreach (sVPy.lVPc<Quaratia.DocumentModel.Objects.Layer, eI6b.FI6j> layerGroup in eIpl.DiagramObjectExtensions.GroupByLayer(list))
			{
				Quaratia.DocumentModel.Objects.Layer layer = layerGroup.Key;
				IEnumerable<eI6b.FI6j> members = layerGroup.Group;
				actions.Add(new R1nc.A1nN(oldDiagram, members, state.newLayer, layer, null, false, true));
			}

			ycM1(new B1tz.R1tp(oldDiagram, new bVak.tVal<COnD.eOn7>(state.fey), actions), true);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool IcTm()
		{
			return eVaz.mVap.yV7Q<Quaratia.DocumentModel.Objects.Layer>(eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.Layer>(Selection));
		}

		public void HcM9()
		{
			// lcOT runs first, then each selected layer is turned into one move action and all of
			// them go in as a single undoable step.
			lcOT();
			ycM1(new v1Gq.CompositeEdit(eVaz.mVap.Select<Quaratia.DocumentModel.Objects.Layer, R1nc.A1nN>(eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.Layer>(Selection), new LVaf.gVah<Quaratia.DocumentModel.Objects.Layer, R1nc.A1nN>(ucFS))), true);
		}

		/// <summary>
		/// Completely locks all reference diagram objects, preventing interaction of any kind
		/// </summary>
		public void tcMH()
		{
			IEnumerable<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> references = eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(Selection);
			List<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> d = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(eVaz.mVap.CVkx<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(references, new LVaf.gVah<Quaratia.DocumentModel.Objects.ReferenceDiagramObject, bool>(Mc1u.sh.eyr.fbw)));
			IDisposable a;
			// The changes inside the block are recorded as one undo entry, which is announced when
			// the block closes.
			using (a = this.wcMU(new F1oD.v1o7(d), true))
			{
				foreach (Quaratia.DocumentModel.Objects.ReferenceDiagramObject r in d)
				{
					r.IsLocked = true;
					r.IsBackground = true;
					// Locked references are also made background objects, which blocks any
					// interaction with them.
					r.BI6D(global::Quaratia.Geometry.Vector2D.Zero, true, true);
				}
			}
		}

		/// <summary>
		/// Unlocks all reference diagram objects, allowing full interaction
		/// </summary>
		public void FcMT()
		{
			IEnumerable<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> references = eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(Selection);
			List<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> c = eVaz.mVap.lVD1<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(eVaz.mVap.CVkx<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(references, new LVaf.gVah<Quaratia.DocumentModel.Objects.ReferenceDiagramObject, bool>(Mc1u.sh.eyr.fbx)));
			System.IDisposable a;
			using (a = this.wcMU(new F1oD.v1o7(c), true))
			{
				foreach (Quaratia.DocumentModel.Objects.ReferenceDiagramObject r in c)
				{
					r.IsLocked = false;
					r.IsBackground = false;
				}
			}
		}

		/// <summary>
		/// Creates a new master.
		/// </summary>
		public bool CreateMaster()
		{
			return this.wcMj(() => ecMb(), false);
		}

		private bool wcMj(Action a, bool b)
		{
			vcX9.pcXs editor = McTM() as vcX9.pcXs;
			if (editor != null)
				editor.jcXi(false);
			else if (Bcum.mcud.ecue(McTM()))
				AcAC();

			lcOT();

			// An empty selection returns false and never runs a.
			bool result = eVaz.mVap.yV7Q<eI6b.FI6j>(Selection);
			if (!b && result)
				result = !eIpl.DiagramObjectExtensions.SpansMultipleDiagrams(Selection);

			if (result)
				a();
			return result;
		}
	}
}
