using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace YJv
{
    /// <summary>
    /// Members of oJ2 that need the SVG renderer Nxuv.vxu2's drawing members, which are not
    /// written yet (its readable twin is Quaratia.Platform.SVGRenderer, build B's MrnF.Trn1).
    /// </summary>
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        public BmV.ImageAsset U0hL(nxqb.IPointQuad viewBounds, cBB.QBo editor, bool letterBox = false)
        {
            IxxO.hxx0 text = editor.h0eV();
            Nxuv.vxu2 viewBox = new Nxuv.vxu2(Quaratia.Platform.RichTextServices.LineHeightOptions.Browser);

            // Orthogonal connectors, and vector shapes when letterBox is requested, keep their
            // aspect ratio inside the view box.
            if (this is Connector connector && connector.IsOrthogonal || this is VectorShape && letterBox)
            {
                viewBox.IWRn = ViewBoxMode.LetterBox;
            }
            else if (this is VectorShape || this is ImageBox)
            {
                viewBox.IWRn = ViewBoxMode.Stretchy;
                // A stretchy view box is offset by the view origin here, and below it is given
                // bounds translated by -Location instead of the raw viewBounds.
                viewBox.DWOS(viewBounds.Location);
            }
            else
            {
                viewBox.IWRn = ViewBoxMode.Normal;
            }

            global::Geometry.Vector2D location = Location;
            viewBox.tCyc(true);
            global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext renderer = new global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext(ixuW.hxuD.LWuE(viewBox, text, true), false, false, null);
            renderer.O0u7(false);
            renderer.ReferenceStack = editor.U0eR();
            if (this is Screenshot screenshot)
            {
                renderer.TextStyleWriter = new global::Quaratia.DocumentModel.Utility.RichTextStyleWriter(editor.RelativeFolder, editor.PageIdToNameMapping);
                // The extra path is set only when the editor maps the referenced package id to a
                // string.
                if (editor.K0eB()[screenshot.ReferredPackageId] is string path)
                    renderer.TextStyleWriter.containerId = IVT.HVG.tTxS(new[] { wxDc.FxDB.bJku(293450), path });
            }
            Render(renderer);
            viewBox.dWOA(viewBox.IWRn != ViewBoxMode.Stretchy ? viewBounds : viewBounds.Translate(-location));
            return viewBox.TWOe();
        }
    }
}
