/*
 * Supplies WinForms menu and tool strip colours from the current theme by overriding the
 * professional colour table. Every property fetches the theme again on each read, and the class
 * keeps no colour of its own. Each gradient's begin, middle and end stops get the same theme
 * colour, so those areas paint as flat fills. Menu strips use the primary background and
 * drop-downs use the secondary background. Selected and pressed items use the highlight colour.
 * Check backgrounds use a translucent accent colour.
 */
namespace prTV
{
    using drv9;
    using Theme = global::Quaratia.RP.Core.Theme;
    using System.Drawing;
    using System.Windows.Forms;
    using XrKJ;

    public class ThemeColorTable : ProfessionalColorTable
    {
		/// <summary>
		/// Shared by every override below, so a change of theme shows on the next property read.
		/// </summary>
		private static Theme Theme()
        {
            return hOX.TOf.Uqam();
        }

        /// <summary>
        /// Begin and end match here, so the menu bar has no visible gradient.
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().PrimaryBackgroundColor);
            }
        }

        public override Color MenuStripGradientEnd
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().PrimaryBackgroundColor);
            }
        }

        /// <summary>
        /// The image margin is the column to the left of drop-down items. All three of its stops
        /// use the same colour, which keeps it flush with the drop-down background.
        /// </summary>
        public override Color ImageMarginGradientBegin
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().SecondaryBackgroundColor);
            }
        }

        public override Color ImageMarginGradientMiddle
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().SecondaryBackgroundColor);
            }
        }

        public override Color ImageMarginGradientEnd
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().SecondaryBackgroundColor);
            }
        }

        public override Color ToolStripDropDownBackground
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().SecondaryBackgroundColor);
            }
        }

        /// <summary>
        /// The selection fill and every stop of the selected and pressed gradients use the
        /// highlight colour.
        /// </summary>
        public override Color MenuItemSelected
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().HighlightColor);
            }
        }

        public override Color MenuItemPressedGradientBegin
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().HighlightColor);
            }
        }

        public override Color MenuItemPressedGradientMiddle
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().HighlightColor);
            }
        }
               

        /// <summary>
        /// Item borders come from PrimaryBorderColor rather than the highlight colour.
        /// </summary>
        public override Color MenuItemBorder
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().PrimaryBorderColor);
            }
        }
                
        public override Color MenuItemPressedGradientEnd
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().HighlightColor);
            }
        }

        public override Color MenuItemSelectedGradientBegin
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().HighlightColor);
            }
        }

        public override Color MenuItemSelectedGradientEnd
        {
            get
            {
                return YrvR.GetDrawingColor(Theme().HighlightColor);
            }
        }

        public override Color CheckBackground
        {
            get
            {
                    // An alpha of 120 out of 255 makes the accent about 47% opaque, so the item
                    // background shows through behind the check.
                    WrKo color = Theme().PrimaryUiAccentColor;                    
                    return YrvR.GetDrawingColor(color.WithAlpha(120));   
            }
        }

        public override Color CheckSelectedBackground
        {
            get
            {
                // Selected and pressed checks reuse CheckBackground, so they look the same as a
                // plain check.
                return CheckBackground;
            }
        }

        public override Color CheckPressedBackground
        {
            get
            {
                return CheckBackground;
            }
        }
    }
}
