namespace gM2
{
	using System;
	using System.Collections.Generic;
	using Quaratia.DocumentModel.Objects;
	using Quaratia.Platform;
	using Wgh;

	public abstract partial class bM9
    {
        #region Context

        public static void XyBI(IEnumerable<YJv.oJ2> objects)
        {
        	objects = objects.ITqD();
        	if (!objects.PTqx())
        	{
        		return;
        	}
        	
        	// Only the first object's type picks the kind-specific branch below, so a mixed
        	// selection is handled by the branch for whatever kind comes first.
        	var first = objects.First();
        	objects = objects.ITqD();
        	var single = objects.Count() == 1;
            // These two entries are shown and enabled only when exactly one object is selected.
            Client.DCA6().aWeb().Visible = single;
            Client.DCA6().aWeb().eWdI(single);
            Client.DCA6().XWe9().Visible = single;
            Client.DCA6().XWe9().eWdI(single);
            Client.DCA6().LWef().Info.gW9T(objects.WTqi(F3Ml));
            Client.DCA6().ERROR.Info.gW9T(objects.All(fRwP));
            Client.DCA6().pWeS().Info.gW9T(objects.All(hRwf));
            Client.DCA6().pWeY().Info.gW9T(objects.All(jRwN));
            // When the first object is not a PlainTextObject this entry is unchecked without
            // looking at the rest of the selection.
            Client.DCA6().MWeA().Info.gW9T((first is PlainTextObject) ? objects.ATu5<PlainTextObject>().All(lRwr) : false);
            // The tooltip, submit button and style group checks read the first object only.
            Client.DCA6().xWcH().Info.gW9T(!string.IsNullOrEmpty(first.ToolTip));
            Client.DCA6().pWc2().Info.gW9T(first.SubmitButton != null);
            Client.DCA6().RWce().Info.gW9T(!string.IsNullOrEmpty(first.SelectedStyleGroup));
            if (first is DynamicPanel)
            {
	            var panels = objects.ATu5<DynamicPanel>().ITqD();
	            SyJX.eWdI(single);
	            SyJX.Visible = single;
                QyJA.Info.gW9T(panels.All(frwK));
                Client.DCA6().TriggerMouseIxCommand.Info.gW9T(panels.All(hrwU));
                pyuh.Info.gW9T(panels.All(jrwm));
                HyuM.Info.gW9T(panels.All(lrwC));
                oyJL.Info.gW9T(panels.All(nrwi));
                ryJz.Info.gW9T(panels.All(prwL));
                Nyuw.Info.gW9T(panels.All(rrwB));
                myut.Info.gW9T(panels.All(urWY));
            }
            else if (first is ReferenceDiagramObject)
            {
                Client.DCA6().rWcK().Info.gW9T(objects.ATu5<ReferenceDiagramObject>().All(hX2n));
            }
            else if (first is Layer)
            {
                var layers = objects.ATu5<Layer>().ITqD();
                Client.DCA6().TriggerMouseIxCommand.Info.gW9T(layers.All(jX2Z));
            }
            else if (first is InlineFrame)
            {
                var singleFrame = objects.Count() == 1;
                lyui.eWdI(singleFrame);
                lyui.Visible = singleFrame;
                var frames = objects.ATu5<InlineFrame>().ITqD();
                ryuP.Info.gW9T(frames.All(fIw_));
                Byuk.Info.gW9T(frames.All(bJBB));
                Tyu3.Info.gW9T(frames.All(dJBm));
                var preview = ((InlineFrame)first).Preview;
                ((TxCT.pxCG)ayu1.Info).GWpr(new[] { InlineFrame.GetFramePreviewString(preview) });
                ayu1.Info.gW9T(InlineFrame.GetFramePreviewString(preview));
            }
            else if (first is TextBox)
            {
                var inputType = ((TextBox)first).Type;
                ((TxCT.pxCG)iyux.Info).GWpr(new[] { InputTypeFunctions.ToDisplayString(inputType) });
            }
            else if (first is Screenshot)
            {
                Client.DCA6().MWcZ().Info.gW9T(objects.ATu5<Screenshot>().WTqi(oKds));
                Client.DCA6().JWcD().Info.gW9T(objects.ATu5<Screenshot>().All(qKds));
            }
            else if (first is ImageBox)
            {
                var selected = objects.ITqD();
                Client.DCA6().bWcT().Info.gW9T(selected.ATu5<ImageBox>().All(sKds));
                var images = selected.ATu5<ImageBox>().ITqD();
                var enabled = images.WTqi(uKdl);
                NyJY.eWdI(enabled);
                EyJr.eWdI(enabled);
                XyJ6.eWdI(enabled);
                Client.DCA6().bWcT().eWdI(enabled);
                Client.DCA6().YWck().eWdI(images.WTqi(wKds));
            }
            else if (first is SelectionButton)
            {
                nyuG.eWdI(objects.ATu5<SelectionButton>().WTqi(xKds));
                CyuE.eWdI(objects.ATu5<SelectionButton>().WTqi(yKds));
            }
            else if (first is VectorShape)
            {
                var shapes = objects.ATu5<VectorShape>().ITqD();
                var allShapes = objects.VTqO<VectorShape>();
                Client.DCA6().UWN0().eWdI(allShapes);
                var anyShape = shapes.WTqi(BKdv);
                Client.DCA6().BWNx().eWdI(allShapes);
				CyqR.eWdI(anyShape);
                Client.DCA6().kWNg().eWdI(allShapes);
				oyqx.eWdI(anyShape);
                Iyqa.eWdI(allShapes);
                var matchCount = shapes.DT4X(CKdY, 2);
                var several = matchCount > 1;
                // This entry needs at least one match; the next three need more than one.
                Client.DCA6().UWcS().eWdI(matchCount > 0);
                Client.DCA6().AWcp().eWdI(several);
                Client.DCA6().RWcY().eWdI(several);
                Client.DCA6().IWNM().eWdI(several);
                // This one counts all shapes, not just the matches above.
                Client.DCA6().HWcj().eWdI(shapes.Count > 1);
                Client.DCA6().nWcE().Info.gW9T(shapes.WTqi(DKdK));
            }
        }

