/*
 * Paints a tile of the stored size. It fills the bounds with one of six background brushes, picked
 * from the text's character code, and then draws the text over it in bold at fontSize. Everything
 * is drawn at 0.2 opacity unless the provider is effectively active.
 */
namespace JAH
{
    using System;

    public class XAd : Tto.JnPProvider
    {
        private readonly string text;
        private readonly double fontSize;
        private readonly global::Quaratia.SizeD size;
        private static readonly nxAg.NxAU[] backgroundBrushes;

        private void PaintInitial(object sender, rvy.pvb e)
        {
            Ix7j.jx7C graphics = e.uvkq();
            using (IDisposable opacity = exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), IsEffectivelyActive() ? 1.0 : 0.2, double.NaN))
            {
                // Convert.ToChar(string) needs a one-character text. For example, "A" is 65, and
                // 65 % 6 = 5 selects the sixth brush, so a given character always gets the same
                // colour.
                bxAi.MxAy background = new bxAi.MxAy(backgroundBrushes[Convert.ToChar(text) % backgroundBrushes.Length]);
                gxqi.Qxqy bounds = new gxqi.Qxqy(0.0, 0.0, size);
                graphics.uCyb(background, bounds);

                pxAF.gxAJ font = new pxAF.gxAJ(AppRuntime.AppHost.Assets.Evcr(), fontSize)
                {
                    Bold = true,
                };
                bxAi.MxAy foreground = new bxAi.MxAy(nxAg.NxAU.gmHA());
                graphics.fCxL(text, font, (yxAb.GxAR)foreground, bounds, bxAt.VxAv.cmSk());
            }
        }

        static XAd()
        {
            backgroundBrushes = new nxAg.NxAU[]
            {
                nxAg.NxAU.smFS(),
                nxAg.NxAU.KmF3(),
                nxAg.NxAU.Rm8y(),
                nxAg.NxAU.AmFI(),
                nxAg.NxAU.em82(),
                nxAg.NxAU.Nm83(),
            };
        }
    }
}
