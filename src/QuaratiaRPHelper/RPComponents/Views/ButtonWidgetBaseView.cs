/*
 * Dialog buttons share one fixed setup and optional automatic sizing: with AutoWidth on, enabling
 * it or changing Text remeasures the text and resizes the button. The three concrete buttons clear
 * Text and pick a custom draw type, and ConfirmButton and OkButton both pick OK.
 */
namespace QuaratiaRPHelper.RPComponents.Views
{
    public abstract class DialogButton : sWC.MWO
    {
        private bool autoWidth;

        protected DialogButton()
        {
            Lraj.eraw.uYtZJ6();
            uYL4(26d);
            uYkm(false);
            bYLx(false);
        }

        public bool AutoWidth
        {
            get
            {
                return autoWidth;
            }
            set
            {
                autoWidth = value;
                if (value)
                {
                    // Only turning the flag on resizes; turning it off keeps the last computed
                    // width.
                    UpdateWidth();
                }
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                if (AutoWidth)
                {
                    UpdateWidth();
                }
            }
        }

        private void UpdateWidth()
        {
            xrnm.wrnp size = Qw3.kwG.cYUn(Text, Font, 10000d, true);
            // Width is the measured text width plus twice tqHU, never below mqHL; e.g. text 40
            // wide with tqHU 8 gives 56, raised to mqHL if that is larger.
            eYL5(System.Math.Max(size.Width + hOX.TOf.Current.tqHU * 2d, hOX.TOf.Current.mqHL));
        }
    }

    public class ConfirmButton : DialogButton
    {
        public ConfirmButton()
        {
            Lraj.eraw.uYtZJ6();
            Text = null;
            OYdK(Quaratia.Platform.WindowlessControls.CustomDrawType.OK);
        }
    }

    public class CancelButton : DialogButton
    {
        public CancelButton()
        {
            Lraj.eraw.uYtZJ6();
            Text = null;
            OYdK(Quaratia.Platform.WindowlessControls.CustomDrawType.Cancel);
        }
    }

    public class OkButton : DialogButton
    {
        public OkButton()
        {
            Lraj.eraw.uYtZJ6();
            Text = null;
            OYdK(Quaratia.Platform.WindowlessControls.CustomDrawType.OK);
        }
    }
}
