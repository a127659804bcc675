/*
 * Builds a named field row as a grid stacking a header (name label plus an extras panel), a middle
 * panel and an editor control from the subclass's qCDx. The editor is also held as a k04, and
 * Value, Select, Replace and ReadOnly all delegate to it. Subclasses wire their control's event to
 * itQo, which re-raises it to handlers added with ptQS. Setting Value calls ICDh, which decides
 * whether the name label is shown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quaratia.Platform;
using global::MelsaVan.Models.Grid;
using G0Z;
using GnV;
using J4E = Y2a.I2u;
using KfW8Q = global::Quaratia.RectD;
using LwL = Bu6.juZ;
using MT6 = Quj.juC;
using Q2b = rvy.pvb;
using QnL = V0H.TextLabel;
using QuA = wfu.Ofq;
using SxQx = global::Quaratia.RectD;
using R0Y = QuS.YuM;
using Y2a;
using YJW;

namespace luT
{
    [DebuggerDisplay("{Name} {GetType().Name} {Location}, {Size}")]
    public abstract class duG : GridTrackSizeList
    {
        public static readonly PxxW.gxxD FtQA;
        public static readonly PxxW.gxxD gtQj;
        private readonly QnL nameLabel;
        private readonly JnP editorControl;
        private readonly k04 textEditor;
        private readonly GridTrackSizeList headerExtras;
        private readonly GridTrackSizeList middlePanel;
        private readonly rVz.qVm changedHandlers;

        /// <summary>
        /// Called once from the constructor, before any derived constructor body runs, so overrides
        /// see derived fields at their defaults. The returned control must implement k04 or the
        /// cast there throws.
        /// </summary>
        protected abstract JnP qCDx();

        /// <summary>
        /// Climbs the Parent chain recursively until it reaches a duG; for example, a label inside
        /// a box inside the editor resolves three levels up. A source that is neither duG nor JnP
        /// throws on the cast, and reaching a null parent throws when its Parent is read.
        /// </summary>
        public static duG XtQ7(object source)
        {
            duG result;

            result = source is duG ? source as duG : XtQ7(((JnP)source).Parent);
            return result;
        }

        public QnL qtQ8()
        {
            return nameLabel;
        }

        public JnP JtQ9()
        {
            return editorControl;
        }

        protected k04 ttQF()
        {
            return textEditor;
        }

        public GridTrackSizeList ytQ2()
        {
            return headerExtras;
        }

        public GridTrackSizeList ztQ5()
        {
            return middlePanel;
        }

        public override JnP FocusTarget()
        {
            return JtQ9().FocusTarget();
        }

        public virtual bool ECDE()
        {
            return false;
        }

        public virtual void MCDy(bool value)
        {

        }

        public J4E Value
        {
            get
            {
                // Returns null when there is no k04 editor or it holds no text. Otherwise gtQj is
                // applied to the Ov43 result before that result is returned.
                if (ttQF() == null)
                    return null;
                if (ttQF().AttributedString == null)
                    return null;
                J4E text = ttQF().AttributedString.Ov43();
                text.fv4M(gtQj);
                return text;
            }
            set
            {
                // A null value falls back to mJD.OTXF, the same string juC editors start with.
                // FtQA is applied to the Ov43 result, and ICDh then refreshes the label.
                J4E text = value ?? mJD.OTXF;
                text = text.Ov43();
                text.fv4M(FtQA);
                ttQF().AttributedString = text;
                ICDh();
            }
        }

        public void Select(int start, int end)
        {
            ttQF().Select(start, end);
        }

        public void Replace(int start, int end, string text)
        {
            ttQF().Replace(start, end, text);
        }

        public override bool ReadOnly
        {
            get
            {
                return ttQF().ReadOnly;
            }
            set
            {
                ttQF().ReadOnly = value;
            }
        }

        public void ptQS(EventHandler handler)
        {
            changedHandlers.Add(handler, true);
        }

        public void jtQn(EventHandler handler)
        {
            changedHandlers.Remove(handler);
        }

        /// <summary>
        /// Re-raises with this row as the sender and the original EventArgs, so listeners added
        /// through ptQS receive the row rather than the inner control.
        /// </summary>
        protected void itQo(object sender, EventArgs e)
        {
            changedHandlers.Raise(this, e);
        }

        protected duG(string name)
        {
            VxDz.txDm.oWct5B();
            this.changedHandlers = new rVz.qVm();
            // These are three Fit tracks, matching the three controls added at the end: header,
            // middle panel and editor.
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit});
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
            Margin = new KfW8Q(0.0, 0.0, 0.0, 8.0);
            Name = name;
            // editorControl must be assigned before textEditor, because the cast reads it back
            // through JtQ9.
            this.editorControl = qCDx();
            this.textEditor = (k04) JtQ9();
            GridTrackSizeList panel = new GridTrackSizeList();
            panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.Fit});
            panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.Fit});
            this.headerExtras = panel;
            panel = new GridTrackSizeList();
            panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.Fit});
            panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.OneProportion});
            this.middlePanel = panel;
            GridTrackSizeList header = new GridTrackSizeList();
            header.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit});
            header.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]{global::MelsaVan.Models.Grid.GridTrackSize.Fixed(26.0, double.MinValue)});
            header.eshP(10.0);
            header.Margin = new KfW8Q(0.0, 0.0, 0.0, norratra.HtN.Current.jvN9());
            QnL label = new QnL(name, norratra.HtN.Current.ovNQ(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // The 14 indent matches the 14 margins each editor is built with, so label and editor
            // line up.
            label.Margin = new KfW8Q(14, 0, 0, 0);
            label.SetStyleName(wxDc.FxDB.bJku(58024));
            this.nameLabel = label;
            header.AddControls(new JnP[]{qtQ8(), ytQ2()});
            AddControls(new JnP[]{header, ztQ5(), JtQ9()});
        }

        public virtual void ICDh(bool force = false)
        {
            // For example, with force false on a non-Suy row whose gvu8(Value) is true, the label
            // is hidden; force true shows it regardless.
            qtQ8().Visible = force
                || this is rui.Suy
                || !T9Y.N9F.gvu8(Value);
        }
    }
}
