/*
 * Shows a collapsible inspector panel that hosts a geometry editor for the objects in a selection.
 * The constructor builds the editor from the selection's client in inspector mode and makes it the
 * panel's content. Update reads the selection's diagram objects, derives flags about their kinds
 * and fit or corner settings, activates the editor if needed, and pushes the flags and objects to
 * it. SCDU routes a curve to one of two editor calls, and Dispose disposes the selection before
 * the base panel.
 */
namespace Lq1
{
    public class Eq5 : global::Quaratia.Platform.CollapsibleHeaderPanel, fqW.XqD, System.IDisposable
    {
        /// <summary>
        /// Source of the diagram objects read by SCDU and Update; it is disposed together with this
        /// panel.
        /// </summary>
        private readonly fqX.Eqp selection;
        public readonly du7.wuQ wt4p;

        /// <summary>
        /// The inspector's geometry section for fqX.Eqp (its only caller, "new Eq5(this, c)"): the
        /// multi-object geometry editor in inspector mode, with the caller's extra pane, is the
        /// section's content. No build keeps this constructor (build A's twin OrbE.hrbG and build
        /// B's Oxu.Yx6 lack it too), so the header text and setting key are not known: the header
        /// is left empty and the collapsed state is not stored.
        /// </summary>
        public Eq5(fqX.Eqp selection, GnV.JnP customExtraPane = null) : base(string.Empty)
        {
            this.selection = selection;
            this.wt4p = new du7.wuQ(selection.Client, Quaratia.Client.ToolBoxes.Components.GeometryEditorMode.Inspector, "", customExtraPane);
            this.Content = this.wt4p;
        }

        public override void mCDS()
        {
        }

        public void SCDU(gxqi.Qxqy curve, Quaratia.Platform.GeometryEditType editType)
        {
            // With no edit type, or with exactly one selected object, the curve goes to wtKT. Only
            // with two or more objects, or a null list, does CtK0 get it with the edit type: two
            // objects and a non-None type reach CtK0.
            if (editType == Quaratia.Platform.GeometryEditType.None)
            {
                this.wt4p.wtKT(curve);
                return;
            }

            System.Collections.Generic.List<YJv.oJ2> objects = this.selection.DiagramObjects;
            bool singleObject = objects != null && Wgh.zgc.Count<YJv.oJ2>(objects) == 1;
            if (singleObject)
            {
                this.wt4p.wtKT(curve);
                return;
            }

            this.wt4p.CtK0(curve, editType);
        }

        public void Update()
        {
            System.Collections.Generic.List<YJv.oJ2> objects = Wgh.zgc.ITqD<YJv.oJ2>(this.selection.DiagramObjects);
            bool multipleSelected = objects.Count > 1;
            bool allNonVector = false;
            bool hasSelectionButton = false;
            bool hasImage = false;
            bool hasPreservedCorners = false;
            bool allImagesRaster = false;
            bool hasDynamicPanel = false;
            bool hasPercentWidthPanel = false;
            bool multipleNonVector = false;
            bool hasAutoFitWidth = false;
            bool hasAutoFitHeight = false;

            // With no objects every flag below stays false.
            if (objects.Count > 0)
            {
                // The has-flags negate WTqi over the opposite test, so each of them is the inverse
                // of WTqi holding for "lacks the property" across the objects.
                allNonVector = Wgh.zgc.WTqi<YJv.oJ2>(objects,
                    obj => !(obj is Quaratia.DocumentModel.Objects.VectorShape));
                hasAutoFitWidth = !Wgh.zgc.WTqi<YJv.oJ2>(objects,
                    obj => !(obj is Quaratia.DocumentModel.Objects.RichTextObject richText) || !richText.AutoFitWidth);
                hasAutoFitHeight = !Wgh.zgc.WTqi<YJv.oJ2>(objects,
                    obj => !(obj is Quaratia.DocumentModel.Objects.TextRectObject textRect) || !textRect.AutoFitHeight);
                // Needs both conditions: two non-vector objects give true, while a single
                // non-vector object gives false.
                multipleNonVector = allNonVector & multipleSelected;
                hasSelectionButton = !Wgh.zgc.WTqi<YJv.oJ2>(objects,
                    obj => !(obj is Quaratia.DocumentModel.Objects.SelectionButton));
                hasImage = !Wgh.zgc.WTqi<YJv.oJ2>(objects,
                    obj => !(obj is Quaratia.DocumentModel.Objects.ImageBox));
                hasPreservedCorners = !Wgh.zgc.WTqi<YJv.oJ2>(objects,
                    obj => !(obj is Quaratia.DocumentModel.Objects.ImageBox image) || !image.PreserveCornersEnabled);
                // Judged only over what ATu5 yields for ImageBox, not over the whole selection.
                allImagesRaster = Wgh.zgc.WTqi<Quaratia.DocumentModel.Objects.ImageBox>(
                    Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.ImageBox>(objects),
                    imageBox => !imageBox.IsBaseImageVector);
                hasDynamicPanel = !Wgh.zgc.WTqi<YJv.oJ2>(objects,
                    obj => !(obj is Quaratia.DocumentModel.Objects.DynamicPanel));
                hasPercentWidthPanel = !Wgh.zgc.WTqi<YJv.oJ2>(objects,
                    obj => !(obj is Quaratia.DocumentModel.Objects.DynamicPanel panel) || !panel.IsPercentWidth);
            }

            // The editor is switched on and its parent shown only when it is not already
            // effectively active.
            if (!this.wt4p.IsEffectivelyActive())
            {
                this.wt4p.SetActive(true);
                this.wt4p.Parent.Visible = true;
            }

            // All ten arguments are bool, so swapping two still compiles. Their order must match
            // Jt1F's parameters.
            this.wt4p.Jt1F(allNonVector, hasImage, hasPreservedCorners, allImagesRaster, hasDynamicPanel,
                hasPercentWidthPanel, multipleNonVector, hasSelectionButton, hasAutoFitWidth, hasAutoFitHeight);
            // Objects is assigned after the flags are passed, followed by BtKu and atKy on the
            // same editor.
            this.wt4p.Objects = objects;
            this.wt4p.BtKu("");
            this.wt4p.atKy();
        }

        public override void Dispose()
        {
            // The selection is disposed before the base panel.
            this.selection.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Runs only through the fqW.XqD interface and blurs this panel.
        /// </summary>
        void fqW.XqD.UCD5()
        {
            this.Blur();
        }
    }
}
