/*
 * Provides editing commands for a diagram's selection: delete, limbo, several kinds of select,
 * grouping into a new layer, per-layer iEN edits, locking reference objects as background,
 * combining into an image, and SVG output. Most commands build a CommandEditBase and pass it to
 * mMUh, which validates it, may complete a pending move inside the HMUy scope, attaches handlers
 * and passes it to Client.Ixc().RCQS. eMUM wraps that mMUh call in a disposable, so property
 * changes made inside its using block come before the edit is handed on. Group and CreateMaster go
 * through BMUq, which settles the current mode and calls iMSx before acting on a selection.
 */
namespace PM6
{
    using Lg5;
    using NcI;
    using vxqL = global::Geometry.Vector2D;
    using global::MelsaVanLib.Edits;
    using global::MelsaVan.Models.Grid;
    using tn0;
    using Quaratia.DocumentModel;
    using gcD;
    using hKg;
    using iHx;
    using jSk;
    using Wgh;
    using cSr;
    using Nxuv;
    using YJv;
    using LJz;
    using AppRuntime;
    using RFO;
    using nxqb;
    using OSi;
    using OSb;
    using hF7;
    using pxsC;
    using Jm8;
    using DiagramEdits;
    using oEk;
    using wEP;
    using pJE;
    using Quaratia.TypeDictionaryAutogen.Wrappers;
    using exQj;
    using Quaratia.DocumentModel.Objects;
    using ugr;
    using HxxX;
    using YgM;
    using Ahf;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    public partial class RMZ : GridTrackSizeList
    {
        /// <summary>
        /// Records an edit for undo and then wires its events. Returns false without wiring
        /// anything when Tc1.IsValid rejects the edit.
        /// </summary>
        public bool mMUh(CommandEditBase edit, bool getFocus = true)
        {
            if (!NcI.Tc1.IsValid(edit))
                return false;
            // HMUy returns null when OMpT has nothing; a using block on null disposes nothing, so
            // the rest still runs.
            using (HMUy())
            {
                // When GetOptionA reports true, CompleteMove(null) runs before the new edit is wired, inside the
                // scope from HMUy.
                if (GetOptionA())
                    CompleteMove(null);
                // All four handlers are attached before the edit reaches RCQS; messages raised by
                // the edit go to wMUT and appear as information messages.
                edit.DvwS(new EventHandler(OnValuePicked));
                edit.DvwY(new EventHandler(OnValueApplied));
                edit.Wvwp(new EventHandler(RMrq));
                edit.Ovwj(new EventHandler<CommandEditBase.MessageEventArgs>(wMUT));
                Client.Ixc().RCQS(edit);
                // With getFocus false the focus is left where it is.
                if (getFocus)
                    Focus();
                return true;
            }
        }

        public IDisposable eMUM(CommandEditBase edit, bool getFocus = true)
        {
            // mMUh is not called here but wrapped in a delegate; YMUJ and aMUu use the result to
            // guard a using block in which they change objects, and mMUh's bool result is dropped.
            return new Disposables.DisposableAction(new Ogg(() => this.mMUh(edit, getFocus)), null);
        }

        public IDisposable HMUy()
        {
            tn0.Vnt c = OMpT();
            if (c != null)
                return c.rCEY();
            return (IDisposable) null;
        }

        private void wMUT(object sender, CommandEditBase.MessageEventArgs e)
        {
            AppRuntime.AppHost.ShowInformationMessage(e.Message);
        }

        public bool Delete(bool allAdaptiveViews = false, IEnumerable<oJ2> objects = null)
        {
            // Deleting is refused while text is being edited, before any mode gets a chance.
            if (IsTextEditing())
                return false;
            // Any oyw2 entry whose IsBusy holds and whose Delete succeeds handles the whole delete,
            // and the selection is left untouched.
            foreach (DiagramMode current in this.oyw2)
            {
                if (current.IsBusy && current.Delete())
                    return true;
            }
            // When no objects are given, the current Selection is used; it goes through ITqD
            // before the selection is cleared or replaced below.
            objects = Wgh.zgc.ITqD<oJ2>(objects ?? (IEnumerable<oJ2>)this.Selection);
            // Nothing to delete returns false without touching the selection or calling QMro.
            if (Wgh.zgc.IsEmpty((object)objects))
                return false;
            // All-locked or none-locked clears the selection and deletes every object; a mix keeps
            // the locked ones selected and deletes only the unlocked ones, e.g. {A locked, B, C}
            // leaves A selected and removes B and C.
            if (DiagramObjectExtensions.AllLocked(objects, false) || DiagramObjectExtensions.NoneLocked(objects, false))
                this.ClearSelection(false, true);
            else
            {
                SelectOnly(DiagramObjectExtensions.Locked(objects, false), false, true);
                objects = DiagramObjectExtensions.Unlocked(objects, false);
            }
            // The non-short-circuit | evaluates both sides; either flag makes fMUv delete every
            // object, adaptive or not, in one edit.
            if (Client.rCA5().EditAllAdaptive | allAdaptiveViews)
                mMUh(fMUv(objects, true, RetainAnn.None), true);
            else
            {
                // Only adaptive objects go into this list; the others are handled by mkK.
                List<oJ2> destruction = Wgh.zgc.ITqD<oJ2>(Wgh.zgc.bTuF<oJ2>((IEnumerable<oJ2>) objects, (igb<oJ2, bool>) (a => a.Adaptive)));
                if (Wgh.zgc.PTqx<oJ2>(destruction))
                {
                    mMUh(fMUv(destruction, true, RetainAnn.None), true);
                    // The remaining non-adaptive objects are removed inside CreateCombineScope,
                    // right after the adaptive edit is wired; without adaptive objects mkK removes
                    // them all directly.
                    using (CommandEditBase.CreateCombineScope())
                        Client.Ixc().mkK(DiagramObjectExtensions.ExceptObjects<oJ2>(objects, destruction));
                }
                else
                    Client.Ixc().mkK(objects);
            }
            // Every path that deletes ends with QMro(null).
            this.QMro(null);
            return true;
        }

        public bool Limbo()
        {
            // The command does nothing unless the client's capabilities allow Limbo.
            if (!Quaratia.Platform.Controls.CapabilitiesHelper.Limbo(Client.Capabilities))
                return false;
            // The selection is copied before IsTextEditing runs, so the list reflects the state at entry.
            IEnumerable<oJ2> destruction = Wgh.zgc.ITqD<oJ2>(this.Selection);
            if (IsTextEditing())
                return false;
            // If prs holds for the copied list, false is returned before the selection is changed.
            if (Wgh.zgc.prs((object)destruction))
                return false;
            // Locking is handled as in Delete: a mix keeps locked objects selected and moves only
            // the unlocked ones.
            if (DiagramObjectExtensions.AllLocked(destruction, false) || DiagramObjectExtensions.NoneLocked(destruction, false))
                this.ClearSelection(false, true);
            else
            {
                SelectOnly(DiagramObjectExtensions.Locked(destruction, false), false, true);
                destruction = Wgh.zgc.ITqD<oJ2>(DiagramObjectExtensions.Unlocked(destruction, false));
            }
            ((QHs)Client.nCA0()).mkK(destruction);
            return true;
        }

        private CommandEditBase sMU0(oJ2 item, RetainAnn retainAnn)
        {
            // A single item is wrapped in a sequence with includeRelated false, so its layers are
            // not flattened.
            return fMUv(Wgh.zgc.WTqS<oJ2>(item), false, retainAnn);
        }

        internal CommandEditBase fMUv(IEnumerable<oJ2> objects, bool includeRelated = true, RetainAnn retainAnn = RetainAnn.None)
        {
            // With includeRelated true, FlattenLayers expands layers so nested objects are
            // included; the active layer and retainAnn go to uMYm.
            return this.uMYm(!includeRelated ? objects : DiagramObjectExtensions.FlattenLayers(objects, true), this.GetActiveLayer(), retainAnn);
        }

        public bool SelectSimilar()
        {
            // The object RTqu picks from the selection is the pattern; an empty result returns
            // false.
            oJ2 oJ2 = Wgh.zgc.RTqu<oJ2>(this.Selection);
            if (oJ2 == null)
                return false;
            var type = oJ2.StyleTypeName;
            // Every diagram object whose StyleTypeName equals the pattern's is selected, replacing
            // the current selection, e.g. selecting one of three objects with the same
            // StyleTypeName selects all three.
            this.SelectOnly(Wgh.zgc.bTuF<oJ2>(this.DiagramObjects,
                 (igb<oJ2, bool>)( a => a.StyleTypeName == type
                    ))
                ,
                false, true);
            return true;
        }

        public void qMUs()
        {
            // The selection goes to YyK7 with a fresh SVG context and false as its last flag.
            eKU.YyK7(this.Selection, ImageBox.SvgContext(), false);
        }

        public void TMUm()
        {
            // The whole diagram is written: the context takes the diagram's bounds, yMcz draws
            // within the km68 scope, then all objects go to YyK7 with true.
            RenderContext c = ImageBox.SvgContext();
            ((vxu2)c.z0uW()).eWOX((IPointQuad)this.Diagram.Bounds);
            using (dxQC.km68(c.z0uW(), this.Tywa, double.NaN, double.NaN))
            {
                this.yMcz(c.z0uW());
            }
            eKU.YyK7(this.Diagram.DiagramObjects, c, true);
        }

        public void CombineToImage(bool svg)
        {
            SameContainerObjectList e = this.Selection;
            tJh diagram = DiagramObjectExtensions.Diagram(e);
            // Objects are flattened so nested ones are part of the image.
            List<oJ2> oJ2List = Wgh.zgc.ITqD<oJ2>(DiagramObjectExtensions.FlattenObjects(e, true, true, true, true, false, false, null));
            ImageBox imageBox = ImageBox.CombineToImageBox(diagram, oJ2List, e, svg, out List<CommandEditBase> localMods);
            // One combined edit removes the selection (retaining all via RetainAnn.All), inserts
            // the image box into diagram.o0ti() at zero offset, and applies fv0S with the first
            // selected object's U0TJ; the selection is read before any of these edits is wired.
            List<CommandEditBase> mArrays = new List<CommandEditBase>()
              {
                this.fMUv(e, true, RetainAnn.All),
                (CommandEditBase) this.OMYW(imageBox, diagram.o0ti(), vxqL.Zero, null),
                (CommandEditBase) wEP.uEl.fv0S(diagram, imageBox, Wgh.zgc.First<oJ2>((IEnumerable<oJ2>)this.Selection).U0TJ())
              };
            // Edits produced while building the image box run after the three above.
            mArrays.AddRange((IEnumerable<CommandEditBase>)localMods);
            this.mMUh(new wce((IEnumerable<CommandEditBase>)mArrays), true);
        }

        [SpecialName]
        internal IEnumerable<oJ2> pMji()
        {
            // Without GetActiveLayer, the candidates come from WMXM; otherwise all layers under GetActiveLayer are
            // walked.
            if (this.GetActiveLayer() == null)
                return this.WMXM();
            return this.GetActiveLayer().GetNestedObjects(false);
        }

        public bool SelectAll()
        {
            if (this.IsTextEditing())
                return false;
            // Inside an xSy, select-all is handed to its panel (when there is one) and diagram
            // objects are not selected.
            if (this.cMjt() is xSy xsy)
            {
                VSR panel = xsy.JyxP();
                if (panel != null)
                    panel.GyRt();
                return true;
            }
            // When the current mode does not select, iygm is called first.
            if (!DiagramModeExtMethods.Select(this.cMjt()))
                this.cMjt().iygm();
            this.SelectOnly(this.pMji(), false, true);
            return true;
        }

        public void SelectAllBelow()
        {
            // Candidates come from pMji, so the active layer limits the range; only those passing
            // IsBelowOrigin stay selected.
            this.SelectOnly(Wgh.zgc.bTuF<oJ2>(this.pMji(), new igb<oJ2, bool>(this.IsBelowOrigin)), false, true);
        }

        public void SelectAllAbove()
        {
            this.SelectOnly(Wgh.zgc.bTuF<oJ2>(this.pMji(), new igb<oJ2, bool>(this.IsAboveOrigin)), false, true);
        }

        public bool Group()
        {
            // Returns whether there was a selection; vMUW runs only then.
            return this.BMUq(new Action(this.vMUW));
        }

        public void vMUW()
        {
            // td holds the data the fgb and fgc callbacks share.
            td state = new td();
            List<oJ2> list = Wgh.zgc.ITqD<oJ2>(this.Selection);
            // The deep selection is kept besides the top-level list, which is what iEN moves.
            state.selectionDeep = this.GetSelectedObjects(true);
            tJh diagram = DiagramObjectExtensions.Diagram(this.Selection);
            // Text styles are captured per view before the grouping edit exists (fgb), so the edit
            // can apply them to the new layer for each view (fgc).
            state.viewToObjectsToStyles = new Dictionary<Jm8.Pma, IDictionary<oJ2, lxxp>>();
            RFO.SF0.V0xE(diagram, new Callback<Jm8.Pma>(state.fgb), true, false);
            // The new layer is built from diagram.Vmsi() and placed in the active layer by OMYW at
            // a default offset.
            state.newLayer = new Quaratia.DocumentModel.Objects.Layer(diagram.Vmsi());
            // The style callback and the layer edit go in as one DiagramActionEdit.
            this.mMUh(new DiagramActionEdit(diagram, new Callback<Jm8.Pma>(state.fgc), new CommandEditBase[] { new iEN(diagram, list, state.newLayer, this.OMYW(state.newLayer, this.GetActiveLayer(), default(vxqL), null), false, true) }), true);
        }

        [SpecialName]
        public bool kMjP()
        {
            // True when ATu5 of the selection yields any Layer.
            return Wgh.zgc.PTqx<Quaratia.DocumentModel.Objects.Layer>((IEnumerable<Quaratia.DocumentModel.Objects.Layer>)Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Layer>(this.Selection));
        }

        public void SMUB()
        {
            te state = new te();
            state.fgd = this;
            // iMSx runs before the selection is read.
            this.iMSx();
            state.parentDiagram = DiagramObjectExtensions.Diagram(this.Selection);
            IEnumerable<Quaratia.DocumentModel.Objects.Layer> list = Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Layer>(this.Selection);
            // fge builds one iEN per selected layer; all of them are wired as one combined edit.
            this.mMUh(new wce((IEnumerable<CommandEditBase>)Wgh.zgc.Select<Quaratia.DocumentModel.Objects.Layer, iEN>(list, new igb<Quaratia.DocumentModel.Objects.Layer, iEN>(state.fge))), true);
        }

        public void YMUJ()
        {
            // Only unlocked reference objects are taken, so objects already locked are left alone.
            List<ReferenceDiagramObject> list = Wgh.zgc.ITqD<ReferenceDiagramObject>(Wgh.zgc.bTuF<ReferenceDiagramObject>(Wgh.zgc.ATu5<ReferenceDiagramObject>(this.Selection), (igb<ReferenceDiagramObject, bool>) (a => !a.IsLocked)));
            using (this.eMUM(new QhO(list), true))
            {
                foreach (ReferenceDiagramObject diagramObject in list)
                {
                    diagramObject.IsLocked = true;
                    diagramObject.IsBackground = true;
                    // Each object is also passed through q0h3 with a zero vector.
                    diagramObject.q0h3(vxqL.Zero, true, true);
                }
            }
        }

        public void aMUu()
        {
            // Only locked reference objects are taken; unlocking does not call q0h3.
            List<ReferenceDiagramObject> list = Wgh.zgc.ITqD<ReferenceDiagramObject>(Wgh.zgc.bTuF<ReferenceDiagramObject>(Wgh.zgc.ATu5<ReferenceDiagramObject>(this.Selection), (igb<ReferenceDiagramObject, bool>) (a => a.IsLocked)));
            using (this.eMUM(new QhO(list), true))
            {
                foreach (ReferenceDiagramObject diagramObject in list)
                {
                    diagramObject.IsLocked = false;
                    diagramObject.IsBackground = false;
                }
            }
        }

        public bool CreateMaster()
        {
            return this.BMUq(new Action(this.CreateMasterFromSelection));
        }

        private bool BMUq(Action a)
        {
            // An enclosing dynamic panel form is handled first; otherwise, when EditsPoints holds,
            // qMnf runs.
            if (this.cMjt() is xSy enclosingDynamicPanelForm)
                enclosingDynamicPanelForm.qyxs(false);
            else if (DiagramModeExtMethods.EditsPoints(this.cMjt()))
                this.qMnf();
            // iMSx runs after the mode is settled and before the selection is checked.
            this.iMSx();
            // The selection is tested after iMSx, so a selection emptied by it skips the action
            // and returns false.
            bool hasSelection = Wgh.zgc.PTqx<oJ2>(this.Selection);
            if (hasSelection)
                a();
            return hasSelection;
        }
    }
}
