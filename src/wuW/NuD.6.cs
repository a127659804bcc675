namespace wuW
{
    using System;
    using Quaratia.DocumentModel.Objects;
    using YgM;
    using YJv;

    public partial class NuD : Jqt.Jqv
    {
        /// <summary>
        /// One shared instance whose methods are the filters and getters the panel hands to the
        /// selection checks and to jGI.jtpL; the static fields cache the delegates made from them.
        /// </summary>
        private sealed class jn
        {
            public static readonly jn dnw = new jn();

            public static igb<oJ2, bool> dnx;
            public static igb<oJ2, bool> dny;
            public static igb<oJ2, bool> dnz;
            public static igb<oJ2, bool> doa;
            public static igb<oJ2, bool> dob;
            public static igb<oJ2, bool> dod;
            public static igb<oJ2, bool> dof;
            public static igb<oJ2, bool> dog;
            public static igb<oJ2, bool> doh;
            public static igb<oJ2, bool> doi;
            public static igb<DynamicPanel, int> dok;
            public static igb<DynamicPanel, bool> dol;
            public static igb<DynamicPanel, bool> dom;
            public static igb<Repeater, bool> doo;
            public static igb<Screenshot, bool> doq;
            public static igb<Screenshot, bool> dor;
            public static igb<Screenshot, double> dos;
            public static igb<Screenshot, double> dot;
            public static igb<Screenshot, double> dou;
            public static igb<Screenshot, double> dov;
            public static igb<Screenshot, double> dow;
            public static igb<Screenshot, double> dox;
            public static igb<Screenshot, double> doy;
            public static igb<InlineFrame, int> doz;
            public static igb<InlineFrame, bool> dpa;
            public static igb<InlineFrame, FramePreview> dpb;
            public static igb<InlineFrame, BmV.ImageAsset> dpc;
            public static igb<MenuObject, double> dpd;
            public static igb<SelectionButton, bool> dpe;

            internal bool dpr(oJ2 o)
            {
                return o is Connector;
            }

            internal bool dps(oJ2 o)
            {
                return !(o is DynamicPanel);
            }

            internal bool dpt(oJ2 o)
            {
                return !(o is Repeater);
            }

            internal bool dpu(oJ2 o)
            {
                return !(o is Screenshot);
            }

            internal bool dpv(oJ2 o)
            {
                return !(o is InlineFrame);
            }

            internal bool dpx(oJ2 o)
            {
                return !(o is SelectionButton);
            }

            internal bool dpy(oJ2 o)
            {
                return !(o is TreeNodeObject);
            }

            internal bool dpz(oJ2 o)
            {
                return !(o is MenuObject);
            }

            /// <summary>
            /// Menu items are table cells; the caller also checks that the first one sits in a menu.
            /// </summary>
            internal bool dqa(oJ2 o)
            {
                return !(o is TableCell);
            }

            /// <summary>
            /// The scroll bar list follows the PanelScrollbars order, so the value is the index.
            /// </summary>
            internal int dqb(DynamicPanel p)
            {
                return (int)p.Scrollbars;
            }

            internal bool dqe(DynamicPanel p)
            {
                return p.FitToContent;
            }

            internal bool dqf(DynamicPanel p)
            {
                return p.IsPercentWidth;
            }

            internal bool dqg(Repeater r)
            {
                return r.FitToContent;
            }

            internal bool dqh(Screenshot s)
            {
                return s.ReferredPackageId != Guid.Empty;
            }

            internal bool dqi(Screenshot s)
            {
                return s.ScaleToFit;
            }

            internal double dqj(Screenshot s)
            {
                return s.PanX;
            }

            internal double dqk(Screenshot s)
            {
                return s.PanY;
            }

            internal double dql(Screenshot s)
            {
                return s.Zoom;
            }

            internal double dqm(Screenshot s)
            {
                return s.Padding.Left;
            }

            internal double dqn(Screenshot s)
            {
                return s.Padding.Top;
            }

            internal double dqo(Screenshot s)
            {
                return s.Padding.Right;
            }

            internal double dqp(Screenshot s)
            {
                return s.Padding.Bottom;
            }

            /// <summary>
            /// FrameScrollBars starts at 1, so the list index is one less than the value.
            /// </summary>
            internal int dqq(InlineFrame f)
            {
                return (int)f.Scrollbars - 1;
            }

            /// <summary>
            /// The check box reads the other way round: checked means no border.
            /// </summary>
            internal bool dqr(InlineFrame f)
            {
                return !f.ShowBorder;
            }

            internal FramePreview dqs(InlineFrame f)
            {
                return f.Preview;
            }

            internal BmV.ImageAsset dqt(InlineFrame f)
            {
                return f.CustomImage;
            }

            internal double dqu(MenuObject m)
            {
                return m.MenuPadding;
            }

            internal bool dqv(SelectionButton b)
            {
                return b.AlignRight;
            }
        }

        /// <summary>
        /// Holds the padding built from the four spinners for the check that skips an unchanged
        /// padding.
        /// </summary>
        private sealed class jo
        {
            public global::Quaratia.RectD newPadding;

            internal bool drg(Screenshot s)
            {
                return s.Padding == newPadding;
            }
        }
    }
}
