/*
 * Runs editor commands on the current selection and on diagram objects matched by name: tree-node
 * expander settings, grouping, combining, auto-fit width and height, and rounding or sharpening of
 * pen points. Parameterless (sender, e) handlers mostly forward to a public or internal method, or
 * call the Editor directly. The methods share the static Selection, Editor and EditorModel state.
 * Changes are either gathered into a gcD.wce batch for SubmitEdit or made inside a BeginBatch
 * scope around an hhY.AutoFitEdit state.
 */
namespace gM2
{
    using System;
    using System.Collections.Generic;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;

    using hGr;

    using hKg;

    using Wgh;

    using YJv;

    /// <summary>
    /// Edit items for vector shapes
    /// </summary>
    public abstract partial class bM9
    {
        /// <summary>
        /// Passing null makes ByBw work on whatever is already selected instead of selecting a
        /// specific node first.
        /// </summary>
        private static void JyWz(Object sender, Object e) => ByBw(null);


        /// <summary>
        /// Returns without change on an empty selection, when the first selected item is not a
        /// TreeNodeObject, or when the dialog is not confirmed with OK.
        /// </summary>
        public static void ByBw(Object node)
        {
            gcD.wce edits;
            VR2.ExpanderPreset dialog;

            if (Selection.IsEmpty())
            {
                return;
            }

            // A non-null node that is not an oJ2 makes the cast throw InvalidCastException.
            if (node != null && !Selection.j0Wm((oJ2)node))
            {
                Editor.SelectOnlyObject((oJ2)node, false, true);
            }

            // Only the first selected item seeds the dialog, so other selected tree nodes receive
            // the dialog's values regardless of their own current settings.
            node = zgc.First<oJ2>((IEnumerable<oJ2>)Selection) as TreeNodeObject;
            if (node == null)
            {
                return;
            }

            // The dialog opens showing the first node's plus image, minus image, plus/minus flag
            // and icon flag, in that order.
            dialog = new VR2.ExpanderPreset(((TreeNodeObject)node).RootPlusImage,
                                 ((TreeNodeObject)node).RootMinusImage,
                                 ((TreeNodeObject)node).RootShowPlusMinus,
                                 ((TreeNodeObject)node).RootShowIcon);
            if (dialog.Khp2() != AxDialogResult.OK)
            {
                return;
            }

            // All edits are collected in one batch and handed to SubmitEdit together, not applied one by
            // one.
            edits = new gcD.wce(Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
            using (IEnumerator<oJ2> items = Selection.GetEnumerator())
            {
                global::MelsaVanLib.Edits.CommandEditBase                                               edit;

                while (items.MoveNext())
                {
                    if (items.Current is TreeNodeObject treeNode)
                    {
                        // Items in the selection that are not TreeNodeObject are skipped. If every
                        // GetEdit call returns null, an empty batch still reaches SubmitEdit.
                        edit = RootTreeNodeEdit.GetEdit(treeNode.RootNode, dialog.ShowExpanders, dialog.SecondaryOption, dialog.CollapsedImage, dialog.ExpandedImage);
                        if (edit != null)
                        {
                            edits.Add(edit);
                        }
                    }
                }
            }

            SubmitEdit(edits);
        }

        /// <summary>
        /// Returns the static yyqg field that VyJS assigns.
        /// </summary>
        public static SxTg.ExTU fyJN()
        {
            return yyqg;
        }

        private static void VyJS(Object value)
        {
            // A value that is not a SxTg.ExTU makes this cast throw InvalidCastException.
            yyqg = (SxTg.ExTU)value;
        }

        private static void LyBh(Object sender, Object e)
        {
            JA1.aA5 window;

            // A new window is created on each call, tied to Client and then to Editor, and placed
            // at the cursor before it is shown.
            window = new JA1.aA5(Client, false, true);
            window.qsxc(Editor);
            window.FsxI(StartupLocationMode.CursorPosition);
            window.Show();
        }

        /// <summary>
        /// Replaces ayqP with a new list of three entries. The first two entries come from source,
        /// which must be a uxCs.jxTz or the cast throws. The third entry comes from Iyqa. Each
        /// label is looked up with hVv.VV2.DT1g.
        /// </summary>
        internal static void AyBM(Object source)
        {
            yxTX.GxTp list;

            list = new yxTX.GxTp(hVv.VV2.DT1g(wxDc.FxDB.bJku(193698)));
            list.aWoN(new mxTP.VxTl[]
            {
                new mxTP.VxTl(((uxCs.jxTz)source).BWNx(),
                              hVv.VV2.DT1g(wxDc.FxDB.bJku(62804)),
                              null),
                new mxTP.VxTl(((uxCs.jxTz)source).kWNg(),
                              hVv.VV2.DT1g(wxDc.FxDB.bJku(193754)),
                              null),
                new mxTP.VxTl(Iyqa,
                              hVv.VV2.DT1g(wxDc.FxDB.bJku(37800)),
                              null)
            });

            ayqP = list;
        }

        private static void GyBy(Object sender, Object e)
        {
            syBT();
        }

        internal static void syBT()
        {
            // Only the VectorShape objects in the selection are handed to jGI.ctXd.
            jGI.ctXd(Editor, zgc.ATu5<VectorShape>(Selection));
        }


        private static void xyBB(Object sender, Object e)
        {
            Editor.CombineShapes();
        }

        private static void NyBJ(Object sender, Object e)
        {
            Editor.wMUE();
        }

        private static void tyBu(Object sender, Object e)
        {
            OSi.xSy selection;

            // When the current ActiveTool is an xSy, only qyxs(false) runs. The shape branch below is
            // skipped even if vector shapes are selected.
            selection = EditorModel.ActiveTool as OSi.xSy;
            if (selection != null)
            {
                selection.qyxs(false);
                return;
            }

            // This step is reached only when the active tool is not an xSy.
            if (zgc.VTqO<VectorShape>(Selection))
            {
                Editor.xMjy().ThirdTool.Tyxy(true, Editor);
            }
        }

        /// <summary>
        /// The sender must be a MelsaVan Command whose Value is a boolean, or the cast and unboxing
        /// throw. Passing null as names lets OfTypeName decide which shapes match.
        /// </summary>
        private static void WyBR(Object sender, Object e) =>
            MyBx(null, (bool)((MelsaVan.Commands.Command)sender).Value);


        /// <summary>
        /// Sets AutoFitWidth on the matched vector shapes. The state is built over the same list
        /// before any change, and each assignment happens inside its cvyZ scope within BeginBatch(state).
        /// </summary>
        public static void MyBx(ICollection<String> names, Boolean value)
        {
            List<VectorShape> shapes;
            hhY.AutoFitEdit state;

            shapes = zgc.ITqD<VectorShape>(LJz.DiagramObjectExtensions.OfTypeName<VectorShape>(GetAllObjects(true), names));
            state = new hhY.AutoFitEdit((IEnumerable<oJ2>)shapes);

            using (BeginBatch(state))
            {
                foreach (VectorShape shape in shapes)
                {
                    using (state.cvyZ(shape, true))
                    {
                        shape.AutoFitWidth = value;
                    }
                }
            }
        }


        /// <summary>
        /// Follows the same batch pattern as MyBx, but sets AutoFitWidth on SelectionButton objects
        /// instead of vector shapes.
        /// </summary>
        public static void NyBa(ICollection<String> names, Boolean value)
        {
            List<SelectionButton> buttons;
            hhY.AutoFitEdit state;

            buttons = zgc.ITqD<SelectionButton>(LJz.DiagramObjectExtensions.OfTypeName<SelectionButton>(GetAllObjects(true), names));
            state = new hhY.AutoFitEdit((IEnumerable<oJ2>)buttons);

            using (BeginBatch(state))
            {
                foreach (SelectionButton button in buttons)
                {
                    using (state.cvyZ(button, true))
                    {
                        button.AutoFitWidth = value;
                    }
                }
            }
        }


        private static void CyBi(Object sender, Object e) =>
            KyBg(null, (bool)((MelsaVan.Commands.Command)sender).Value);


        /// <summary>
        /// Works like MyBx, but sets AutoFitHeight. The matched list is built first so the
        /// AutoFitEdit state covers the same shapes that the loop then changes.
        /// </summary>
        public static void KyBg(ICollection<String> names, Boolean value)
        {
            List<VectorShape> shapes;
            hhY.AutoFitEdit state;

            shapes = zgc.ITqD<VectorShape>(LJz.DiagramObjectExtensions.OfTypeName<VectorShape>(GetAllObjects(true), names));
            state = new hhY.AutoFitEdit((IEnumerable<oJ2>)shapes);

            using (BeginBatch(state))
            {
                foreach (VectorShape shape in shapes)
                {
                    using (state.cvyZ(shape, true))
                    {
                        shape.AutoFitHeight = value;
                    }
                }
            }
        }

        private static void RyBP(Object sender, Object e)
        {
            // Calls eKU.yyK3 on the Editor with true.
            eKU.yyK3(Editor, true);
        }

        private static void DyB3(Object sender, Object e)
        {
            OSb.VSR points;

            // Points are rounded only when Pen accepts the current ActiveTool and dysf returns a
            // non-null point set. Otherwise the command does nothing.
            if (!jSk.DiagramModeExtMethods.Pen(EditorModel.ActiveTool))
            {
                return;
            }

            // The controller is read after the Pen check and can still be null, in which case
            // nothing happens.
            points = EditorModel.ActiveShapeController;
            if (points == null)
            {
                return;
            }

            points.RoundSelectedPoints(true, 3);
        }

        /// <summary>
        /// Uses the same guards as DyB3, but sharpens the selected points instead of rounding them.
        /// </summary>
        private static void NyB1(Object sender, Object e)
        {
            OSb.VSR points;

            if (!jSk.DiagramModeExtMethods.Pen(EditorModel.ActiveTool))
            {
                return;
            }

            points = EditorModel.ActiveShapeController;
            if (points == null)
            {
                return;
            }

            points.SharpenSelectedPoints(true);
        }
    }
}
