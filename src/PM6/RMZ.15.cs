/*
 * Implements editor commands that act on the current selection. Reference objects and dynamic
 * panels are replaced by plain copies of the objects they contain. Vector shapes are combined with
 * boolean path operations, split into separate shapes, or converted to vector form. Each command
 * reads Selection, or a list it is given, builds edit objects and submits them through mMUh. In
 * the two copying paths, JMS6 and M0Wx produce copies plus an old-to-new object map, and the tMUK
 * callback later uses that map per view to reapply saved styles or restore rectangles. xMUQ runs
 * BreakAwayState and then TMU1, on lists it captures first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace PM6
{
	public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
	{
		/// <summary>
		/// Replaces each reference object with copies of the objects on the page it refers to. The
		/// copies take the reference's container, position and index, and the reference's text and
		/// image overrides are applied to them before one DynamicPanelUpdateEdit is submitted per
		/// reference.
		/// </summary>
		public void TMU1(
			List<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> list = null
			)
		{
			iMSx();
			List<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> list2;
			// A null list means "use the reference objects in the current selection".
			if (list is not null)
			{
				list2 = list;
			}
			else
			{
				list2 = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(Selection));
			}
			foreach (Quaratia.DocumentModel.Objects.ReferenceDiagramObject current in list2)
			{
				// References with a bad master or no diagram objects produce no edit and are
				// skipped.
				if (current.IsNullOrBadMaster || current.DiagramObjects.IsEmpty())
				{
					continue;
				}
				pJE.tJh tJh = current.M0TD();
				// Looks up the referred page by package id and page type name; the cast assumes
				// the result is an SFf.
				yFn.SFf sFf = (yFn.SFf)Client.PCAU().a0d8(current.ReferredPackageId, current.ReferredPage.TypeName);
				var diagram = sFf.Diagram;
				Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToObjectsToStyles = new Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>>(new MWM());
				// Creates one empty style map per view of the referred diagram, keyed through the
				// MWM comparer. Image overrides below only touch maps that already contain the old
				// object, and tMUK reads these maps by view.
				RFO.SF0.V0xE(diagram, (Jm8.Pma view) => {
					Dictionary<YJv.oJ2, HxxX.lxxp> dictionary = new Dictionary<YJv.oJ2, HxxX.lxxp>();
					viewToObjectsToStyles[view] = dictionary;
				}, true, false);
				// The Guid array from JMS6 is not used afterwards; only the returned diagram and
				// annotation fragment are.
				gYu.LYq lYq = this.JMS6(diagram, diagram.DiagramObjects, false, out System.Guid[] array, true, true);
				Dictionary<YJv.oJ2, YJv.oJ2> oldToNew = new Dictionary<YJv.oJ2, YJv.oJ2>();
				// keepGuids is false here, so the copies get new identities, whereas
				// BreakAwayState copies with keepGuids true. oldToNew is filled by this call, so
				// it must come before the NTpp and Copy calls that read it.
				List<YJv.oJ2> dmObjects = Wgh.zgc.ITqD<YJv.oJ2>(lYq.Diagram.DiagramObjects.M0Wx(tJh.Vmsi(), oldToNew, keepGuids: false));
				// The map derived by NTpp is the one the override loop and tMUK use to go from an
				// old object to its copy.
				Dictionary<YJv.oJ2, YJv.oJ2> oldToNewDeep = NJe.DJK.NTpp(oldToNew);
				yFn.SFf sFf3 = (yFn.SFf)Client.cCAx().qCEh();
				// Each view of sFf3 is paired with the reference's master view for it, so tMUK
				// applies the styles stored under the master view when it is called for a parent
				// view.
				Dictionary<Jm8.Pma, Jm8.Pma> parentToMasterView = new Dictionary<Jm8.Pma, Jm8.Pma>();
				foreach (Jm8.Pma value in RFO.SF0.J0xZ(sFf3))
				{
					parentToMasterView[value] = current.GetMasterViewForParentView(value);
				}
				NJe.DJK annotations = lYq.AnnTreeFrag.Copy(oldToNew, tJh.Vmsi());
				global::Geometry.Vector2D vxqL = current.W0Tq();
				// Each override key is a sub-path. Every old object that AZkJ matches against that
				// path gets the override on its copy: text only when the override text is
				// non-empty, image only when the copy is an ImageBox or TextRectObject.
				foreach (KeyValuePair<CF6.oFZ, Quaratia.DocumentModel.Objects.MasterOverrides> current2 in current.ObjectOverrides)
				{
					CF6.oFZ subPath = current2.Key;
					Quaratia.DocumentModel.Objects.MasterOverrides value2 = current2.Value;
					foreach (YJv.oJ2 current3 in Wgh.zgc.bTuF<YJv.oJ2>(oldToNewDeep.Keys, (YJv.oJ2 key) => CF6.oFZ.AZkJ(subPath, key)))
					{
						YJv.oJ2 pobj = oldToNewDeep[current3];
						if (!global::MelsaVan.StringExtensions.IsEmpty(value2.Text))
						{
							pobj.Text = value2.Text;
						}
						BmV.ImageAsset rmP = value2.Image;
						if (!rmP.IsEmpty())
						{
							if (pobj is Quaratia.DocumentModel.Objects.ImageBox || pobj is Quaratia.DocumentModel.Objects.TextRectObject)
							{
								foreach (KeyValuePair<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> current4 in viewToObjectsToStyles)
								{
									IDictionary<YJv.oJ2, HxxX.lxxp> value3 = current4.Value;
									if (value3.ContainsKey(current3))
									{
										value3[current3].Image = value2.Image;
									}
								}
							}
						}
					}
				}
				// The nested edits are passed in this order: sMU0 on the reference with no
				// annotations retained, NMYB placing the copies at the reference's X0TH and W0Tq
				// values, the inner-link annotation edit, and vv0n inserting at the reference's
				// U0TJ index.
				mMUh(new DynamicPanelEdits.DynamicPanelUpdateEdit(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.DynamicPanel>(dmObjects), tJh, (Jm8.Pma view) => tMUK(viewToObjectsToStyles, view, oldToNewDeep, parentToMasterView), new global::MelsaVanLib.Edits.CommandEditBase[]
				{
					sMU0(current, Quaratia.DocumentModel.RetainAnn.None),
					NMYB(dmObjects, current.X0TH(), vxqL, null, keepOffset: false),
					lcK.ScS.ForInnerLink(tJh, annotations, null),
					wEP.uEl.vv0n(tJh, dmObjects, current.U0TJ())
				}), true);
				// Runs on the referred page only after the edit for this reference has been
				// submitted.
				sFf.d0xY();
			}
		}

		/// <summary>
		/// Per-view callback for DynamicPanelUpdateEdit. a maps view to (old object to styles), b
		/// is the view, c maps old objects to copies, and d maps a view to the view whose styles
		/// should be read. When d is given, the styles are applied to each copy for view b. When d
		/// is null, the copies' rectangles are restored instead.
		/// </summary>
		private static void tMUK(IDictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> a, object b, Dictionary<YJv.oJ2, YJv.oJ2> c, Dictionary<Jm8.Pma, Jm8.Pma> d)
		{
			Dictionary<YJv.oJ2, YJv.oJ2> oldToNew = c;
			Jm8.Pma key;
			if (d != null)
			{
				// Indexing d throws KeyNotFoundException for a view not in d, so d must hold every
				// view the edit calls back with. TMU1 fills it from sFf3's views for this reason.
				key = d[(Jm8.Pma)b];
			}
			else
			{
				key = (Jm8.Pma)b;
			}
			Jm8.Pma key2 = key;
			if (key2 == null)
			{
				// A null mapped view falls back to wxsG.ixs8.DmvG, so a must hold an entry for
				// that view as well.
				key2 = wxsG.ixs8.DmvG;
			}
			foreach (KeyValuePair<YJv.oJ2, HxxX.lxxp> current in a[key2])
			{
				// Every object in the style map must have a copy in c, or the lookup throws.
				YJv.oJ2 oJ = oldToNew[current.Key];
				HxxX.lxxp newStyles = current.Value;
				// A background source object yields a copy that is not a background.
				if (current.Key.IsBackground)
				{
					oJ.IsBackground = false;
				}
				if (d != null)
				{
					// After new styles are applied, text rectangles recompute their bounds.
					oJ.B0Mq(newStyles, (Jm8.Pma)b);
					if (oJ is Quaratia.DocumentModel.Objects.TextRectObject textRectObject)
					{
						textRectObject.UpdateRect(true);
					}
				}
			}
			if (d == null)
			{
				// Rectangles are restored for view b with a zero offset, mapping each old object
				// to its copy through c.
				RestoreObjectRects((YJv.oJ2 oldObj) => oldToNew[oldObj], a[key2], b, global::Geometry.Vector2D.Zero);
			}
		}

		/// <summary>
		/// Both lists are taken from Selection before any edit, so TMU1 works on the references
		/// originally selected and not on whatever Selection holds after BreakAwayState.
		/// </summary>
		public void xMUQ()
		{
			List<Quaratia.DocumentModel.Objects.DynamicPanel> panels = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.DynamicPanel>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.DynamicPanel>(Selection));
			List<Quaratia.DocumentModel.Objects.ReferenceDiagramObject> list = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.ReferenceDiagramObject>(Selection));
			BreakAwayState(panels);
			TMU1(list);
		}

		/// <summary>
		/// Turns each dynamic panel's current state into standalone copies of its objects. A panel
		/// with more than one state is kept, and its first state is dropped. A panel with a single
		/// state is removed.
		/// </summary>
		public void BreakAwayState(
			List<Quaratia.DocumentModel.Objects.DynamicPanel> panels = null
			)
		{
			iMSx();
			List<Quaratia.DocumentModel.Objects.DynamicPanel> list;
			// A null list means "use the dynamic panels in the current selection".
			if (panels is not null)
			{
				list = panels;
			}
			else
			{
				list = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.DynamicPanel>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.DynamicPanel>(Selection));
			}
			foreach (Quaratia.DocumentModel.Objects.DynamicPanel current in list)
			{
				pJE.tJh tJh = current.M0TD();
				var diagram = current.CurrentPanelDiagram;
				Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>> viewToObjectsToStyles = new Dictionary<Jm8.Pma, IDictionary<YJv.oJ2, HxxX.lxxp>>();
				RFO.SF0.V0xE(diagram, (Jm8.Pma view) => {
					Dictionary<YJv.oJ2, HxxX.lxxp> value = new Dictionary<YJv.oJ2, HxxX.lxxp>();
					viewToObjectsToStyles[view] = value;
				}, true, false);
				gYu.LYq lYq = this.JMS6(diagram, diagram.DiagramObjects, false, out System.Guid[] array, true, true);
				Dictionary<YJv.oJ2, YJv.oJ2> oldToNew = new Dictionary<YJv.oJ2, YJv.oJ2>();
				// keepGuids is true, so the copies keep the identities of the objects in the panel
				// state.
				List<YJv.oJ2> list3 = Wgh.zgc.ITqD<YJv.oJ2>(lYq.Diagram.DiagramObjects.M0Wx(tJh.Vmsi(), oldToNew, keepGuids: true));
				// With two or more states, the panel is rebuilt from its states after the first,
				// each paired with its name. Otherwise sMU0 applies to the panel with
				// RetainAnn.Children.
				global::MelsaVanLib.Edits.CommandEditBase lcP = ((current.NumberOfPanelStates <= 1) ? sMU0(current, Quaratia.DocumentModel.RetainAnn.Children) : new Quaratia.DocumentModel.Objects.DynamicPanelStatesEdit(current, current.Name, Wgh.zgc.ITqD<ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>>(Wgh.zgc.Select<global::Quaratia.Diagram.Interface.PanelState, ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>>(Wgh.zgc.fTqz<global::Quaratia.Diagram.Interface.PanelState>(current.PanelStates, 1), (global::Quaratia.Diagram.Interface.PanelState ps) => new ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>(ps.Name, ps))), true));
				global::MelsaVanLib.Edits.CommandEditBase iO = lcP;
				// The copies go just after a panel that stays, and into its own index when it is
				// removed. For example, with U0TJ() = 3, a three-state panel gives index 4 and a
				// one-state panel gives 3.
				int num = ((current.NumberOfPanelStates > 1) ? (current.U0TJ() + 1) : current.U0TJ());
				int num2 = num;
				// d is null in this callback, so tMUK restores rectangles rather than applying
				// master-view styles.
				mMUh(new DynamicPanelEdits.DynamicPanelUpdateEdit(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.DynamicPanel>(list3), tJh, (Jm8.Pma view) => tMUK(viewToObjectsToStyles, view, oldToNew, null), new global::MelsaVanLib.Edits.CommandEditBase[]
				{
					iO,
					NMYB(list3, current.X0TH(), current.W0Tq(), null, keepOffset: false),
					wEP.uEl.vv0n(tJh, list3, num2)
				}), true);
			}
			// Runs once after all panels have been processed, not once per panel.
			bMpi().dyTD();
		}

		public void UnionShapes()
		{
			EMUG(rx7U.Jx7X.emLo);
		}

		public void IntersectionShapes()
		{
			EMUG(rx7U.Jx7X.Intersection);
		}

		/// <summary>
		/// The base shape (fewest outer curves) keeps what the other shapes do not cover.
		/// </summary>
		public void DifferenceShapes()
		{
			EMUG(rx7U.Jx7X.YmLj);
		}

		/// <summary>
		/// Exclusive or: keeps what only one side covers (the readable twin's XorShapes, build B's
		/// HQ4.dGv7).
		/// </summary>
		public void vMU8()
		{
			EMUG(rx7U.Jx7X.Smz0);
		}

		/// <summary>
		/// Combines the selected vector shapes, including those inside layers, with selectionFunc.
		/// Shapes are ordered by outer curve count; the first is the base that receives the result,
		/// and all others are deleted.
		/// </summary>
		private void EMUG(Func<List<List<CxA6.lxAZ>>, List<List<CxA6.lxAZ>>, List<List<CxA6.lxAZ>>> selectionFunc)
		{
			iMSx();
			IEnumerable<Quaratia.DocumentModel.Objects.VectorShape> enumerable = Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.VectorShape>(LJz.DiagramObjectExtensions.FlattenLayers(Selection, false));
			List<Quaratia.DocumentModel.Objects.VectorShape> ordered = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.VectorShape>(Wgh.zgc.XTqv<Quaratia.DocumentModel.Objects.VectorShape, int>(enumerable, (Quaratia.DocumentModel.Objects.VectorShape x) => x.OuterCurveCount()));
			List<Quaratia.DocumentModel.Objects.VectorShape> results = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.VectorShape>(Wgh.zgc.fTqz<Quaratia.DocumentModel.Objects.VectorShape>(ordered, 1));
			List<List<List<CxA6.lxAZ>>> partsToCombine = Wgh.zgc.ITqD<List<List<CxA6.lxAZ>>>(Wgh.zgc.Select<Quaratia.DocumentModel.Objects.VectorShape, List<List<CxA6.lxAZ>>>(results, (Quaratia.DocumentModel.Objects.VectorShape x) => x.MultipleControlPoints(0.0)));
			Quaratia.DocumentModel.Objects.VectorShape vector2 = Wgh.zgc.First<Quaratia.DocumentModel.Objects.VectorShape>(ordered);
			int[] array = Array.Empty<int>();
			// The sorted point counts of the base's curves are recorded only when there are other
			// shapes and the base has no open curves. They are used later to detect an operation
			// that changed nothing.
			if (!Wgh.zgc.PTqx<Quaratia.DocumentModel.Objects.VectorShape>(results) && !vector2.CustomHasOpenCurves())
			{
				array = Wgh.zgc.vTqL<int>(Wgh.zgc.XTqv<int, int>(Wgh.zgc.Select<List<CxA6.lxAZ>, int>(vector2.MultipleControlPoints(0.0), (List<CxA6.lxAZ> cps) => cps.Count), (int x) => x));
			}
			List<List<CxA6.lxAZ>> list = rx7U.Jx7X.GmL0(vector2.WorldBezierCurves(0.0, false, false));
			// An empty base path means the base will be deleted.
			bool flag = !Wgh.zgc.PTqx<List<CxA6.lxAZ>>(list);
			foreach (List<List<CxA6.lxAZ>> current in partsToCombine)
			{
				list = selectionFunc(list, current);
				// When the check on the running result fails, combining stops and the result is
				// treated like an empty one.
				if (!Wgh.zgc.tTqa<List<CxA6.lxAZ>>(list))
				{
					flag = true;
					break;
				}
			}
			if (flag)
			{
				// A null path tells QMUl to delete the base as well.
				list = null;
			}
			bool flag2 = true;
			if (!Wgh.zgc.PTqx<Quaratia.DocumentModel.Objects.VectorShape>(results) && vector2.Shape == Quaratia.Platform.Shape.Vector)
			{
				// The sorted per-curve point counts of the result are compared with those of the
				// base. For example, base [4, 7] and result [4, 7] clear flag2, so no edit is
				// made; a result of [4, 9] or [4, 7, 5] still edits.
				int[] array2 = Wgh.zgc.vTqL<int>(Wgh.zgc.XTqv<int, int>(Wgh.zgc.Select<List<CxA6.lxAZ>, int>(list, (List<CxA6.lxAZ> cps) => cps.Count), (int x) => x));
				int num = Wgh.zgc.Count<int>(array2);
				if (Wgh.zgc.Count<int>(array) == num)
				{
					flag2 = false;
					for (int i = 0; i < num; i++)
					{
						if (array[i] != array2[i])
						{
							flag2 = true;
						}
					}
				}
			}
			if (flag2)
			{
				QMUl(results, list, vector2);
			}
		}

		/// <summary>
		/// Splits each selected vector shape into one shape per further curve. Nothing happens
		/// unless the WTqi check on the selection, about having more than one world point list,
		/// passes.
		/// </summary>
		public void wMUE()
		{
			iMSx();
			List<Quaratia.DocumentModel.Objects.VectorShape> source = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.VectorShape>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.VectorShape>(Selection));
			if (!Wgh.zgc.WTqi<Quaratia.DocumentModel.Objects.VectorShape>(source, (Quaratia.DocumentModel.Objects.VectorShape x) => Wgh.zgc.PTqx<List<CxA6.lxAZ>>(Wgh.zgc.fTqz<List<CxA6.lxAZ>>(x.WorldPoints(), 1))))
			{
				return;
			}
			List<global::MelsaVanLib.Edits.CommandEditBase> list = new List<global::MelsaVanLib.Edits.CommandEditBase>(Wgh.zgc.ATqM<Quaratia.DocumentModel.Objects.VectorShape, global::MelsaVanLib.Edits.CommandEditBase>(source, GMUI, false));
			if (Wgh.zgc.PTqx<global::MelsaVanLib.Edits.CommandEditBase>(list))
			{
				mMUh(new gcD.wce(list), true);
			}
		}

		/// <summary>
		/// Builds the edits that split one shape. The shape keeps only its first point list. Each
		/// further list with exactly four points becomes a new vector shape placed after it, at
		/// index U0TJ() + 1 and with a zero offset. Lists with any other count are not carried
		/// over.
		/// </summary>
		private IEnumerable<global::MelsaVanLib.Edits.CommandEditBase> GMUI(Quaratia.DocumentModel.Objects.VectorShape a)
		{
			pJE.tJh tJh = a.M0TD();
			List<List<CxA6.lxAZ>> aCubeAndQuadPoints = Wgh.zgc.ITqD<List<CxA6.lxAZ>>(a.WorldPoints());
			if (!Wgh.zgc.PTqx<List<CxA6.lxAZ>>(aCubeAndQuadPoints))
			{
				return new List<global::MelsaVanLib.Edits.CommandEditBase>();
			}
			List<global::MelsaVanLib.Edits.CommandEditBase> list = new List<global::MelsaVanLib.Edits.CommandEditBase>();
			List<Quaratia.DocumentModel.Objects.VectorShape> list2 = new List<Quaratia.DocumentModel.Objects.VectorShape>();
			if (!G2e.a2K.Svac(a.Shape))
			{
				list.Add(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoShapeChange(a, Quaratia.Platform.Shape.Vector, shouldScaleAndRotate: false));
			}
			// Rotation is reset on the source before its point edit is built, and on each new
			// shape after its points are set.
			a.SetRotation(0.0, 0.0);
			list.Add(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoBezierPointsEdit(a, new List<List<CxA6.lxAZ>> { aCubeAndQuadPoints[0] }));
			foreach (List<CxA6.lxAZ> part in Wgh.zgc.fTqz<List<CxA6.lxAZ>>(aCubeAndQuadPoints, 1))
			{
				if (part.Count == 4)
				{
					Quaratia.DocumentModel.Objects.VectorShape vectorShape = new Quaratia.DocumentModel.Objects.VectorShape(a.M0TD().Vmsi(), Quaratia.Platform.Shape.Vector, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, preventLoc: true);
					vectorShape.SetLocSizeAndControlPoints(new List<List<CxA6.lxAZ>> { part }, clampToBoundingBox: false);
					// The new shape takes settings from the source via k0MV after its points are
					// placed.
					vectorShape.k0MV(a, zipPageChanged: false);
					list2.Add(vectorShape);
					vectorShape.SetRotation(0.0, 0.0);
				}
			}
			list.Add(NMYB(list2, a.X0TH(), default(global::Geometry.Vector2D), null, keepOffset: false));
			list.Add(wEP.uEl.vv0n(tJh, list2, a.U0TJ() + 1));
			return list;
		}

		/// <summary>
		/// Deletes every shape in vectors. A null hParts also deletes vectorToEdit. Otherwise
		/// vectorToEdit is converted to vector form if needed and its points are replaced with
		/// hParts. Everything is submitted as one composite edit, and the selection is reset to the
		/// edited shape when it survives.
		/// </summary>
		private void QMUl(IEnumerable<Quaratia.DocumentModel.Objects.VectorShape> vectors, List<List<CxA6.lxAZ>> hParts, Quaratia.DocumentModel.Objects.VectorShape vectorToEdit)
		{
			bool deleting = hParts == null;
			List<global::MelsaVanLib.Edits.CommandEditBase> list = Wgh.zgc.ITqD<global::MelsaVanLib.Edits.CommandEditBase>(Wgh.zgc.dTqw<global::MelsaVanLib.Edits.CommandEditBase>(Wgh.zgc.Select<Quaratia.DocumentModel.Objects.VectorShape, global::MelsaVanLib.Edits.CommandEditBase>(vectors, (Quaratia.DocumentModel.Objects.VectorShape vector) => uMYm(Wgh.zgc.WTqS<Quaratia.DocumentModel.Objects.VectorShape>(vector), vector.X0TH(), Quaratia.DocumentModel.RetainAnn.None))));
			if (deleting)
			{
				list.Add(uMYm(Wgh.zgc.WTqS<Quaratia.DocumentModel.Objects.VectorShape>(vectorToEdit), vectorToEdit.X0TH(), Quaratia.DocumentModel.RetainAnn.None));
			}
			else
			{
				if (!G2e.a2K.Svac(vectorToEdit.Shape))
				{
					list.Add(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoShapeChange(vectorToEdit, Quaratia.Platform.Shape.Vector, shouldScaleAndRotate: false));
				}
				list.Add(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoBezierPointsEdit(vectorToEdit, hParts));
			}
			mMUh(new gcD.wce(list), true);
			ClearSelection(false, false);
			if (hParts != null)
			{
				AddObjectToSelection(vectorToEdit);
			}
		}

		/// <summary>
		/// Converts every selected shape that fails the Svac check to vector form in one edit; with
		/// none, nothing is submitted.
		/// </summary>
		public void XMUZ()
		{
			iMSx();
			IEnumerable<Quaratia.DocumentModel.Objects.VectorShape> a = Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.VectorShape>(Selection);
			List<Quaratia.DocumentModel.Objects.VectorShape> list = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.VectorShape>(Wgh.zgc.bTuF<Quaratia.DocumentModel.Objects.VectorShape>(a, (Quaratia.DocumentModel.Objects.VectorShape x) => !G2e.a2K.Svac(x.Shape)));
			if (Wgh.zgc.PTqx<Quaratia.DocumentModel.Objects.VectorShape>(list))
			{
				mMUh(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoShapeChange(list, Quaratia.Platform.Shape.Vector, shouldScaleAndRotate: false), true);
			}
		}

		/// <summary>
		/// Applies updateOp to every selected vector shape in one composite edit. Any shapes not
		/// yet in vector form are converted first, because their shape-change edit is added ahead
		/// of the per-shape edits.
		/// </summary>
		private void vMUC(YgM.igb<Quaratia.DocumentModel.Objects.VectorShape, global::MelsaVanLib.Edits.CommandEditBase> updateOp)
		{
			iMSx();
			List<Quaratia.DocumentModel.Objects.VectorShape> a = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.VectorShape>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.VectorShape>(Selection));
			if (Wgh.zgc.PTqx<Quaratia.DocumentModel.Objects.VectorShape>(a))
			{
				gcD.wce wce = new gcD.wce(Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
				List<Quaratia.DocumentModel.Objects.VectorShape> list = Wgh.zgc.ITqD<Quaratia.DocumentModel.Objects.VectorShape>(Wgh.zgc.bTuF<Quaratia.DocumentModel.Objects.VectorShape>(a, (Quaratia.DocumentModel.Objects.VectorShape x) => !G2e.a2K.Svac(x.Shape)));
				if (Wgh.zgc.PTqx<Quaratia.DocumentModel.Objects.VectorShape>(list))
				{
					wce.Add(Quaratia.DocumentModel.Objects.VectorShapeEdit.DoShapeChange(list, Quaratia.Platform.Shape.Vector, shouldScaleAndRotate: false));
				}
				wce.Add(Wgh.zgc.ATuf<global::MelsaVanLib.Edits.CommandEditBase>(Wgh.zgc.Select<Quaratia.DocumentModel.Objects.VectorShape, global::MelsaVanLib.Edits.CommandEditBase>(a, updateOp)));
				mMUh(wce, true);
			}
		}
	}
}
