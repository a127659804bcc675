using System;

using NrVy;
using Qw3;
using Quaratia.Platform;

#pragma warning disable 1591

namespace rMT
{
    /// <summary>
    /// Base of the interaction action editors: a content host with the shared builders for
    /// captions, value rows and option buttons. Build A holds it as FNaU.aNa1 and build C as
    /// JbL.sbj. Builders whose build A twin shows a fixed caption leave the caption out where build
    /// B's id for that text is not known (B's FormatPanel in FormatPanels/FormattingSupport.cs
    /// holds some).
    /// </summary>
    public abstract class uMv : sO9.UIBase
    {
        /// <summary>The section the editor sits in (C: JbL.sbj's section); null when it has none.</summary>
        private Quaratia.Controls.SectionHeading section;

        public void oGkt(Quaratia.Controls.SectionHeading value)
        {
            section = value;
        }

        /// <summary>
        /// Empty hook; editors that follow an item by id override it.
        /// </summary>
        public virtual void MFjl(Guid id)
        {
        }

        /// <summary>
        /// Empty hook for editors to override.
        /// </summary>
        public virtual void YFjD()
        {
        }

        /// <summary>
        /// A caption made from the text stacked above the content. upperCase is passed to both
        /// helpers.
        /// </summary>
        public static cwp.AwM OGkU(string caption, kwG content, bool upperCase = true)
        {
            return IGkQ(RGkL(caption, upperCase), content, upperCase);
        }

        /// <summary>
        /// With no content the stack holds only the caption, so callers may pass null to get a
        /// caption-only group.
        /// </summary>
        public static cwp.AwM IGkQ(kwG caption, kwG content, bool upperCase = true)
        {
            cwp.AwM stack = new cwp.AwM(true, 0.0, true, null);
            stack.NYxC(4.0);
            stack.lYUx(caption, true);
            if (content != null)
            {
                stack.lYUx(content, true);
            }
            return stack;
        }

        /// <summary>
        /// A caption label, upper-cased when asked; a null text throws when upper-casing.
        /// </summary>
        public static eCr.MCy RGkL(string text, bool upperCase = true)
        {
            eCr.MCy label = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = upperCase ? text.ToUpper() : text;
            label.bYLx(true);
            label.VerticalAlignment = AxStringAlignment.Center;
            return label;
        }

