using HAk;
using System;
using System.Collections.Generic;
using System.Linq;
using uxCs;

namespace sHK
{
    /// <summary>
    /// Toolbox item for a link to another page or site: one shape in the default style, one
    /// incoming and one outgoing port, and a right-click menu.
    /// </summary>
    public class ReferencePlus: v7S.s7M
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
                // Each entry of the shape's CallGroup is itself a sequence, so SelectMany flattens
                // them into a single list of sub-items; an empty group adds nothing.
                var raw = shape.CallGroup;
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
            // The shape must exist before the menu, ports and handler are set up, because
            // CallGroup and OnMouseDown both read it.
            shape = new MHD.NHe(Client);
            shape.ApplyStyle("ShapeDefaultStyle");
            contextMenu = new yxTX.GxTp(Client.Strings.Resources.ShapeText);
            contextMenu.ContextMenuItems(new mxTP.VxTl[]
            {
                new mxTP.VxTl(Client.GraphPropertiesMenuItems.OutgoingEventsMenu, Client.Strings.Resources.ShapeEditMenu,
                    null),
                new mxTP.VxTl(jxTz.ReferenceSiteEditor, Client.Strings.Resources.ShapeReferenceSiteEditorMenu,
                    null),
                new mxTP.VxTl(Client.GraphPropertiesMenuItems.ShapeStyleMenu, Client.Strings.Resources.ShapeStyleMenu,
                    null),
                mxTP.VxTl.Separator,
                new mxTP.VxTl(Client.GraphPropertiesMenuItems.OrganizeMenu, Client.Strings.Resources.ShapeOrganizeMenu,
                    null)
            });
            List<x0g.Y0U> list = new List<x0g.Y0U>();
            list.Add(x0g.Y0U.In);
            // SetPortTypes sets the incoming port first, then AddPortTypes adds the outgoing one
            // beside it.
            SetPortTypes(list);
            List<x0g.Y0U> list2 = new List<x0g.Y0U>();
            list2.Add(x0g.Y0U.Out);
            AddPortTypes(list2);
            AddShape(shape, true);
            AddStateChangedHandler(new EventHandler<QvZ.Sv4>(OnStateChanged));
        }

        protected override void UCMD(C20.a2t e)
        {
            if (e.MouseButton == Quaratia.Platform.AxMouseButtons.Right)
            {
                // The menu opens with the hit-test result for the click position, and marking the
                // event handled comes before the base call sees it.
                Client.ShowContextMenu(contextMenu, shape.HitTest(e.Position));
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
