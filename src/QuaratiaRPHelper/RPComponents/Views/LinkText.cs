/*
 * Defines a text control that draws its own text. It uses SoftContrastUiColor and the gnWw() font
 * variant while Text still equals initialText, and PrimaryTextColor otherwise.
 */
namespace QuaratiaRPHelper.RPComponents.Views
{
    public class LinkText : sWC.MWO
    {
        private string initialText;

        public bool ShowsInitialText
        {
            get
            {
                return Text == initialText;
            }
        }

        public override void OnPaint(N7s.v7P arg)
        {
            lrbk.FrbA graphics = arg.OqSN();
            TextFormatting.TextFormat stringFormat = new TextFormatting.TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            // The vertical alignment is changed to Far after construction, while the horizontal
            // alignment stays Near.
            stringFormat.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Far;
            string text = Text;
            orKY.DrKi font = Font;
            Quaratia.Platform.ButtonRenderState buttonState = dYdu();
            XrKJ.WrKo baseColor;
            if (ShowsInitialText)
            {
                baseColor = hOX.TOf.Uqam().SoftContrastUiColor;
            }
            else
            {
                baseColor = hOX.TOf.Uqam().PrimaryTextColor;
            }
            // Passes the render state, the chosen base color, LinkMouseoverColor and
            // SoftContrastUiColor to rq3G.
            PrKP.xrK4 color = l50.i5Q.rq3G(buttonState, baseColor, hOX.TOf.Uqam().LinkMouseoverColor, hOX.TOf.Uqam().SoftContrastUiColor);
            orKY.DrKi drawFont = font;
            // The gnWw() font applies only when the control is enabled and either still shows the
            // initial text or is under the mouse. A disabled control always uses the plain font.
            if (!l50.i5Q.Disabled(buttonState) && (ShowsInitialText || l50.i5Q.MouseOver(buttonState)))
            {
                drawFont = font.gnWw();
            }
            graphics.FFQe(text, drawFont, color, CYQ8(), stringFormat);
        }
    }
}
