/*
 * Base panel for editing one path of an IxAction, with a kbm.bbw editor placed in a labelled grid.
 * dCsb stores an info id, resolves it through GetPathFromInfoId, loads the path into the editor
 * and calls UpdateEditors inside TrapActionChanged. When the editor raises its event, dCsH takes
 * the editor's path, lets HCsz replace the current path in the action, and calls UpdateEditors,
 * also inside TrapActionChanged. Subclasses can override mCsk, HCsz and UpdateEditors.
 */
using System;

namespace ibo
{
    public class GbY : JbL.sbj, wbG.xba<CF6.oFZ>
    {
        public kbm.bbw kMId;
        protected global::MelsaVan.Models.Grid.GridTrackSizeList HMI9;
        public readonly Quaratia.DocumentModel.Interaction.IxAction PMIH;
        /// <summary>
        /// YMIo looks the path up through this id on every call, so the id alone identifies the
        /// current path.
        /// </summary>
        private Guid infoId;
        protected bool AMIV;

        public Wej.keC uMIE()
        {
            return kMId.iMGV();
        }

        protected string xMIl()
        {
            return kMId.jMZr();
        }

        protected void UMIZ(string value)
        {
            kMId.UMZp(value);
        }

        private Guid InfoId
        {
            get { return infoId; }
            set { infoId = value; }
        }

        public override void dCsb(Guid id)
        {
            InfoId = id;
            // If the id resolves to no path, the id is still stored but the editor is not touched.
            if (YMIo() == null)
            {
                return;
            }

            kMId.wMZe(YMIo());
            bool? trapMode = null;
            // By default mCsk returns true, which gives false; a subclass that returns false
            // passes null instead.
            if (mCsk())
            {
                trapMode = false;
            }

            using (PMIH.TrapActionChanged(trapMode))
            {
                UpdateEditors();
            }
        }

        protected virtual bool mCsk()
        {
            return true;
        }

        protected CF6.oFZ YMIo()
        {
            return PMIH.GetPathFromInfoId(InfoId);
        }

        protected GbY(hdw.Xdn client, pJE.tJh pageList, Quaratia.DocumentModel.Interaction.IxAction action, kbm.bbw.eWC mode = null, bool flag = false)
        {
            VxDz.txDm.oWct5B();
            // Must run first, because it creates kMId, which the next lines use.
            InitializeLayout();
            PMIH = action;
            // The reference is converted with as, so a reference that is not a YJv.oJ2 is passed
            // as null.
            kMId.aMZD(action, PMIH.IxMap.MemberDiagramObjectReference as YJv.oJ2, mode, flag, pageList, null);
            kMId.iMGV().bVT(true);
            uMIE().Client = client;
        }

        private void InitializeLayout()
        {
            HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            var panel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            panel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            panel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            panel.eshP(14d);
            HMI9 = panel;
            kMId = new kbm.bbw(hVv.VV2.DT1g(wxDc.FxDB.bJku(17460)));
            kMId.eMCx(new EventHandler(wMIG));
            HMI9.AddControl(JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(80812)), kMId.KMG5(), true), true);
            Content = HMI9;
        }

        protected void wMIG(object sender, EventArgs e)
        {
            dCsH(kMId.tMCW());
        }

        public void dCsH(CF6.oFZ path)
        {
            // This is true when there is no current path, otherwise it is the current path's l0JB;
            // it is read before HCsz can replace that path.
            bool flag = YMIo() == null ? true : YMIo().l0JB();
            using (PMIH.TrapActionChanged(null))
            {
                HCsz(path, flag);
                UpdateEditors();
            }
        }

        protected virtual void HCsz(CF6.oFZ path, bool flag)
        {
            // A null path leaves the action unchanged, but dCsH still calls UpdateEditors.
            if (path != null)
            {
                PMIH.ReplacePath(YMIo(), path);
            }
        }

        /// <summary>
        /// Empty here; subclasses fill their own editors.
        /// </summary>
        protected virtual void UpdateEditors()
        {
        }

        public override void sCs3()
        {
            kMId.sC4k();
        }

        public delegate bool AWa(string type);
    }
}
