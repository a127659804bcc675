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
    /// Members of bM9 moved here from its other halves: the SVG conversion (hKg.eKU), the
    /// input-type and frame-preview drop-downs (on ListControls.ListControl, build C's BxC8.vxCa),
    /// the text fit and the shape operations. Those that still wait on lost pieces are in bM9.8.cs.
    /// </summary>
    public abstract partial class bM9
    {

        // moved from bM9.cs
        private static void OnConvertToSvg(object source, object e)
        {
            hKg.eKU.ConvertToSvg(Editor, Selection);
        }

        // moved from bM9.2.cs
        private static void Lymr(object sender, object e)
        {
            // The dropdown index selects from Values, so the dropdown entries must stay in the
            // same order as that list.
            Nymp(null, Wgh.zgc.ITqD<InputType>(InputTypeFunctions.Values())[((ListControls.ListControl)sender).SelectedIndex]);
        }

        private static void HyWT(object sender, object e)
        {
            ListControls.ListControl dropdown = (ListControls.ListControl)sender;
            FramePreview preview = FramePreview.None;
            // Index 0 and any unlisted index leave the preview as None.
            switch (dropdown.SelectedIndex)
            {
                case 1:
                    preview = FramePreview.Video;
                    break;
                case 2:
                    preview = FramePreview.Map;
                    break;
                case 3:
                    // Custom preview needs a size first. If that call returns no value, nothing is
                    // changed.
                    BmV.ImageAsset? customSize = hKg.eKU.OyKP(false);
                    if (customSize.HasValue)
                    {
                        // The preview kind is set before the custom size is applied.
                        VyW0(null, FramePreview.Custom);
                        eyWv(null, customSize.Value);
                    }
                    // Return here so the fall-through below does not overwrite Custom with None.
                    return;
            }

            VyW0(null, preview);
        }

        // moved from bM9.4.cs
        private static void zyB0(Object sender, Object e)
        {
            List<global::MelsaVanLib.Edits.CommandEditBase> edits;

            edits = new List<global::MelsaVanLib.Edits.CommandEditBase>();
            // Each shape adds one edit. All of them are submitted as a single batch, so an empty
            // selection submits an empty batch.
            foreach (VectorShape shape in zgc.ATu5<VectorShape>(Selection))
            {
                Y2a.I2u result;

                result = shape.FitTextToHeight();
                edits.Add(TextEditCommands.TextEditCommand.Create(shape, result));
            }

            SubmitEdit(new gcD.wce(edits));
        }

        private static void AyBv(Object sender, Object e)
        {
            Editor.UnionShapes();
        }

        private static void dyBs(Object sender, Object e)
        {
            Editor.IntersectionShapes();
        }

        private static void NyBm(Object sender, Object e)
        {
            Editor.DifferenceShapes();
        }

        private static void pyBW(Object sender, Object e)
        {
            Editor.vMU8();
        }

        private static void JyBq(Object sender, Object e)
        {
            Editor.FlipVectorShapes(true);
        }

        private static void eyB4(Object sender, Object e)
        {
            Editor.FlipVectorShapes(false);
        }

        private static void DyBO(Object sender, Object e)
        {
            Editor.ConvertToPoints();
        }

        private static void TyBK(Object sender, Object e)
        {
            Editor.CurveAllPoints();
        }

        private static void ByBQ(Object sender, Object e)
        {
            Editor.SharpenAllPoints();
        }
    }
}
