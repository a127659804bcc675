using System;
using System.ComponentModel;

using Quaratia.Client.ToolBoxes;
using Quaratia.Platform;

using exQj;
using GnV;
using gxqi;
using hVv;
using Ix7j;
using norratra;
using m7c;
using nxAg;
using nxqb;
using ox7b;
using uUy = global::MelsaVan.StringExtensions;
using rvy;
using rxAc;
using v7S;
using wxDc;

namespace i7i
{
    /// <summary>
    /// This is the button used in the toolbar (formerly known as the toolbox) that enables 
    /// users to create objects in their documents.
    /// </summary>
    public class ToolButton : JnP
    {
        /// <summary>
        /// The tool this button represents.
        /// </summary>
        public readonly s7M Tool;

        /// <summary>
        /// Backing field for the Button's Truncate level.
        /// </summary>
        private TruncateLevels Truncate_Level = TruncateLevels.None;

        /// <summary>
        /// Height of the area the icon and label are drawn in.
        /// </summary>
        private readonly double contentHeight;

        private bool isCursor;

        /// <summary>
        /// Gets or sets whether the button is drawn with the underline highlight.
        /// </summary>
        public bool IsHighlighted;

        /// <summary>
        /// A tab for the tool, labelled with its full name at first. The icon and label fill the
        /// height of the container's tab row.
        /// </summary>
        public ToolButton(s7M tool)
        {
            VxDz.txDm.oWct5B();
            Tool = tool;
            contentHeight = HtN.Current.Avnq();
            Truncate();
        }

        /// <summary>
        /// Gets the Icon of the button.
        /// </summary>
        public IImage Icon
        {
            get { return Tool.rzZ(); }
        }

        /// <summary>
        /// Gets the ID of the button.
        /// </summary>
        public string ID => Tool.UCMM();

        /// <summary>
        /// Gets the untruncated label of the button.
        /// </summary>
        private string FullName => Tool.czb();

        /// <summary>
        /// Gets the three letter label of the button.
        /// </summary>
        private string ThreeLetterName => Tool.Yz7();

        /// <summary>
        /// Gets the two letter label of the button.
        /// </summary>
        private string TwoLetterName => Tool.az8();

        /// <summary>
        /// Gets/Sets the level at which the button's label is truncated
        /// </summary>
        /// <value>The level.</value>
        public TruncateLevels Level
        {
            get
            {
                return Truncate_Level;
            }
            set
            {
                // Setting the same level again is a no-op, so no re-truncation and no repaint
                // happen.
                if (Truncate_Level != value)
                {
                    Truncate_Level = value;
                    Truncate();
                    // Repaints only after Text and Width have been updated for the new level.
                    Invalidate(false, false);
                }
            }
        }

        private void Truncate()
        {
            // The width is only recomputed when the text actually changes. A font change that
            // leaves the text the same therefore does not resize the button here.
            var TruncatedText = TruncatedLabel(Level);
            if (Text != TruncatedText)
            {
                Text = TruncatedText;
                var NewWidth = TruncatedWidth(Level);
                // ksoA receives the new width before Width is assigned.
                MinimumWidth = NewWidth;
                Width = NewWidth;
            }
        }

        private void Super_FontsChanged(object sender, EventArgs e)
        {
            Truncate();

            // After re-truncating, the button returned by LsoI is repainted as well, if there is
            // one.
            var BaseButton = Parent;
            if (BaseButton == null)
            {
                return;
            }

            BaseButton.Invalidate(false, false);
        }

        /// <summary>
        /// Gets/sets the ToolTip to display in the Toolbox for this toolbutton
        /// </summary>
        public override string ToolTip
        {
            get
            {
                // Only tools of type z7B get the composed tooltip with their count. All other
                // tools fall back to the stored tooltip.
                var CountedTool = Tool as z7B;
                if (CountedTool == null)
                {
                    return base.ToolTip;
                }

                return VV2.DT1g(FxDB.bJku(36046)) + FxDB.bJku(3272) + CountedTool.kCPG() + FxDB.bJku(36058) + CountedTool.Count;
            }
            set
            {
                base.ToolTip = value;
            }
        }

        /// <summary>
        /// Gets the label text for the given truncation level.
        /// </summary>
        /// <param name="level">The truncation level to get the label for</param>
        /// <returns></returns>
        private string TruncatedLabel(TruncateLevels level)
        {
            switch (level)
            {
                case TruncateLevels.None:
                    {
                        return FullName;
                    }

                case TruncateLevels.ThreeLetters:
                    {
                        return ThreeLetterName;
                    }

                case TruncateLevels.TwoLetters:
                    {
                        return TwoLetterName;
                    }

                case TruncateLevels.OneLetter:
                    {
                        // At OneLetter no text is shown at all; only the icon remains.
                        return "";
                    }
            }
            // Reached only for a value outside the four defined levels.
            throw new InvalidEnumArgumentException();
        }

