/*
 * Nested helpers of the grid editor Mc1u that carry out pasting and selection-driven visibility.
 * NVHa gives each helper access to the owning editor's client, diagrams, edit handler and
 * selection, read at call time. TVHc's dVHG runs a paste in stages: it prepares the objects, may
 * hand off to the edit handler or retarget into a selected dynamic panel, applies layer settings,
 * corrects positions, cascades repeated pastes, refreshes styles and links annotations. TVHc keeps
 * cascade state across calls in WVHX, WVHS, pVHZ and pVHW. kVHJ listens to selection events and
 * forces selected objects and their layer contents visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia.Constants;

namespace Lc1K
{
	// ----------------------------------------------------------------------------------
	/// <summary>
	/// Lc1K.Mc1u
	/// </summary>
	public partial class Mc1u : WUWq.GridDefinition
	{
		// ------------------------------------------------------------------------------
		internal abstract class NVHa
		{
			/// <summary>
			/// Owning editor; every property below reads through it on each access, so helpers
			/// always see the editor's current diagram and selection rather than a snapshot.
			/// </summary>
			private readonly Mc1u editor;

			protected NVHa(Mc1u editor)
			{
				this.editor = editor;
			}

			protected Mc1u Editor
			{
				get
				{
					return editor;
				}
			}

			protected qsM.MsA Client
			{
				get
				{
					return Editor.Client;
				}
			}

			protected mcdv.hcdf GetEditHandler()
			{
				return Editor.ics0();
			}

			protected SIDp.xID2 Diagram
			{
				get
				{
					return Editor.Diagram;
				}
			}

			protected SIDp.xID2 GetEditingDiagram()
			{
				return Editor.Ccjf();
			}

			protected IEnumerable<eI6b.FI6j> DiagramObjects
			{
				get
				{
					return Diagram.DiagramObjects;
				}
			}

			protected HIz6.TopLevelObjectList Selection
			{
				get
				{
					return Editor.Selection;
				}
			}
		}

		// ------------------------------------------------------------------------------
		internal partial class TVHc : Mc1u.NVHa
		{
			static TVHc()
			{
				// Filled once for the type, before any instance is used.
				bVHu = new PName[]
				{
					PName.LOCATION,
					PName.SIZE,
					PName.BUTTON_SIZE,
					PName.VISIBLE,
					PName.PLACED,
					PName.ROTATION,
					PName.TEXT_ROTATION
				};
			}

			public void dVHG(
				ayq1.iyqy material, bool setModified,
				global::Quaratia.Geometry.Vector2D location = default, bool placed = false, bool sizeValid = false)
			{
				vyxV.tyxc visibleDefaultsByWidgetType;
				List<eI6b.FI6j> topLevelPasteObjects;
				Dictionary<eI6b.FI6j, eI6b.FI6j> pasteMap;
				// oVH3 builds the top-level pasted objects, a map from each source object to its
				// pasted copy, and the object set later searched for unplaced items; a false
				// result abandons the whole paste.
				if (!oVH3(Editor.Ccjf(), material, out visibleDefaultsByWidgetType, out topLevelPasteObjects, out pasteMap, location)) return;

				// Place
				if (placed)
				{
					// If the edit handler accepts the objects, it owns the paste and none of the
					// later stages run.
					if (Editor.ics0().Paste(topLevelPasteObjects)) return;
					Quaratia.DocumentModel.Objects.DynamicPanel dParentDynPanel;
					if (eVaz.mVap.EV7h<Quaratia.DocumentModel.Objects.DynamicPanel>(Selection, out dParentDynPanel))
					{
						// The target switches to the selected panel's current state diagram when
						// an explicit location was given, or when ShouldMoveIntoPanel allows it.
						if ((!location.IsZero) || (ShouldMoveIntoPanel(dParentDynPanel, topLevelPasteObjects, material)))
						{
							Editor.RcLH(dParentDynPanel.CurrentPanelDiagram, null);
						}
					}
				}

				// Update
				q1wx.C1Ez settings = Editor.Client.DLe9();
				bool settingsMatch =
					(settings.p1wc == material.uyqZ());
				// Layer handling only applies when the material's fyq0 value matches the client
				// setting and its Myqv id matches the diagram being edited.
				bool doLayerUpdate =
					(settings.D1wr == material.fyq0()) &&
					(Editor.Ccjf().bORZ() == material.Myqv());

				if ((placed) && (!settingsMatch))
				{
					if (doLayerUpdate)
					{
						List<eI6b.FI6j> DeeperFullyInvisibleObjects =
							eVaz.mVap.lVD1<eI6b.FI6j>(FindUnplacedObjects(visibleDefaultsByWidgetType, DiagramObjects));

						// Choosing OK hands the unplaced objects to vcO4 and ends the paste here,
						// so position correction, cascading, style refresh and linking are all
						// skipped.
						if ((DeeperFullyInvisibleObjects.Count > 0) &&
							(Xg5Y.og5B.ShowMessage(
								AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(213550)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(213582)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(213842)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20048)), new global::Geometry.Size2D(400d, 110d)) ==
									Quaratia.Platform.AxDialogResult.OK))
						{
							Editor.vcO4(DeeperFullyInvisibleObjects);
							return;
						}
					}
					// Reached when the prompt is declined, finds nothing, or the ids differ: each
					// top-level object gets the material's syqu value.
					foreach (eI6b.FI6j pasteObject in topLevelPasteObjects)
					{
						pasteObject.FLR5(material.syqu(), true);
					}
				}

				// Position Correction
				if ((location.IsZero) && (eVaz.mVap.jV7v<KeyValuePair<Guid, global::Quaratia.Geometry.Vector2D>>(material.ObjectIdToEditorOffset)))
				{
					foreach (KeyValuePair<eI6b.FI6j, eI6b.FI6j> entry in pasteMap)
					{
						// Only copies whose source id has a recorded offset are corrected; others
						// keep the position oVH3 gave them.
						if (!material.ObjectIdToEditorOffset.TryGetValue(entry.Key.bORZ(), out var recovery)) continue;

						eI6b.FI6j objectToCorrect = entry.Value;
						global::Quaratia.Geometry.Vector2D ptL = objectToCorrect.nI4W();
						// With xyqk set, the offset falls back to the edited lyA4 diagram's origin
						// or is used as an absolute point; without it, only the TcbS case moves
						// anything. Example: origin (100,0), offset (30,40) gives target (130,40);
						// a copy at (50,50) moves by (80,-10).
						if (material.xyqk())
						{
							if (Editor.TcbS()) ptL = Editor.rcbX().jL6X() + recovery;
							else if (Editor.Ccjf() is HyA8.lyA4) ptL = ((HyA8.lyA4)Editor.Ccjf()).jL6X() + recovery;
							else ptL = recovery;
						}
						else
						{
							if (Editor.TcbS()) ptL = Editor.rcbX().jL6X() + recovery;
						}
						global::Quaratia.Geometry.Vector2D ptD = ptL - objectToCorrect.nI4W();
						// A zero delta means the copy is already in place, so no move is issued.
						if (!ptD.IsZero)
						{
							objectToCorrect.lL6g(ptD, eVaz.mVap.yVDZ<eI6b.FI6j>(objectToCorrect), true);
						}
					}
				}

				// Cascading only runs for pastes that mark the document modified.
				if (setModified)
				{
					ApplyCascadeOffset(
						topLevelPasteObjects,
						material.Myqv(),
						material.fyq0(),
						material.xyqL()
					);
				}
				foreach (eI6b.FI6j pasteDataObject in eIpl.DiagramObjectExtensions.Visible(eIpl.DiagramObjectExtensions.Descendants(topLevelPasteObjects, true, true, true, true, false, false, null)))
				{
					// Only visible descendants for which UIPf reports a change against the
					// material's style cache are updated.
					if (pasteDataObject.UIPf(material.StyleCache))
					{
						pasteDataObject.Update(cOf5.oOfP.oOf2(Editor.pc9U()));
					}
				}
				// The outline bounds are shifted by the requested location before being passed on.
				Editor.dcq4(eIpl.DiagramObjectExtensions.OutlineBounds(topLevelPasteObjects) + location);

				// Link
				Editor.DcqM(topLevelPasteObjects, location, material.ByqD(), material.AnnTreeFrag, pasteMap,
					(sizeValid) ? (material.uyqo() + 1) : ((int?)null), true);

				if (placed)
				{
					// Remembered for ShouldMoveIntoPanel: WVHS holds the id of a dynamic panel
					// among the pasted objects, or Guid.Empty when there is none.
					pVHZ = material.xyqL();
					WVHS = (eVaz.mVap.EV7h<Quaratia.DocumentModel.Objects.DynamicPanel>(topLevelPasteObjects, out Quaratia.DocumentModel.Objects.DynamicPanel pDynPanel)) ? (pDynPanel.bORZ()) : (Guid.Empty);
				}
			}

			private bool ShouldMoveIntoPanel(Quaratia.DocumentModel.Objects.DynamicPanel dynPanel, List<eI6b.FI6j> topLevelPasteObjects, ayq1.iyqy material)
			{
				// When the CV7d check on the pasted objects fails, the paste always moves into the
				// selected panel.
				if (!eVaz.mVap.CV7d<Quaratia.DocumentModel.Objects.DynamicPanel>(topLevelPasteObjects)) return true;

				// The panel id from the last placed paste is preferred while its xyqL value still
				// matches; otherwise the material's recorded single copied panel is used, so
				// pasting back onto that same panel does not nest it.
				Guid cachedGuid = (WVHS != Guid.Empty) && (pVHZ == material.xyqL()) ? WVHS : material.CopiedSinglePanelId;

				return (dynPanel.bORZ() != cachedGuid);
			}

			private static IEnumerable<eI6b.FI6j> FindUnplacedObjects(IEnumerable<eI6b.FI6j> pasteDataObjects, IEnumerable<eI6b.FI6j> diagramObjects)
			{
				// Keeps diagram objects that belong to the given set and are not yet placed.
				return eVaz.mVap.CVkx<eI6b.FI6j>(diagramObjects, obj => (eVaz.mVap.IVRU<eI6b.FI6j>(pasteDataObjects, obj)) && (!obj.Placed));
			}

			/// <summary>
			/// Ids already resolvable in the design document are skipped; each other one is passed
			/// to mymu. A null collection does nothing, and a non-Guid element throws on the cast.
			/// </summary>
			public void QVHt(ICollection guids)
			{
				if (guids == null) return;
				foreach (Guid guid in guids)
				{
					if (Client.hLn7().gODS(guid) == null)
					{
						Client.QLna().mymu(guid);
					}
				}
			}

			/// <summary>
			/// Copies each note absent from the design document, or present but missing from its
			/// package tree, into the document and gives it a new tree node. Each note must be a
			/// MasterBlobLink or the cast throws.
			/// </summary>
			public void DVHd(IEnumerable<uOlo.mOlh> widgetNotes)
			{
				dIDy.DesignDocument widgetNoteServer = Client.hLn7();
				bool modified = false;
				foreach (uOlo.mOlh widgetNote in widgetNotes)
				{
					kOSb.MasterBlobLink widgetNote2 = (kOSb.MasterBlobLink)widgetNote;
					uOlo.mOlh dup = widgetNoteServer.gODS(widgetNote2.PackageId);
					if ((dup == null) || (!widgetNoteServer.ContainsPackageTreeItem(dup.PackageId)))
					{ // new or inconsistent?
						// Iy9o runs once before the first change and vy9Q once after the loop, so
						// both calls bracket all tree edits and neither runs when nothing is
						// added.
						if (!modified)
						{
							widgetNoteServer.GetPackageTree().Iy9o();
							modified = true;
						}
						dup = (uOlo.mOlh)widgetNote2.Copy((cOam.GOad)widgetNoteServer);
						widgetNoteServer.yODa(dup);
						byyy.NyyI widgetNoteNode = widgetNoteServer.GetPackageTree().Tree.JyyO();
						widgetNoteServer.GetPackageTree().KL6B(widgetNoteNode, dup.PackageId);
					}
				}
				if (modified)
				{
					widgetNoteServer.GetPackageTree().vy9Q();
				}
			}

			/// <summary>
			/// Both arguments are typed object and must be an xID2 diagram and an
			/// AnnotationCollection; the copied tree remaps entries through pasteMap.
			/// </summary>
			public static void mVHm(object diagram, object annotationTree, Dictionary<eI6b.FI6j, eI6b.FI6j> pasteMap)
			{
				((SIDp.xID2)diagram).DLCK(((KIK0.AnnotationCollection)annotationTree).Copy(pasteMap, ((wORE.RORG)diagram).FORD()));
			}

			private void ApplyCascadeOffset(
				IEnumerable<eI6b.FI6j> alteredObjects,
				Guid localEditor, Guid localPage, Guid localSelection)
			{
				// A cascade step is forced when the paste returns to the same editor and page, or
				// repeats the previous selection.
				bool forceRipple = false;
				wORE.RORG diagram = Client.fLer();
				// A gyUo wrapper is unwrapped to its diagram; with no diagram nothing changes, not
				// even the remembered selection.
				if (diagram is oyUQ.gyUo) diagram = ((oyUQ.gyUo)diagram).Diagram;
				if ((diagram != null))
				{
					if ((Editor.Ccjf().bORZ() == localEditor) && (diagram.FORD().kFra() == localPage)) forceRipple = true;

					// A different selection restarts the cascade from a zero offset and forgets
					// the last panel id.
					if (pVHW != localSelection)
					{
						WVHX = global::Quaratia.Geometry.Vector2D.Zero;
						WVHS = Guid.Empty;
					}
					else forceRipple = true;

					if (forceRipple)
					{
						UpdateCascadeOffset();
						foreach (eI6b.FI6j currentObject in alteredObjects)
						{
							currentObject.Move(WVHX, alteredObjects, true, false, true);
						}
					}
					// Stored so the next paste can tell whether it repeats this selection.
					pVHW = localSelection;
				}
			}

			/// <summary>
			/// Calculates the next offset using the cascade mechanism.
			/// If needed, the internal offset is reset.
			/// </summary>
			private void UpdateCascadeOffset()
			{
				// Example with both components at 210 after the step: maxOffset is 20, pasteOffset
				// 5, and since 210-5 exceeds 200 the offset wraps to (25,5).
				WVHX = WVHX + 10d;
				double maxOffset = WVHX.X - WVHX.Y + 20d;
				double pasteOffset = maxOffset / 4d;
				if (WVHX.Y - pasteOffset > 200d)
				{
					WVHX = new global::Quaratia.Geometry.Vector2D(maxOffset + pasteOffset, pasteOffset);
				}
			}
		}

		// ------------------------------------------------------------------------------
		private partial class kVHJ : Mc1u.NVHa
		{
			private readonly List<eI6b.FI6j> trackedObjects;

			public kVHJ(Mc1u editor) : base(editor)
			{
				trackedObjects = new List<eI6b.FI6j>();
				// Selection events drive forced visibility; the diagram object events are
				// subscribed separately through kVTr.
				Selection.Tyxp(new EventHandler<LVWU.GVWy<eI6b.FI6j>>(OnObjectSelected));
				Selection.syrr(new EventHandler<LVWU.GVWy<eI6b.FI6j>>(OnObjectDeselected));
				Selection.Cleared += new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<eI6b.FI6j>>(OnObjectsDeselected);
			}

			private void OnObjectSelected(object sender, LVWU.GVWy<eI6b.FI6j> e)
			{
				UpdateForceVisible(true, e.Value);
			}

			private void OnObjectDeselected(object sender, LVWU.GVWy<eI6b.FI6j> e)
			{
				UpdateForceVisible(false, e.Value);
			}

			/// <summary>
			/// A cleared selection hides every object it held; an empty event does nothing.
			/// </summary>
			private void OnObjectsDeselected(object sender, QuaratiaRP.Shapes.TooltipEventArgs<eI6b.FI6j> e)
			{
				if (!e.IsEmpty()) UpdateForceVisible(false, eVaz.mVap.eVCO<eI6b.FI6j>(e.Tooltip));
			}

			/// <summary>
			/// Objects whose visibility actually changes, as reported by xyrf, are collected into
			/// one fragment and sent to the editor together.
			/// </summary>
			private void UpdateForceVisible(bool visible, params eI6b.FI6j[] objs)
			{
				zVPW.PVPe<eI6b.FI6j> docFragment = new zVPW.PVPe<eI6b.FI6j>();
				foreach (eI6b.FI6j obj in objs)
				{
					obj.ForceVisible = visible;

					Quaratia.DocumentModel.Objects.Layer layer = obj as Quaratia.DocumentModel.Objects.Layer;
					if (layer != null)
					{
						foreach (eI6b.FI6j layerObj in layer.GetNestedObjects(false))
						{
							// On show, nested layer objects take their own YI49 value; on hide
							// they are all cleared.
							layerObj.ForceVisible = ((visible) ? layerObj.YI49() : false);
							if (layerObj.iIpT.xyrf(visible))
							{
								docFragment.Add(layerObj);
							}
						}
					}
					else if (obj.iIpT.xyrf(visible))
					{
						docFragment.Add(obj);
					}

					// On hide, unless qcj2 holds, a dynamic panel showing a state other than 0,
					// outside all-states mode, is switched back to state 0.
					if ((visible) || (Editor.qcj2())) continue;

					Quaratia.DocumentModel.Objects.DynamicPanel panel = obj as Quaratia.DocumentModel.Objects.DynamicPanel;
					if ((panel != null) && (!panel.InAllStatesMode) && (panel.CurrentPanelIndex != 0))
					{
						LcnL.Qcnq.RcnB(panel, 0, false);
						docFragment.Add(panel);
					}
				}
				// The editor is only notified when the fragment passes the yV7Q check.
				if (eVaz.mVap.yV7Q<eI6b.FI6j>(docFragment))
				{
					Editor.UcOI(docFragment, null);
				}
			}
		}

		// ------------------------------------------------------------------------------

	}
	// end Mc1u
}
// namespace Lc1K
