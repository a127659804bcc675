using System;
using GnV;
using Quaratia.Platform;
using MelsaVan.Models.Grid;

namespace JbL
{
    /// <summary>
    /// Base of the interaction action editors: a content host (Content, Padding, Visible) with the
    /// shared builders for captions, value rows and option buttons. Build A holds it as
    /// FNaU.aNa1. Builders whose build A twin shows a fixed caption leave the caption out, as
    /// build C's id for that text is not known here.
    /// </summary>
    public class sbj : Tto.JnPProvider
    {
        /// <summary>The font of the captions: the current theme's section header font.</summary>
        public static pxAF.gxAJ lMG8 => (pxAF.gxAJ)norratra.HtN.Current.xvNC();

        private Quaratia.Platform.CollapsibleHeaderPanel section;

        /// <summary>The expander section this editor sits in; null when it has none.</summary>
        public Quaratia.Platform.CollapsibleHeaderPanel nMGZ() => section;

        public void LMGC(Quaratia.Platform.CollapsibleHeaderPanel value)
        {
            section = value;
        }

        /// <summary>The height the editor needs: never less than its current height.</summary>
        public double wCsO() => Math.Max(Height, 0d);

        /// <summary>Empty hook; editors that follow an item by id override it.</summary>
        public virtual void dCsb(Guid id)
        {
        }

        /// <summary>Empty hook for editors to override.</summary>
        public virtual void sCs3()
        {
        }

        /// <summary>
        /// A caption made from the text stacked above the content; with no content the stack
        /// holds only the caption.
        /// </summary>
        public static VnM.jni IMGv(string caption, JnP content, bool upperCase = true) => gMGs(GMGm(caption, upperCase), content, upperCase);

        public static VnM.jni gMGs(JnP caption, JnP content, bool upperCase = true)
        {
            VnM.jni stack = new VnM.jni(true, 4.0, true, (System.Collections.Generic.IEnumerable<JnP>)null);
            stack.AddControl(caption, true);
            if (content != null)
            {
                stack.AddControl(content, true);
            }
            return stack;
        }

        /// <summary>A caption label, upper-cased when asked.</summary>
        public static V0H.TextLabel GMGm(string text, bool upperCase = true)
        {
            V0H.TextLabel label = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = upperCase ? text.ToUpper() : text;
            label.Qs8T(true);
            label.VerticalAlignment = AxStringAlignment.Center;
            label.Font = lMG8;
            return label;
        }

        /// <summary>A plain label, such as the unit beside an input.</summary>
        public static V0H.TextLabel vMGu(string text)
        {
            V0H.TextLabel label = new V0H.TextLabel(text, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.SetStyleName(wxDc.FxDB.bJku(32816));
            label.Margin = new global::Quaratia.RectD(2.0, 0.0, 0.0, 0.0);
            return label;
        }

        /// <summary>
        /// A row of text box, caption (only when there is one) and button; maxWidth caps the text
        /// box column.
        /// </summary>
        public static GridTrackSizeList bMGB(string caption, out P0y.H0b textBox, out Kfp.bfW button, double maxWidth = double.MaxValue)
        {
            GridTrackSizeList grid = new GridTrackSizeList();
            grid.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
            textBox = CreateTextBox();
            Tto.JnPProvider buttonHost = uMGJ(out button);
            button.FsKY(false);
            if (!string.IsNullOrEmpty(caption))
            {
                grid.Oshq(new GridTrackSize[] { GridTrackSize.Proportional(1.0, 20.0, maxWidth), GridTrackSize.Fit, GridTrackSize.Fit });
                grid.AddControls(new JnP[] { textBox, vMGu(caption), buttonHost });
            }
            else
            {
                grid.Oshq(new GridTrackSize[] { GridTrackSize.Proportional(1.0, 20.0, maxWidth), GridTrackSize.Fit });
                grid.AddControls(new JnP[] { textBox, buttonHost });
            }
            return grid;
        }

        /// <summary>A host whose Content is a new button; the caller keeps the button.</summary>
        public static Tto.JnPProvider uMGJ(out Kfp.bfW button)
        {
            button = new Kfp.bfW();
            Tto.JnPProvider host = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Near, default(global::Quaratia.RectD));
            host.Content = button;
            return host;
        }

