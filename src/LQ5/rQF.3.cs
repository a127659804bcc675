/*
 * Static command handlers act on the current Selection and the object returned by POIc().
 * Tree-node root display settings come from a dialog. Vector-shape path and boolean operations,
 * auto-fit toggles, corner rounding and style reset are handled here too. Changes are recorded
 * either as a yLB.CompositeEdit handed to fOYJ, or inside an oOY4 scope with a per-object QqGE
 * scope around each property write. The fields vOeh and wOeo hold the menu item and command group
 * built here.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace LQ5
{
	public abstract partial class rQF
	{
		/// <summary>
		/// Returns at once on an empty selection. A non-null target for which Selection.HgY8
		/// returns false is first passed to PGv3. After that the parameter is overwritten, so it
		/// plays no further part.
		/// </summary>
		public static void aOcl(object target)
		{
			if (Selection.IsEmpty())
				return;
			if (target != null)
			{
				if (!Selection.HgY8((FRF.sR1)target))
					POIc().PGv3((FRF.sR1)target, false, true);
			}
			// Only the first selected item seeds the dialog. If that item is not a TreeNodeObject,
			// nothing happens, even when later items are tree nodes.
			target = FHt.jHD.First<FRF.sR1>((IEnumerable<FRF.sR1>)Selection) as TreeNodeObject;
			if (target != null)
			{
				hs5.TreeControlPrefs dialog = new hs5.TreeControlPrefs(((TreeNodeObject)target).RootPlusImage, ((TreeNodeObject)target).RootMinusImage, ((TreeNodeObject)target).RootShowPlusMinus, ((TreeNodeObject)target).RootShowIcon);
				if (dialog.J7Nn() == AxDialogResult.OK)
				{
					// Starts empty and collects one edit per selected tree node, so all nodes
					// change in a single step. It is passed to fOYJ even if no edits were added.
					yLB.CompositeEdit edits = new yLB.CompositeEdit(Array.Empty<CL3.EditBase>());
					foreach (FRF.sR1 selected_item_flcg in Selection)
					{
						TreeNodeObject selected_node_tno = (object)selected_item_flcg as TreeNodeObject;
						if (selected_node_tno == null)
							continue;
						// Non-tree-node items are skipped. A null edit from GetEdit is also left
						// out of the composite.
						CL3.EditBase edit = RootTreeNodeEdit.GetEdit(selected_node_tno.RootNode, dialog.GetShowIcons(), dialog.GetExtraOption(), dialog.CollapsedImage, dialog.ExpandedImage);
						if (edit != null)
							edits.Add(edit);
					}
					fOYJ(edits);
				}
			}
		}

		public static erkJ.MenuItem AOEG()
		{
			return vOeh;
		}

		/// <summary>
		/// Casting throws if value is not an erkJ.MenuItem. Null passes through and clears vOeh.
		/// </summary>
		private static void SetCurrent(object value)
		{
			vOeh = (erkJ.MenuItem)value;
		}

		private static void OnShowWindow(object sender, object args)
		{
			// The window is opened at the cursor position, bound to POIc().
			WKu.JK6 what = new WKu.JK6(Client, false, true);
			what.cYRs(POIc());
			what.nYRE(StartupLocationMode.CursorPosition);
			what.Show();
		}

		/// <summary>
		/// source must be a Wrkl.irkj or the cast throws. The third entry uses the field kOeQ. Each
		/// call replaces the group held in wOeo.
		/// </summary>
		internal static void BuildCommandGroup(object source)
		{
			Vrk8.mrka group = new Vrk8.mrka(DfF.nf1.i2JE(fraD.xraI.qESJ(193348)));
			group.dcLr(new urkG.hrkq[]
			{
				new urkG.hrkq(((Wrkl.irkj)source).ccax(), DfF.nf1.i2JE(fraD.xraI.qESJ(62416)), null),
				new urkG.hrkq(((Wrkl.irkj)source).bcaU(), DfF.nf1.i2JE(fraD.xraI.qESJ(193404)), null),
				new urkG.hrkq(kOeQ, DfF.nf1.i2JE(fraD.xraI.qESJ(37436)), null)
			});
			wOeo = group;
		}

		private static void OnApplyToVectorShapes(object sender, object args)
		{
			ApplyToVectorShapes();
		}

		internal static void ApplyToVectorShapes()
		{
			fAG.eAq.Lj0i(POIc(), FHt.jHD.S2Eh<VectorShape>(Selection));
		}

		private static void OnFillWithLoremIpsum(object sender, object args)
		{
			List<CL3.EditBase> edits = new List<CL3.EditBase>();
			// Each VectorShape in the selection yields one text edit. All of them go into one
			// composite, so an empty selection commits an empty composite.
			foreach (VectorShape shape in FHt.jHD.S2Eh<VectorShape>(Selection))
			{
				P5x.t5b text = shape.FillWithLoremIpsum();
				edits.Add(oBY.zBi.hOdR(shape, text));
			}
			fOYJ(new yLB.CompositeEdit((IEnumerable<CL3.EditBase>)edits));
		}

		private static void OnUnion(object sender, object args)
		{
			POIc().UnionShapes();
		}

		private static void OnIntersection(object sender, object args)
		{
			POIc().IntersectionShapes();
		}

		private static void OnDifference(object sender, object args)
		{
			POIc().DifferenceShapes();
		}

		private static void OnBooleanOperation(object sender, object args)
		{
			POIc().dGv7();
		}

		private static void OnCombine(object sender, object args)
		{
			POIc().CombineShapes();
		}

		private static void OnPathOperation(object sender, object args)
		{
			POIc().XGpb();
		}

		private static void OnEditPoints(object sender, object args)
		{
			// When the current editor is an M0m.A0p, FORJ(false) is called and nothing else runs.
			// Otherwise point editing starts only if the c2eq check on VectorShape passes.
			M0m.A0p editor = (object)fOIu().CO3a() as M0m.A0p;
			if (editor != null)
			{
				editor.FORJ(false);
				return;
			}
			if (FHt.jHD.c2eq<VectorShape>(Selection))
				POIc().hGCx().fOS4.RORF(true, POIc());
		}

		private static void OnEnableOption(object sender, object args)
		{
			POIc().UGpz(true);
		}

		private static void OnDisableOption(object sender, object args)
		{
			POIc().UGpz(false);
		}

		private static void OnShapeCommand1(object sender, object args)
		{
			POIc().qGpt();
		}

		private static void OnAutoFitWidthChanged(object sender, object args)
		{
			// The sender must be a Quaratia.Commands.Command whose Value is a bool, or the cast throws. A null
			// name list is passed through to the lookup.
			XOcU(null, (bool)((Quaratia.Commands.Command)sender).Value);
		}

		/// <summary>
		/// Candidates come from rOYF(true), filtered by type and by names. The edit is built over
		/// the whole list before any change. Each AutoFitWidth write then runs inside its own QqGE
		/// scope within the oOY4 scope.
		/// </summary>
		public static void XOcU(ICollection<string> names, bool value)
		{
			List<VectorShape> shapes = FHt.jHD.c2ed<VectorShape>(CRj.LogicExtensions.OfTypeNames<VectorShape>(rOYF(true), names));
			FcR.acY edit = new FcR.acY((IEnumerable<FRF.sR1>)shapes);
			using (oOY4(edit))
			{
				foreach (VectorShape shape in shapes)
				{
					using (edit.QqGE(shape, true))
					{
						shape.AutoFitWidth = value;
					}
				}
			}
		}

		/// <summary>
		/// Works the same as XOcU, but for SelectionButton objects.
		/// </summary>
		public static void ROcQ(ICollection<string> names, bool value)
		{
			List<SelectionButton> buttons = FHt.jHD.c2ed<SelectionButton>(CRj.LogicExtensions.OfTypeNames<SelectionButton>(rOYF(true), names));
			FcR.acY edit = new FcR.acY((IEnumerable<FRF.sR1>)buttons);
			using (oOY4(edit))
			{
				foreach (SelectionButton button in buttons)
				{
					using (edit.QqGE(button, true))
					{
						button.AutoFitWidth = value;
					}
				}
			}
		}

		private static void OnAutoFitHeightChanged(object sender, object args)
		{
			wOch(null, (bool)((Quaratia.Commands.Command)sender).Value);
		}

		/// <summary>
		/// Works the same as XOcU, but sets AutoFitHeight.
		/// </summary>
		public static void wOch(ICollection<string> names, bool value)
		{
			List<VectorShape> shapes = FHt.jHD.c2ed<VectorShape>(CRj.LogicExtensions.OfTypeNames<VectorShape>(rOYF(true), names));
			FcR.acY edit = new FcR.acY((IEnumerable<FRF.sR1>)shapes);
			using (oOY4(edit))
			{
				foreach (VectorShape shape in shapes)
				{
					using (edit.QqGE(shape, true))
					{
						shape.AutoFitHeight = value;
					}
				}
			}
		}

		private static void OnDocumentAction(object sender, object args)
		{
			uBJ.YBo.EO4A(POIc(), true);
		}

		private static void OnEditorAction(object sender, object args)
		{
			fOIu().rOqZ(true);
		}

		private static void OnRoundCorners(object sender, object args)
		{
			// Rounding needs KOFR to accept the current editor and a non-null path editor from
			// POqz. Otherwise the command does nothing. The selected points are rounded with the
			// value 3.
			if (!q0Y.U0i.KOFR(fOIu().CO3a()))
				return;
			Q0M.v0s pathEditor = fOIu().POqz();
			if (pathEditor == null)
				return;
			pathEditor.RoundSelectedPoints(true, 3);
		}

		private static void OnSharpenCorners(object sender, object args)
		{
			if (!q0Y.U0i.KOFR(fOIu().CO3a()))
				return;
			Q0M.v0s pathEditor = fOIu().POqz();
			if (pathEditor == null)
				return;
			pathEditor.SharpenSelectedPoints(true);
		}

		private static void OnShapeCommand2(object sender, object args)
		{
			POIc().OGvr();
		}

		private static void OnShapeCommand3(object sender, object args)
		{
			POIc().OGvj();
		}

		private static void OnResetStyle(object sender, object args)
		{
			// The style of POIc() is reset to the Normal IxStyleState, with null as the last
			// argument.
			PTX.NTf.U7wD(POIc(), Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
		}
	}
}
