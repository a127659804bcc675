using Quaratia.Platform;

namespace mf0
{
    /// <summary>
    /// Toggle control holding an image and label, positioned from the given X and Y (build A
    /// holds it as kOI1.tOIy).
    /// </summary>
    public class xft : Eff.wfO
    {
        public xft(ox7b.IImage Image, string Text, double X = 5, double Y = 0)
        {
            VxDz.txDm.oWct5B();
            this.Image = Image;
            this.Text = Text;
            esGr(false);
            esQd(new global::Geometry.Vector2D(X, Y));
            UsGZ(X + 3);
            dsGB(new global::Quaratia.SizeD(X, 0));
            msQ7(ControlContext.Toggle);
        }
        protected override void UCMD(C20.a2t args)
        {
            if (!IsEffectivelyActive())
            {
                return;
            }
            // Flips the checked state before the base handler runs.
            KsEv(!VsE0());
            Invalidate(false, false);
            base.UCMD(args);
        }
    }
}
