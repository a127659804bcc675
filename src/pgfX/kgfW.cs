/*
 * Shows a grid with a select-all checkbox above a panel holding a caption label and an item list,
 * which is filled from the wizard passed in. Ticking the checkbox calls gaI or May on the list.
 * Any list change copies itemList.Ja1() back into the checkbox, and isSyncing stops that copy from
 * feeding back into the list.
 */
namespace pgfX
{
    public class kgfW : WUWq.GridDefinition, Igmq.WgmM
    {
        private HUwh.IUwm selectAllCheckBox;
        private hlJ.Xl8 itemList;
        private readonly TgmW.ygm0 wizard;
        /// <summary>
        /// True only while SyncCheckBox writes the checkbox, so a change event raised by that write
        /// is ignored instead of being applied back to the list.
        /// </summary>
        private bool isSyncing;

        public kgfW(TgmW.ygm0 a)
        {
            dLvA.DLvO.MTTr();
            bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            pUWp(CNUY.lNUB.pNU6);
            // Must be set before BuildLayout, because the list is filled from wLKK().GghQ(), and
            // wLKK() reads this field.
            wizard = a;
            BuildLayout();
            // Runs after BuildLayout so both controls exist, and sets the checkbox's starting
            // state from the list.
            SyncCheckBox();
            wLKK().wgox(Quaratia.Client.Import.ImportSteps.ImportSummary);
        }

        void BuildLayout()
        {
            WUWq.GridDefinition panel;

            // CheckBox
            selectAllCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            selectAllCheckBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(97520));
            itemList = new hlJ.Xl8();
            itemList.Aa9(wLKK().GghQ());
            itemList.KO99(new BAW8.BoundingBox(1.000, 0.000, 1.000, 0.000));
            selectAllCheckBox.uUtw(OnCheckBoxChanged);
            itemList.eaG(OnItemListChanged);

            panel = new WUWq.GridDefinition();
            panel.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            panel.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            panel.PUWJ(10.000);
            panel.EUW5(5.000);
            panel.KO99(new BAW8.BoundingBox(1.000, 0.000, 1.000, 0.000));
            panel.vOFS(new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(97564)), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Small, true), true);
            panel.vOFS(itemList, true);

            vOFS(selectAllCheckBox, true);
            vOFS(panel, true);
        }

        public TgmW.ygm0 wLKK() => wizard;

        public string Title => AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(97630));
        public string Description => AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(97666));

        public void ELKk() { }

        

        void OnCheckBoxChanged(object sender, System.EventArgs e)
        {
            if (isSyncing)
            {
                return;
            }
            // A checked box calls gaI and a cleared box calls May. If the list then raises its
            // change event, SyncCheckBox realigns the checkbox.
            if (selectAllCheckBox.Selected)
            {
                itemList.gaI();
            }
            else
            {
                itemList.May();
            }
        }
        void SyncCheckBox()
        {
            isSyncing = true;
            selectAllCheckBox.Selected = itemList.Ja1();
            isSyncing = false;
        }
        void OnItemListChanged(object sender, System.EventArgs e) => SyncCheckBox();
    }
}