        /// <summary>
        /// A row of text box, caption (only when there is one) and button; maxWidth caps the text
        /// box column.
        /// </summary>
        public static GridDefinitions.GridDefinition pGko(string caption, out nCs.HCP textBox, out QuaratiaRPHelper.RPComponents.Contexts.FunctionButton button, double maxWidth = double.MaxValue)
        {
            GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition();
            grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            textBox = mGkT();
            sO9.UIBase buttonHost = wGkK(out button);
            button.Compact = false;
            if (!string.IsNullOrEmpty(caption))
            {
                grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Proportional(1.0, 20.0, maxWidth), GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
                grid.LYU6(textBox, UnitLabel(caption), buttonHost);
            }
            else
            {
                grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Proportional(1.0, 20.0, maxWidth), GridSizing.GridSize.Fit });
                grid.LYU6(textBox, buttonHost);
            }
            return grid;
        }

        /// <summary>
        /// A host whose Content is a new button; the caller adds the host and keeps the button.
        /// </summary>
        public static sO9.UIBase wGkK(out QuaratiaRPHelper.RPComponents.Contexts.FunctionButton button)
        {
            button = new QuaratiaRPHelper.RPComponents.Contexts.FunctionButton();
            sO9.UIBase host = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Near, default(prKz));
            host.Content = button;
            return host;
        }

        /// <summary>
        /// A plain label, such as the unit beside an input.
        /// </summary>
        private static eCr.MCy UnitLabel(string text)
        {
            eCr.MCy label = new eCr.MCy(text, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.FF7y(fraD.xraI.qESJ(32452));
            label.SetMargin(new prKz(2.0, 0.0, 0.0, 0.0));
            return label;
        }

        /// <summary>The extra-small spaced theme font the section headers use (C: JbL.sbj.lMG8).</summary>
        public static orKY.DrKi hGAG => hOX.TOf.Current.IqHu();

        /// <summary>
        /// A section with no title that starts collapsed, whose content is a stack that callers add
        /// their controls into; its header colour is the theme's text colour when it is made (C:
        /// JbL.sbj.mMGk).
        /// </summary>
        public static Quaratia.Controls.SectionHeading pGkD()
        {
            Quaratia.Controls.SectionHeading expander = new Quaratia.Controls.SectionHeading("", null, true, true, -1.0, true);
            expander.HeaderFont = hGAG;
            // C sets kEc(false) and aEr(0.0) here; read as no separator and no content indent.
            expander.ShowSeparator = false;
            expander.Indent = 0.0;
            expander.ContentIndent = 0.0;
            expander.Foreground = hOX.TOf.Uqam().PrimaryTextColor.mnQn();
            cwp.AwM content = new cwp.AwM(true, 14.0, true, (System.Collections.Generic.IEnumerable<kwG>)null);
            content.SetMargin(new prKz(0.0, 14.0, 0.0, 0.0));
            expander.Content = content;
            return expander;
        }

        public static nCs.HCP mGkT()
        {
            nCs.HCP textBox = new nCs.HCP();
            textBox.WF7G(true);
            textBox.FqC6(false);
            textBox.NqCz(true);
            return textBox;
        }

        public static wWE.mWT oGkZ()
        {
            wWE.mWT list = new wWE.mWT();
            list.iY5f(false);
            list.tYy7(true);
            list.OYyv(true);
            return list;
        }

        /// <summary>
        /// The easing list beside a duration input and its unit, under the caption (a default one
        /// when none is given); spacing is the gap between them.
        /// </summary>
        public static cwp.AwM hGkP(out wWE.mWT easing, out Quaratia.NumericSpinBox duration, string caption = null, double spacing = 18.0)
        {
            GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition();
            grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(120.0, double.MinValue), GridSizing.GridSize.Star });
            grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            grid.eYjO(spacing);
            easing = oGkZ();
            duration = new Quaratia.NumericSpinBox(true);
            duration.Xq8y(ControlSize.Regular);
            duration.VYLW(false);
            GridDefinitions.GridDefinition durationRow = new GridDefinitions.GridDefinition(new GridSizing.GridSize[] { GridSizing.GridSize.Star }, new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            durationRow.LYU6(duration, UnitLabel(DfF.nf1.i2JE(fraD.xraI.qESJ(178182))));
            grid.LYU6(easing, durationRow);
            return OGkU(caption ?? DfF.nf1.i2JE(fraD.xraI.qESJ(178164)), grid);
        }

        /// <summary>
        /// The two controls side by side, above an anchor picker.
        /// </summary>
        public static GridDefinitions.GridDefinition YGkb(kwG first, kwG second, out Qmb.PmV anchorPicker)
        {
            GridDefinitions.GridDefinition row = new GridDefinitions.GridDefinition(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit }, new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            row.eYjO(4.0);
            row.LYU6(first, second);
            GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition(new GridSizing.GridSize[] { GridSizing.GridSize.Fit }, new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            grid.eYjO(18.0);
            anchorPicker = new Qmb.PmV(2.95);
            anchorPicker.Size = new xrnm.wrnp(29.0, 29.0);
            sO9.UIBase pickerHost = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Center, new prKz(0.0, 6.0, 0.0, 0.0));
            pickerHost.Content = anchorPicker;
            grid.LYU6(row, pickerHost);
            return grid;
        }

        /// <summary>
        /// A small text button; it is built for a panel and then switched to tab look.
        /// </summary>
        public static sWC.MWO OGkp(string text)
        {
            sWC.MWO button = new sWC.MWO(text, ControlSize.Mini, false, false, ControlContext.Panel);
            button.vYdR(ControlContext.Tab);
            button.SetMargin(new prKz(0.0, 3.0));
            return button;
        }

        /// <summary>
        /// A tab button with the icon above the text.
        /// </summary>
        public static sWC.MWO GGkv(BrbP.Jrb4 icon, string text)
        {
            sWC.MWO button = new sWC.MWO(icon, text, Position.Top, 0, ControlSize.Micro);
            button.vYdR(ControlContext.Tab);
            button.SetMargin(new prKz(0.0, 3.0));
            return button;
        }

        /// <summary>
        /// The buttons as one group of which one is selected at a time; buttons may be empty.
        /// </summary>
        public static oWl.uWj aGkX(params sWC.MWO[] buttons)
        {
            oWl.uWj group = new oWl.uWj(ControlSize.Micro, false, buttons);
            group.KY6v = true;
            return group;
        }
    }
}
