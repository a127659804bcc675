/*
 * Builds the design-surface view of a Repeater component: a 40-unit header row with an icon, a
 * caption and a centered label, placed above a tqY editor that holds the Repeater. The Repeater
 * property reads and writes through that editor. Collapse and Expand call the base first and then
 * swap the caption text and fill or clear the collapsed label. The size overrides add the header
 * height to sizes taken from the editor, and Copy, Paste and Cut forward to the editor.
 */
using System;
using wxDc;
using hVv;
using SxQx = global::Quaratia.RectD;
using global::MelsaVan.Models.Grid;
using GnV;
using y0m;
using Tto;
using lvt;
using UxuM = global::Quaratia.SizeD;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using MelsaVan.Models.Grid;
using uvO;
using PM6;
using QKn;
using nqo;
using vxqL = global::Geometry.Vector2D;
using gxqi;
using norratra;
using Xo4;
using V0H;
using VxDz;

namespace Des
{
    /// <summary>
    /// 中继器组件的设计展示.
    /// </summary>
    public class RepeaterView : LKf
    {
        /// <summary>
        /// Assigned once, in the constructor, through the init accessor of Editor.
        /// </summary>
        private readonly tqY editor;

        /// <summary>
        /// 折叠时展示的Label.
        /// </summary>
        private readonly TextLabel collapsedLabel;

        private readonly TextLabel caption;

        /// <summary>
        /// Hides the base Editor with the concrete tqY type; the constructor also stores the same
        /// instance in base.Editor, so both properties refer to one object.
        /// </summary>
        public new tqY Editor
        {
            get
            {
                return editor;
            }
            private init
            {
                editor = value;
            }
        }

        private TextLabel CollapsedLabel
        {
            get
            {
                return collapsedLabel;
            }
            init
            {
                collapsedLabel = value;
            }
        }

        private TextLabel Caption
        {
            get
            {
                return caption;
            }
            init
            {
                caption = value;
            }
        }

        /// <summary>
        /// The getter and setter both go through Editor; the setter calls MyG9 only after the
        /// editor holds the new value.
        /// </summary>
        public Repeater Repeater
        {
            get
            {
                return Editor.ctay();
            }
            set
            {
                Editor.ptaT(value);
                MyG9();
            }
        }

        public RepeaterView(RMZ model)
            : base(model)
        {
            // The editor is created from model.Client before the header is built, and base.Editor
            // is assigned only after the header controls exist.
            txDm.oWct5B();
            Editor = new tqY(model.Client);
            // The caption starts with the same text key that Expand restores, with a left margin
            // of 9.
            TextLabel h0d = new TextLabel(VV2.DT1g(FxDB.bJku(199730)), HtN.Current.PvN4(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            h0d.Margin = new SxQx(9.0, 0.0, 0.0, 0.0);
            Caption = h0d;
            // Empty until Collapse fills it; Expand empties it again.
            CollapsedLabel = new TextLabel(string.Empty, HtN.Current.yvN3(), AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Regular, true);
            // One header row with four column tracks (Fit, Fit, OneProportion, Fit) and a fixed
            // height of 40; only three controls are added to it.
            GridTrackSizeList h052 = new GridTrackSizeList();
            h052.nshJ(new GridTrackSize[] { GridTrackSize.OneProportion });
            h052.Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.OneProportion, GridTrackSize.Fit });
            h052.Height = 40.0;
            GridTrackSizeList h2 = h052;
            v0w icon = new v0w();
            icon.csmg(gvv.LvCe(Hv0.repeater_icon, "", -1.0, true));
            icon.Size = new UxuM(17.0, 13.0);
            icon.Margin = new SxQx(19.0, 0.0, 0.0, 0.0);
            icon.VerticalAlignment = LayoutAlignment.Center;
            h2.AddControls(new JnP[]
            {
                icon,
                new JnPProvider(LayoutAlignment.Near, LayoutAlignment.Center, default(SxQx))
                {
                    Content = Caption
                },
                new JnPProvider(LayoutAlignment.Center, LayoutAlignment.Center, default(SxQx))
                {
                    Content = CollapsedLabel
                }
            });
            base.Editor = Editor;
            DyGU(h2);
            Client = model.Client;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool JCQF()
        {
            return true;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool BCQc()
        {
            return true;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override double nCS6()
        {
            // Fixed design width used by yCSs.
            return 354.0;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override UxuM yCSs()
        {
            // The width is the fixed 354 and the height is the JyGn height plus Editor.utah(); for
            // example, 40 and 200 give 354 by 240.
            return new UxuM(nCS6(), JyGn().Height + Editor.utah());
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override Guid tCSU()
        {
            // Returns Guid.Empty when no Repeater is set.
            if (Repeater != null)
            {
                return Repeater.Data.EmsJ();
            }
            return Guid.Empty;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override aoL dCSS()
        {
            // Builds a 440 by 208 aoL whose location is fWyR() minus 220, half its width, and the
            // client Bottom minus 208, its full height, so its lower edge meets the client
            // rectangle's bottom.
            aoL aoL2 = new aoL();
            aoL2.n08s(false);
            Qxqy stopCursor = DiagramEditor.ClientRectangle;
            aoL obj = aoL2;
            double x = stopCursor.fWyR() - 220.0;
            stopCursor = DiagramEditor.ClientRectangle;
            obj.Location = new vxqL(x, stopCursor.Bottom - 208.0);
            aoL2.j08T(new UxuM(440.0, 208.0));
            return aoL2;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override UxuM UCS4()
        {
            // Editor.Vtav() with the JyGn height added to the height only; the width is unchanged.
            return Editor.Vtav() + new UxuM(0.0, JyGn().Height);
        }

        public override void Copy()
        {
            Editor.EtxL();
        }

        public override void Paste()
        {
            Editor.Ltxz();
        }

        public override void Cut()
        {
            Editor.stxj();
        }

        /// <summary>
        /// 在基类展开折叠时 再自己处理 折叠/收起 时额外展示的控件状态的调整.
        /// </summary>
        public override void Collapse()
        {
            base.Collapse();
            Caption.Text = VV2.DT1g(FxDB.bJku(36644));
            // A missing Repeater or Data gives a count of 0.
            int rowCount = Repeater?.Data?.lTjr() ?? 0;
            int columnCount = Repeater?.Data?.dTj8() ?? 0;
            // Only counts above 1 pick the first key, so 0 and 1 share a key; for example, 3 rows
            // choose 172690 and 1 row chooses 184382.
            string rowKey = rowCount > 1 ? FxDB.bJku(172690) : FxDB.bJku(184382);
            string columnKey = columnCount > 1 ? FxDB.bJku(151092) : FxDB.bJku(184272);
            // The format arguments are: row count, row text with a suffix key, column count and
            // column text.
            CollapsedLabel.Text = string.Format(FxDB.bJku(199760), rowCount, VV2.DT1g(rowKey + FxDB.bJku(199794)), columnCount, VV2.DT1g(columnKey));
        }

        public override void Expand()
        {
            base.Expand();
            Caption.Text = VV2.DT1g(FxDB.bJku(199730));
            CollapsedLabel.Text = string.Empty;
        }
    }
}
