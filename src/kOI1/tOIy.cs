/*
 * Builds an image-and-text control placed from X and Y under the toggle context; its GL0S override
 * inverts a state value before passing the arguments to the base class.
 */
using Quaratia.Platform;

namespace kOI1
{
    public class tOIy : oOIL.zOIq
    {
        private string caption;
        private static tOIy current;
        public tOIy(EAkj.xAkT Image, string Text, double X = 5, double Y = 0)
        {
            dLvA.DLvO.MTTr();
            this.Image = Image;
            this.Text = Text;
            JOyk(false);
            // With the defaults X=5 and Y=0, the control is placed at (5,0), XOy3 receives 8, and
            // the size is (5,0).
            mOIh(new global::Quaratia.Geometry.Vector2D(X, Y));
            XOy3(X + 3);
            gOyc(new global::Geometry.Size2D(X, 0));
            TOIt(Quaratia.Platform.ControlContext.Toggle);
        }
        public string fOIU() { return this.caption; }
        public void SOIO(string value) { this.caption = value; }
        internal static bool HasNoCurrent() => current == null;
        internal static tOIy GetCurrent() => current;
        protected override void GL0S(b14t.c14w args)
        {
            // When CO95 is false, neither the inversion nor base.GL0S runs.
            if (!CO95())
            {
                return;
            }
            NO1x(!dOyz());
            COF6(false, false);
            base.GL0S(args);
        }
    }
}
