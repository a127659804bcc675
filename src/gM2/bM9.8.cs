namespace gM2
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using hGr;
    using hKg;
    using Wgh;
    using YJv;

    /// <summary>
    /// Members of bM9 that wait on lost or out-of-build pieces (kept out of the build; moved here
    /// unchanged from bM9.7.cs): HymW and the lost per-section menu builders it calls (QyBG, uyBt,
    /// vyWa, Kym1, Yymu, oymA, AyWo, eym9, myWu, cyWk, Kymn, QyWc, ByWs, declared nowhere); the
    /// dialogs that the tree lacks (AR6.FRZ, jR3.ORV, SRP.MRl; build B's twins lsX.Hsf and
    /// Jsd.Rs3 are declared nowhere either) or whose constructors it lacks (Yyc.NyB with six
    /// arguments), with IymL, which calls lymj; the row/column deletes and the node icon dialog
    /// that hGr.jGI lacks (otAw, mtX6, JtA0: build B's twins eAq.sj0T, ij0m and yj0a need hidden
    /// strings whose build C ids are unknown); gL3.GLV.dh5k; and the paste-inside test of XyBI
    /// (F3Ml: the twins call sR1.Wg23 and FI6j.iIJN, declared nowhere). The max-length dialog is
    /// RP10.Core.MaxLengthEditor (build B's bs9.vsR), the submit button dialog eRg.eRU, the list
    /// cast TxCT.pxCG is ValueListControls.ValueListControl (its DataItems, as PropertyMap seeds
    /// iyux), and lMo.IMY.DysK is IMY.DeleteSelectedVectorPoints (build B's GQI.rOqZ, called by
    /// the twin handler LQ5.rQF.OnEditorAction).
    /// </summary>
    public abstract partial class bM9
    {

        // moved from bM9.cs
        /// <summary>
        /// Calls each per-command routine with the same target, in a fixed order.
        /// </summary>
        public static void HymW(object target)
        {
            QyBG(target);
            uyBt(target);
            vyWa();
            Kym1(target);
            Yymu(target);
            oymA();
            EymX(target);
            AyWo();
            eym9(target);
            myWu(target);
            cyWk();
            Kymn(target);
            QyWc();
            Rym5(target);
            Syme(target);
            lymc(target);
            YymN(target);
            VymS(target);
            uymf(target);
            ByWs(target);
        }

        // moved from bM9.2.cs
        private static void pymU(object sender, object e)
        {
            RP10.Core.MaxLengthEditor dialog = new RP10.Core.MaxLengthEditor();
            // The dialog is seeded from the first selected item, which must be a TextBox or the
            // cast throws.
            dialog.MaxLength = ((TextBox)Wgh.zgc.First<YJv.oJ2>(GetAllObjects(true))).MaxLength;
            if (dialog.Khp2() == AxDialogResult.OK)
            {
                // Null ids are passed here, as in the other panel handlers in this file, rather
                // than an explicit id list.
                aymY(null, dialog.MaxLength);
            }
        }

        public static void lymj(IEnumerable<InlineFrame> frames, object owner)
        {
            List<InlineFrame> frameList = Wgh.zgc.ITqD<InlineFrame>(frames);
            IxTarget target = null;
            // Collapse the frames' link targets into one value for the dialog. The first target is
            // copied so that dialog edits do not touch that frame's own target object.
            foreach (IxTarget current in Wgh.zgc.Select<InlineFrame, IxTarget>(frameList, f => f.DefaultTarget))
            {
                if (target == null)
                {
                    target = (IxTarget)current.Copy(current.Vmsi());
                }
                else if (target.TargetType != IxTargetType.Url || current.TargetType != IxTargetType.Url || target.LinkLiteral.LiteralTextValue != current.LinkLiteral.LiteralTextValue)
                {
                    // Any other mismatch means the frames do not share a target. The dialog then
                    // starts from a fresh target, and there is no point in comparing further
                    // frames.
                    if (target.TargetType != IxTargetType.Page || current.TargetType != IxTargetType.Page || target.TargetPagePackageId != current.TargetPagePackageId)
                    {
                        // frameList[0] assumes at least one frame. An empty sequence throws here
                        // or at the dialog call below.
                        target = new IxTarget(frameList[0].Vmsi());
                        break;
                    }
                }
            }

            // Repeater data is offered to the dialog only when the frames resolve to a repeater
            // item. Otherwise null is passed.
            zYA.yYH repeaterItem = pEW.uED.JvTV<zYA.yYH, InlineFrame>(frameList, f => f.R0Tc() as zYA.yYH);
            UJo.BJY repeaterData = repeaterItem != null ? repeaterItem.Repeater.Data : null;

            // The dialog edits target in place, so the same instance is then written to every
            // frame.
            if (new Yyc.NyB((hdw.Xdn)owner, target, false, repeaterData, frameList[0], false).Khp2() == AxDialogResult.OK)
            {
                // All frame changes are collected into one edit list and applied together by SubmitEdit.
                gcD.wce edits = new gcD.wce(Array.Empty<global::MelsaVanLib.Edits.CommandEditBase>());
                foreach (InlineFrame frame in frameList)
                {
                    // ShowBorder and Scrollbars are passed back unchanged, so this edit only
                    // changes the link target.
                    edits.Add(new InlineFrameEdit(frame, target, frame.ShowBorder, frame.Scrollbars));
                }

                SubmitEdit(edits);
            }
        }

        private static void IymL(object sender, object e)
        {
            // Only the first selected item is used, and it must be an InlineFrame or the cast
            // throws.
            lymj(Wgh.zgc.WTqS<InlineFrame>((InlineFrame)Wgh.zgc.First<YJv.oJ2>(Selection)), Client);
        }

        // moved from bM9.3.cs
        private static void DeleteColumnMenuExecute(object sender, object e)
        {
            DeleteColumn(null);
        }

        public static void DeleteColumn(MenuObject menu = null)
        {
            hGr.jGI.otAw(Editor, Selection.OfType<TableCell>(), menu);
        }

        private static void DeleteRowMenuExecute(object sender, object e)
        {
            DeleteRow(null);
        }

        public static void DeleteRow(MenuObject menu = null)
        {
            hGr.jGI.mtX6(Editor, Selection.OfType<TableCell>(), menu);
        }

        private static void DeleteColumnOrDeleteRow(object sender, object e)
        {
            var tableCellMenu = TableCellMenu!;
            if (G2e.a2K.Vertical(tableCellMenu.Orientation)) DeleteRow(tableCellMenu); else DeleteColumn(tableCellMenu);
        }

        private static void EditTableMenuPopupExecute(object sender, object e)
        {
            EditTableMenuPopup(null);
        }

        private static void EditTableMenuPopupExecuteAction(object sender, object e)
        {
            EditTableMenuPopup(null);
        }

        public static void EditTableMenuPopup(ICollection<string> commands)
        {
            // The table cell menu is passed to Editor.GMUr before the dialog opens, so the edit
            // starts from that menu.
            Editor.SelectOnlyObject(TableCellMenu, false, true);
            List<MenuObject> menus = LJz.DiagramObjectExtensions.OfTypeName<MenuObject>(GetAllObjects(true), commands).ToList();
            // The dialog starts from a value derived from the selected menus, with 3 as the
            // fallback.
            var dialog = new AR6.FRZ(hGr.jGI.jtpL<double, MenuObject>(3d, menus, vd.fks.fqj), true);
            if (dialog.Khp2() == AxDialogResult.OK)
            {
                // With the dialog option set, only the subset picked out of menus is changed;
                // otherwise the new value goes to every collected menu.
                IEnumerable<MenuObject> targets = dialog.vMa4()
                    ? Wgh.zgc.vTqG<MenuObject>(menus, Wgh.zgc.ATqM<MenuObject, MenuObject>(menus, vd.fks.fqk, false))
                    : menus;
                ApplyValue<double, MenuObject>(targets, dialog.aMaJ(), vd.fks.fql, vd.fks.fqm);
            }
        }

        // moved from bM9.4.cs
        private static void wyWL(Object sender, Object e)
        {
            jGI.JtA0(Editor, zgc.dTqw<TreeNodeObject>(Selection));
        }

        private static void oyBk(Object sender, Object e)
        {
            EditorModel.DeleteSelectedVectorPoints(true);
        }

        private static void QyBE(Object sender, Object e)
        {
            gL3.GLV.dh5k(Editor, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
        }

        // moved from bM9.5.cs
        public static void XyBI(IEnumerable<YJv.oJ2> objects)
        {
        	objects = objects.ITqD();
        	if (!Wgh.zgc.PTqx<YJv.oJ2>(objects))
        	{
        		return;
        	}
        	
        	// Only the first object's type picks the kind-specific branch below, so a mixed
        	// selection is handled by the branch for whatever kind comes first.
        	var first = Wgh.zgc.First<YJv.oJ2>(objects);
        	objects = objects.ITqD();
        	var single = objects.Count() == 1;
            // These two entries are shown and enabled only when exactly one object is selected.
            Client.DCA6().aWeb().Visible = single;
            Client.DCA6().aWeb().eWdI(single);
            Client.DCA6().XWe9().Visible = single;
            Client.DCA6().XWe9().eWdI(single);
            Client.DCA6().LWef().Info.gW9T(Wgh.zgc.WTqi<YJv.oJ2>(objects, F3Ml));
            Client.DCA6().ERROR.Info.gW9T(objects.All(o => o.Error));
            Client.DCA6().pWeS().Info.gW9T(objects.All(o => o.Disabled));
            Client.DCA6().pWeY().Info.gW9T(objects.All(o => o.Selected));
            // When the first object is not a PlainTextObject this entry is unchecked without
            // looking at the rest of the selection.
            Client.DCA6().MWeA().Info.gW9T((first is PlainTextObject) ? Wgh.zgc.ATu5<PlainTextObject>(objects).All(o => o.ReadOnly) : false);
            // The tooltip, submit button and style group checks read the first object only.
            Client.DCA6().xWcH().Info.gW9T(!string.IsNullOrEmpty(first.ToolTip));
            Client.DCA6().pWc2().Info.gW9T(first.SubmitButton != null);
            Client.DCA6().RWce().Info.gW9T(!string.IsNullOrEmpty(first.SelectedStyleGroup));
            if (first is DynamicPanel)
            {
	            var panels = Wgh.zgc.ATu5<DynamicPanel>(objects).ITqD();
	            SyJX.eWdI(single);
	            SyJX.Visible = single;
                QyJA.Info.gW9T(panels.All(p => p.FitToContent));
                Client.DCA6().TriggerMouseIxCommand.Info.gW9T(panels.All(p => p.Propagate));
                pyuh.Info.gW9T(panels.All(p => p.IsFixed));
                HyuM.Info.gW9T(panels.All(p => p.IsPercentWidth));
                oyJL.Info.gW9T(panels.All(p => p.Scrollbars == PanelScrollbars.BothAsNeeded));
                ryJz.Info.gW9T(panels.All(p => p.Scrollbars == PanelScrollbars.None));
                Nyuw.Info.gW9T(panels.All(p => p.Scrollbars == PanelScrollbars.VerticalAsNeeded));
                myut.Info.gW9T(panels.All(p => p.Scrollbars == PanelScrollbars.HorizontalAsNeeded));
            }
            else if (first is ReferenceDiagramObject)
            {
                Client.DCA6().rWcK().Info.gW9T(Wgh.zgc.ATu5<ReferenceDiagramObject>(objects).All(r => r.IsBackground));
            }
            else if (first is Layer)
            {
                var layers = Wgh.zgc.ATu5<Layer>(objects).ITqD();
                Client.DCA6().TriggerMouseIxCommand.Info.gW9T(layers.All(l => l.Propagate));
            }
            else if (first is InlineFrame)
            {
                var singleFrame = objects.Count() == 1;
                lyui.eWdI(singleFrame);
                lyui.Visible = singleFrame;
                var frames = Wgh.zgc.ATu5<InlineFrame>(objects).ITqD();
                ryuP.Info.gW9T(frames.All(f => f.Scrollbars == FrameScrollBars.Auto));
                Byuk.Info.gW9T(frames.All(f => f.Scrollbars == FrameScrollBars.Scroll));
                Tyu3.Info.gW9T(frames.All(f => f.Scrollbars == FrameScrollBars.Hidden));
                var preview = ((InlineFrame)first).Preview;
                ((ValueListControls.ValueListControl)ayu1.Info).DataItems = new object[] { InlineFrame.GetFramePreviewString(preview) };
                ayu1.Info.gW9T(InlineFrame.GetFramePreviewString(preview));
            }
            else if (first is TextBox)
            {
                var inputType = ((TextBox)first).Type;
                ((ValueListControls.ValueListControl)iyux.Info).DataItems = new object[] { InputTypeFunctions.Name(inputType) };
            }
            else if (first is Screenshot)
            {
                Client.DCA6().MWcZ().Info.gW9T(Wgh.zgc.WTqi<Screenshot>(Wgh.zgc.ATu5<Screenshot>(objects), s => s.ReferredPackageInfo != null));
                Client.DCA6().JWcD().Info.gW9T(Wgh.zgc.ATu5<Screenshot>(objects).All(s => s.ScaleToFit));
            }
            else if (first is ImageBox)
            {
                var selected = objects.ITqD();
                Client.DCA6().bWcT().Info.gW9T(Wgh.zgc.ATu5<ImageBox>(selected).All(i => i.PreserveCornersEnabled));
                var images = Wgh.zgc.ATu5<ImageBox>(selected).ITqD();
                var enabled = Wgh.zgc.WTqi<ImageBox>(images, i => !i.IsBaseImageVector);
                NyJY.eWdI(enabled);
                EyJr.eWdI(enabled);
                XyJ6.eWdI(enabled);
                Client.DCA6().bWcT().eWdI(enabled);
                Client.DCA6().YWck().eWdI(Wgh.zgc.WTqi<ImageBox>(images, i => !i.IsBaseImageVector && !i.Image.IsEmpty()));
            }
            else if (first is SelectionButton)
            {
                nyuG.eWdI(Wgh.zgc.WTqi<SelectionButton>(Wgh.zgc.ATu5<SelectionButton>(objects), b => b.AlignRight));
                CyuE.eWdI(Wgh.zgc.WTqi<SelectionButton>(Wgh.zgc.ATu5<SelectionButton>(objects), b => !b.AlignRight));
            }
            else if (first is VectorShape)
            {
                var shapes = Wgh.zgc.ATu5<VectorShape>(objects).ITqD();
                var allShapes = Wgh.zgc.VTqO<VectorShape>(objects);
                Client.DCA6().UWN0().eWdI(allShapes);
                var anyShape = Wgh.zgc.WTqi<VectorShape>(shapes, s => s.Shape == Shape.Vector);
                Client.DCA6().BWNx().eWdI(allShapes);
				CyqR.eWdI(anyShape);
                Client.DCA6().kWNg().eWdI(allShapes);
				oyqx.eWdI(anyShape);
                Iyqa.eWdI(allShapes);
                var matchCount = Wgh.zgc.DT4X<VectorShape>(shapes, s => !s.AllAreSingleFlat(), 2);
                var several = matchCount > 1;
                // This entry needs at least one match; the next three need more than one.
                Client.DCA6().UWcS().eWdI(matchCount > 0);
                Client.DCA6().AWcp().eWdI(several);
                Client.DCA6().RWcY().eWdI(several);
                Client.DCA6().IWNM().eWdI(several);
                // This one counts all shapes, not just the matches above.
                Client.DCA6().HWcj().eWdI(shapes.Count > 1);
                Client.DCA6().nWcE().Info.gW9T(Wgh.zgc.WTqi<VectorShape>(shapes, s => s.HasReferencePageOrFolder));
            }
        }

        private static void TyBl(object sender, object args)
        {
        	var selected = Selection.ITqD();
        	if (!Wgh.zgc.PTqx<YJv.oJ2>(selected))
        	{
        		return;
        	}

        	// The dialog starts with the selection's tooltips, and cancelling leaves every object
        	// as it was.
        	var dialog = new jR3.ORV();
        	dialog.Title = hVv.VV2.DT1g(wxDc.FxDB.bJku(86672));
        	dialog.Label = hVv.VV2.DT1g(wxDc.FxDB.bJku(86672));
        	dialog.Text = pEW.uED.JvTV<string, YJv.oJ2>(selected, obj => obj.ToolTip);
        	if (new SRP.MRl(dialog).Khp2() != AxDialogResult.OK)
        	{
        		return;
        	}

        	// With no ids and no targets, jyBZ resolves the objects itself.
        	jyBZ(null, dialog.Text, null);
        }

        private static void myBC(object sender, object args)
        {
        	var dialog = new eRg.eRU(Editor.hMp6());
        	dialog.SubmitButton = pEW.uED.JvTV<CF6.oFZ, YJv.oJ2>(Selection, obj => obj.SubmitButton);
        	// The submit button is applied only when the dialog ends with OK.
        	if (dialog.Khp2() == AxDialogResult.OK)
        	{
        		OyBb(null, dialog.SubmitButton);
        	}
        }
    }
}