        private static void TyBl(object sender, object args)
        {
        	var selected = Selection.ITqD();
        	if (!selected.PTqx())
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

        public static void jyBZ(ICollection<string> ids, object tooltip, IEnumerable<YJv.oJ2> targets = null)
        {
        	// A non-string argument throws InvalidCastException here, while null passes through as
        	// a null text.
        	var text = (string)tooltip;
        	var objects = targets ?? bymT(ids);
        	if (!objects.PTqx())
        	{
        		// If no objects are found, Kym0 supplies the fallback set.
        		objects = Kym0();
        	}

        	// The write is skipped when every object already has this text.
        	if (objects.WTqi(obj => obj.ToolTip != text))
        	{
        		ApplyValue<string, YJv.oJ2>(objects, text, obj => obj.ToolTip, (obj, value) => obj.ToolTip = value);
        	}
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

        public static void OyBb(ICollection<string> ids, object submitButtonPath)
        {
        	// A value of any other type throws InvalidCastException here, while null passes
        	// through.
        	var path = (CF6.oFZ)submitButtonPath;
        	var objects = LJz.DiagramObjectExtensions.OfTypeName(GetAllObjects(true), ids).ITqD();
        	// The write is skipped when every object already has this path.
        	if (objects.WTqi(obj => obj.SubmitButton != path))
        	{
        		ApplyValue<CF6.oFZ, YJv.oJ2>(objects, path, obj => obj.SubmitButton, (obj, value) => obj.SubmitButton = value);
        	}
        }

        #endregion

        private static void nyBD(object sender, object args)
        {
            Editor.ConvertToImage(false);
        }

        private static void cyB7(object sender, object args)
        {
            Editor.ConvertToImage(true);
        }

        public static void uyBo(object sender, object args)
        {
            Editor.pMYU(true, false);
        }

        private static void YyB8(object sender, object args)
        {
            Editor.pMYU(false, false);
        }
    }
}