        /// <summary>A small text button shown as a tab.</summary>
        public static Eff.wfO XMG3(string text)
        {
            Eff.wfO button = new Eff.wfO(text, ControlSize.Mini, false, false, ControlContext.Panel);
            button.msQ7(ControlContext.Tab);
            button.Margin = new global::Quaratia.RectD(0.0, 3.0, 0.0, 3.0);
            return button;
        }

        /// <summary>A tab button with the icon above the text.</summary>
        public static Eff.wfO FMG1(ox7b.IImage icon, string text)
        {
            Eff.wfO button = new Eff.wfO(icon, text, Position.Top, 0, ControlSize.Micro);
            button.msQ7(ControlContext.Tab);
            button.bsGs(new global::Quaratia.SizeD(0.0, 5.0));
            button.Margin = new global::Quaratia.RectD(0.0, 3.0, 0.0, 3.0);
            return button;
        }

        /// <summary>The buttons as one group of which one is selected at a time.</summary>
        public static Sns.mfz WMGK(params Eff.wfO[] buttons)
        {
            Sns.mfz group = new Sns.mfz(ControlSize.Micro, false, buttons);
            group.zslK = true;
            return group;
        }

        /// <summary>
        /// A text box (build A: FNaU.aNa1.kNa9). A's third setting, wUvx(true), is left out: its
        /// build C twin is not pinned by a call site.
        /// </summary>
        public static P0y.H0b CreateTextBox()
        {
            P0y.H0b textBox = new P0y.H0b();
            textBox.hClx(true);
            textBox.Jvje(false);
            return textBox;
        }

        private static Qf6.QfZ CreateList()
        {
            Qf6.QfZ list = new Qf6.QfZ();
            list.zskA(false);
            list.ys3i(true);
            list.Cs1s(true);
            return list;
        }

        /// <summary>An easing list beside a duration input; spacing is the gap between them.</summary>
        private static GridTrackSizeList CreateAnimationGrid(out Qf6.QfZ easing, out R0q.G07 duration, double spacing)
        {
            GridTrackSizeList grid = new GridTrackSizeList();
            grid.Oshq(new GridTrackSize[] { GridTrackSize.Fixed(120.0, double.MinValue), GridTrackSize.OneProportion });
            grid.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
            grid.eshP(spacing);
            easing = CreateList();
            duration = new R0q.G07(true);
            duration.nvLH(ControlSize.Regular);
            duration.SetActive(false);
            grid.AddControls(new JnP[] { easing, duration });
            return grid;
        }

        /// <summary>The easing and duration row, under the caption when one is given.</summary>
        public static VnM.jni JMGO(out Qf6.QfZ easing, out R0q.G07 duration, string caption = null, double spacing = 18.0)
        {
            GridTrackSizeList grid = CreateAnimationGrid(out easing, out duration, spacing);
            return caption == null ? gMGs(grid, null) : IMGv(caption, grid);
        }

        /// <summary>JMGO with a second list below it that starts hidden.</summary>
        public static VnM.jni AMGx(out Qf6.QfZ easing, out Qf6.QfZ secondEasing, out R0q.G07 duration, string caption = null)
        {
            VnM.jni stack = JMGO(out easing, out duration, caption);
            secondEasing = CreateList();
            secondEasing.Margin = new global::Quaratia.RectD(0.0, 10.0, 0.0, 0.0);
            secondEasing.Visible = false;
            stack.AddControl(secondEasing, true);
            return stack;
        }

        public static VnM.jni gMGa(out Qf6.QfZ list)
        {
            // The item padding and default index of A's aNa1.XNai (C's VCGd and Ssk5, as
            // sjL.Djj's presets list and A's AdaptiveViewsDialog pair them).
            list = CreateList();
            list.VCGd(new global::Quaratia.RectD(10.0, 5.0, 10.0, 5.0));
            list.Ssk5(0);
            return gMGs(list, null);
        }

        public static VnM.jni LMGi(out Qf6.QfZ easing, out R0q.G07 duration)
        {
            VnM.jni outer = new VnM.jni(true, 4.0, true, (System.Collections.Generic.IEnumerable<JnP>)null);
            outer.AddControl(CreateAnimationGrid(out easing, out duration, 18.0), true);
            return outer;
        }

