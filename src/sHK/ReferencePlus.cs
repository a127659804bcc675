using HAk;
using System;
using System.Collections.Generic;
using System.Linq;
using uxCs;

namespace sHK
{
    /// <summary>
    /// The toolbox that holds the main toolbar (MHD.NHe) in one cell, with a right-click menu of
    /// toolbar options that the property toolbar (P7k.o7N) shows too; build B's twin is iNB.iN0.
    /// </summary>
    public partial class ReferencePlus: v7S.s7M
    {
        public MHD.NHe shape;
        public yxTX.GxTp contextMenu;
        public override Quaratia.Platform.ToolBoxContext FCMQ()
        {
            return Quaratia.Platform.ToolBoxContext.IconToolbar;
        }

        public override string UCMM()
        {
            return ("Reference+");
        }
        public override int XCM2() => (400);
        public IEnumerable<GnV.JnP> CallGroup
        {
            get
            {
                // Each of the toolbar's groups is itself a list, so SelectMany flattens them into
                // a single list of items; an empty group adds nothing.
                var raw = shape.AllGroups;
                return raw.SelectMany(groupa =>
                {
                    return groupa;
                });
            }
        }
        public override void uCMR()
        {
        }

        public override void KCMP()
        {
            // The toolbar must exist before the menu, the layout and the handler are set up,
            // because CallGroup and UCMD both read it.
            shape = new MHD.NHe(Client);
            CreateContextMenu();
            List<global::MelsaVan.Models.Grid.GridTrackSize> list = new List<global::MelsaVan.Models.Grid.GridTrackSize>();
            list.Add(global::MelsaVan.Models.Grid.GridTrackSize.Fit);
            this.nshJ(list);
            List<global::MelsaVan.Models.Grid.GridTrackSize> list2 = new List<global::MelsaVan.Models.Grid.GridTrackSize>();
            list2.Add(global::MelsaVan.Models.Grid.GridTrackSize.OneProportion);
            this.Oshq(list2);
            AddControl(shape, true);
            this.MouseDown += new EventHandler<QvZ.Sv4>(Lz3);
        }

        // The toolbar's name and its context menu (ReferencePlus.2.cs) need build C hidden strings.
        partial void CreateContextMenu();

        protected override void UCMD(C20.a2t e)
        {
            if (e.MouseButton == Quaratia.Platform.AxMouseButtons.Right)
            {
                // The menu opens at the click position mapped to the screen through the toolbar,
                // and marking the event handled comes before the base call sees it.
                Client.ShowContextMenu(contextMenu, shape.PointToScreen(e.Position));
                e.Handled = true;
            }

            base.UCMD(e);
        }

        public override tn0.Vnt GetCache()
        {
            return Host;
        }
    }
}
