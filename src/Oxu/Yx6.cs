using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using DrxM;
using FRF;
using dnb;
using ex8;
using hNx;
using txJ;

namespace Oxu
{
    public partial class Yx6 : oNb, cxa, IDisposable
    {
        private readonly Nxo target;
        public readonly jnV OjuQ;

        public override void fFNS()
        {
        }

        public void yFN7(prxs a, GeometryEditType b)
        {
            // With the default edit type, the command goes through Hj4M no matter what is
            // selected.
            if (b == default)
            {
                OjuQ.Hj4M(a);
                return;
            }

            var objects = target.DiagramObjects;

            // A selection of exactly one object also goes through Hj4M. A null object collection
            // falls through to yj4a.
            if (objects is not null && FHt.jHD.Count<sR1>(objects) == 1)
            {
                OjuQ.Hj4M(a);
                return;
            }

            // Only reached with a non-default edit type and a selection that is not a single
            // object.
            OjuQ.yj4a(a, b);
        }

        public void Update()
        {
            var selection = FHt.jHD.c2ed<sR1>(target.DiagramObjects);
            var multipleSelection = selection.Count > 1;

            var vectorShapesOnly = false;
            var selectionButtonsOnly = false;
            var imagesOnly = false;
            var preserveCornersEnabled = false;
            var rasterImagesPresent = false;
            var dynamicPanelsOnly = false;
            var percentWidthEnabled = false;
            var multipleVectorShapes = false;
            var autofitWidthEnabled = false;
            var autofitHeightEnabled = false;

            // With an empty selection every flag keeps its false value, so no option is turned on.
            if (selection.Count > 0)
            {
                vectorShapesOnly = !FHt.jHD.b2eI<sR1>(selection, static obj => !(obj is VectorShape));

                autofitWidthEnabled = !FHt.jHD.b2eI<sR1>(selection, static obj => !(obj is RichTextObject textObj) || !textObj.AutoFitWidth);

                autofitHeightEnabled = !FHt.jHD.b2eI<sR1>(selection, static obj => !(obj is TextRectObject textObj) || !textObj.AutoFitHeight);

                // This is set only when all the shapes are vector shapes and more than one object
                // is selected.
                multipleVectorShapes = vectorShapesOnly & multipleSelection;

                selectionButtonsOnly = !FHt.jHD.b2eI<sR1>(selection, static obj => !(obj is SelectionButton));

                imagesOnly = !FHt.jHD.b2eI<sR1>(selection, static obj => !(obj is ImageBox));

                preserveCornersEnabled = !FHt.jHD.b2eI<sR1>(selection, static obj => !(obj is ImageBox imageBox) || !imageBox.PreserveCornersEnabled);

                // Only the ImageBox items of the selection are tested here. Other object kinds do
                // not affect this flag.
                rasterImagesPresent = FHt.jHD.b2eI<ImageBox>(FHt.jHD.S2Eh<ImageBox>(selection), static imageBox => !imageBox.IsBaseImageVector);

                dynamicPanelsOnly = !FHt.jHD.b2eI<sR1>(selection, static obj => !(obj is DynamicPanel));

                percentWidthEnabled = !FHt.jHD.b2eI<sR1>(selection, static obj => !(obj is DynamicPanel panel) || !panel.IsPercentWidth);
            }

            var enabled = true;

            // The panel's enabled state and visibility are written only when they differ from the
            // current state.
            if (OjuQ.yYLP() != enabled)
            {
                OjuQ.VYLW(enabled);
                OjuQ.xYQN().Visible = enabled;
            }

            OjuQ.Ij4S(
                enabled & vectorShapesOnly,
                enabled & imagesOnly,
                preserveCornersEnabled,
                rasterImagesPresent,
                enabled & dynamicPanelsOnly,
                percentWidthEnabled,
                enabled & multipleVectorShapes,
                enabled & selectionButtonsOnly,
                autofitWidthEnabled,
                autofitHeightEnabled);

            if (enabled)
            {
                OjuQ.Objects = selection;
            }
            else
            {
                OjuQ.rj4d();
            }

            OjuQ.lj4B("");
            OjuQ.wj4w();
        }

        public override void Dispose()
        {
            // The target is disposed before the base class runs its own cleanup.
            target.Dispose();

            base.Dispose();
        }

        void cxa.UFNx()
        {
            OYUP();
        }
    }
}