        /// <summary>A list above a row of text box and button (the row is returned as well).</summary>
        public static VnM.jni UMGg(out Qf6.QfZ list, out JnP row, out P0y.H0b textBox, out Kfp.bfW button)
        {
            VnM.jni stack = new VnM.jni(true, 14.0, true, (System.Collections.Generic.IEnumerable<JnP>)null);
            list = CreateList();
            row = bMGB("", out textBox, out button);
            stack.AddControls(new JnP[] { list, row });
            return stack;
        }

        /// <summary>The two controls one above the other, beside an anchor picker.</summary>
        public static GridTrackSizeList PMGG(JnP first, JnP second, out Editors.Positioning.PositionPicker anchorPicker)
        {
            GridTrackSizeList row = new GridTrackSizeList(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit }, new GridTrackSize[] { GridTrackSize.OneProportion });
            row.eshP(4.0);
            row.AddControls(new JnP[] { first, second });
            GridTrackSizeList grid = new GridTrackSizeList(new GridTrackSize[] { GridTrackSize.Fit }, new GridTrackSize[] { GridTrackSize.OneProportion, GridTrackSize.Fit });
            grid.eshP(18.0);
            anchorPicker = new Editors.Positioning.PositionPicker(2.95) { Size = new global::Quaratia.SizeD(29.0, 29.0) };
            grid.AddControls(new JnP[] { row, new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Center, new global::Quaratia.RectD(0.0, 6.0, 0.0, 0.0)) { Content = anchorPicker } });
            return grid;
        }

        /// <summary>A text box with a button beside it, in a block that starts hidden.</summary>
        public static GridTrackSizeList wMGE(out P0y.H0b textBox, out Kfp.bfW button)
        {
            GridTrackSizeList outer = new GridTrackSizeList();
            outer.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
            outer.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });
            outer.Visible = false;
            GridTrackSizeList inputRow = new GridTrackSizeList();
            inputRow.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
            inputRow.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion, GridTrackSize.Fit });
            inputRow.eshP(0.0);
            textBox = CreateTextBox();
            button = new Kfp.bfW();
            inputRow.AddControls(new JnP[] { textBox, button });
            outer.AddControls(new JnP[] { inputRow });
            return outer;
        }
        /// <summary>
        /// The two compress distance choices (build A: FNaU.aNa1.nNa3): the first is the height
        /// (vertical) or width text followed by one of two suffixes chosen by the first argument,
        /// the second is a fixed text. The texts are not translated, as in build A.
        /// String ids (build A id -> build C id): the width and height texts 98704, 98718 -> 99620,
        /// 99634 are pinned (Hgv3.AdaptiveViewsDialog's size labels against sjL.Djj's, and
        /// DAqb.rAqj's size entries against DalvoBex.LxHj's). The two suffixes and the second text
        /// (A's 182774, 182818, 182842) are hidden strings whose build C ids are not known, so they
        /// are left out; both entries stay, as the callers select the entry by its index.
        /// </summary>
        public static string[] XMGP(bool a, bool b)
        {
            string prefix = b ? wxDc.FxDB.bJku(99634) : wxDc.FxDB.bJku(99620);
            string str = prefix;
            return new string[2]
            {
                str,
                string.Empty
            };
        }

        /// <summary>
        /// A section that starts collapsed, whose content is a stack that callers add their
        /// controls into; its header colour is the theme's text colour when it is made.
        /// </summary>
        public static Quaratia.Platform.CollapsibleHeaderPanel mMGk()
        {
            Quaratia.Platform.CollapsibleHeaderPanel expander = new Quaratia.Platform.CollapsibleHeaderPanel("", null, true, true, -1.0, true);
            expander.HeaderFont = lMG8;
            expander.kEc(false);
            expander.Indent = 0.0;
            expander.aEr(0.0);
            expander.HeaderBackColor = norratra.HtN.avcn().PrimaryTextColor.Pm7S();
            VnM.jni content = new VnM.jni(true, 14.0, true, (System.Collections.Generic.IEnumerable<JnP>)null);
            content.Margin = new global::Quaratia.RectD(0.0, 14.0, 0.0, 0.0);
            expander.PEC(content);
            return expander;
        }
    }
}