        /// <summary>
        /// Gets the truncated width.
        /// </summary>
        /// <returns>The width for this level</returns>
        public double TruncatedWidth(TruncateLevels level)
        {
            var TruncatedText = TruncatedLabel(level);
            // An empty label (OneLetter level, or an empty short name) takes only the icon's
            // width, with no gap.
            if (!uUy.IsNotEmpty(TruncatedText))
            {
                return Icon.Width;
            }

            // Label width plus a 4-unit gap plus the icon width; the 10000 cap keeps the measured
            // text from wrapping. The same 4-unit gap offsets the label in OnPaint, so changing
            // one without the other misaligns the text.
            return AsDf(TruncatedText, Font, 10000d, true).Width + 4 + Icon.Width;
        }

        /// <summary>
        /// Gets or sets whether or not this is the currently selected tool.
        /// </summary>
        public bool IsCursor
        {
            get { return isCursor; }
            set
            {
                // Skipping unchanged values avoids redundant repaints and repeated writes to
                // Tool.AzN.
                if (isCursor == value)
                {
                    return;
                }

                isCursor = value;
                // Keeps the tool's own selection flag in step with the button before it repaints.
                Tool.AzN = value;
                Invalidate(false, false);
            }
        }

        /// <summary>
        /// Increases the Truncate Level
        /// </summary>
        /// <returns>True if the level was increased</returns>
        public bool IncreaseLevel()
        {
            if (Truncate_Level == TruncateLevels.OneLetter)
            {
                return false;
            }

            // Relies on TruncateLevels values being consecutive and ordered None, ThreeLetters,
            // TwoLetters, OneLetter. Reordering the enum breaks both IncreaseLevel and
            // DecreaseLevel.
            Level = Truncate_Level + 1;
            return true;
        }

        /// <summary>
        /// How much does the Toolbox need to extend for the next less truncated label.
        /// </summary>
        /// <returns>The extra width needed</returns>
        public double RequiredWidthDiff()
        {
            var PreviousLevel = Level - 1;
            // At None there is no less truncated level, so no extra width is required.
            if (PreviousLevel < TruncateLevels.None)
            {
                return 0;
            }

            // This can be negative when the current width is already wider than the less truncated
            // label would need.
            return TruncatedWidth(PreviousLevel) - Width;
        }

        /// <summary>
        /// Decreases the Truncate Level
        /// </summary>
        /// <returns>True if the level was decreased</returns>
        public bool DecreaseLevel()
        {
            if (Truncate_Level == TruncateLevels.None)
            {
                return false;
            }

            Level = Truncate_Level - 1;
            return true;
        }

        protected override void mC2Q(EventArgs e)
        {
            // The selected tool keeps its highlight, so this event only triggers a repaint when
            // the button is not the cursor.
            if (!IsCursor)
            {
                Invalidate(false, false);
            }

            base.mC2Q(e);
        }

        public override void OnPaint(pvb pea)
        {
            base.OnPaint(pea);

            // Get the graphics object
            jx7C Graphics = pea.uvkq();

            // The icon is centred in a box as wide as the icon and as tall as contentHeight,
            // starting at the origin.
            HtN.Cveo(Graphics, Icon, dxQC.Center(Icon.Size, new Qxqy(0d, 0d, Icon.Width, contentHeight)).MWMV(0), IsCursor ? ButtonRenderState.Selected : ButtonRenderState.Normal);

            if (uUy.IsNotEmpty(Text))
            {
                NxAU PaintColor = IsCursor ? HtN.avcn().dvGt() : HtN.avcn().PrimaryTextColor;
                // The text starts at the icon width plus 4, matching the gap counted in
                // TruncatedWidth.
                Graphics.fCxL(Text, Font, PaintColor.Pm7S(), new Qxqy(Icon.Width + 4, 0d, Width, contentHeight));
            }

            DrawSelected(Graphics);
            DrawIndicator(Graphics);
        }

        /// <summary>
        /// Draws the underline highlight along the bottom of the button.
        /// </summary>
        /// <param name="graphics">graphics to draw on</param>
        private void DrawSelected(jx7C graphics)
        {
            // The underline shows when the tool is selected, when RsoB holds, or when the button
            // is explicitly highlighted.
            if (IsCursor || RsoB() || IsHighlighted)
            {
                // A 3-unit line whose centre sits 2 units above the bottom edge (Height - 3 + 1),
                // so the full stroke stays inside the button.
                graphics.oCyy(HtN.avcn().dvGt().lm7n(3d), 0d, Height - 3 + 1, Width, Height - 3 + 1);
            }
        }

        /// <summary>
        /// Draws a small marker to the right of the button when the tool asks for one.
        /// </summary>
        /// <param name="graphics">graphics to draw on</param>
        private void DrawIndicator(jx7C graphics)
        {
            if (!Tool.nCPE())
            {
                return;
            }

            double IndicatorSize = 5;
            var Box = new PathData(0d, BoxModel.BorderBox);
            // A 5 by 5 square placed 2 units beyond the button's right edge and 5 units down from
            // the top.
            var Bounds = new Qxqy(Width + 2, 5d, IndicatorSize, IndicatorSize);
            Box.AddEllipse((IPointQuad)Bounds);
            graphics.gCy3(HtN.avcn().dvGt().Pm7S(), Box);
        }
    }
}
