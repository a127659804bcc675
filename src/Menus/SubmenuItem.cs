/*
 * A menu entry that shows a text label with a painted arrow and owns a popup submenu that opens to
 * its right. Activating the entry through UCMD opens the popup and flags the event with
 * BvgC(true). The popup hides again when the entry itself becomes invisible, or, if a parent menu
 * was given, when that parent hides. ShowSubmenu and HideSubmenu both check the popup's Visible
 * flag first, so repeated calls have no further effect.
 */
using System;
using Newtonsoft.Json;

namespace Menus
{
    public class SubmenuItem : V0H.TextLabel
    {
        /// <summary>
        /// submenu is the popup built in the constructor; parentMenu is the optional enclosing menu
        /// and can be null.
        /// </summary>
        private readonly nfA.afH submenu;
        private readonly nfA.afH parentMenu;

        public SubmenuItem(string text, double width, GnV.JnP items, pxAF.gxAJ image = null, nfA.afH parent = null)
            : base(text, image, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
        {
            VxDz.txDm.oWct5B();

            Width = width;

            // The popup is given this entry and the items collection before its remaining flags
            // are set.
            var popup = new nfA.afH(false);
            popup.dsRp(false);
            popup.qsxc(this);
            popup.fsxn(items);
            popup.Psax(false);
            popup.Msxx(true);
            popup.Lsx3(true);

            submenu = popup;

            // A change in items is forwarded to the parent menu by passing the negation of the
            // items' RsoB result to zsx4.
            items.vsdj(new System.EventHandler(OnItemsChanged));
            parentMenu = parent;
            // Without a parent there is no visibility to follow, so the parent hook is skipped.
            if (parentMenu == null)
            {
                return;
            }
            parentMenu.QsaZ(new System.EventHandler(OnParentVisibleChanged));
        }

        private void OnItemsChanged(object sender, System.EventArgs e)
        {
            parentMenu.zsx4(!((GnV.JnP)sender).RsoB());
        }

        private void OnParentVisibleChanged(object sender, System.EventArgs e)
        {
            if (parentMenu.Visible)
            {
                return;
            }

            HideSubmenu();
        }

        public override void OnPaint(rvy.pvb a)
        {
            base.OnPaint(a);

            // The arrow is 10 by 5, with its left edge at Right minus 20 and its box centred
            // vertically; at a Height of 24 its top is 24 / 2 - 5 / 2 = 9.5.
            var arrowSize = new global::Quaratia.SizeD(10d, 5d);
            var arrowRect = new gxqi.Qxqy(new global::Geometry.Vector2D(
                Right - arrowSize.Width - 10d,
                Height / 2d - arrowSize.Height / 2d
            ), arrowSize);

            var arrow = new rxAc.PathData(0d, Quaratia.Platform.BoxModel.BorderBox);
            arrow.AddTriangle(new SxqS.SxqM(arrowRect, 90d), 0d, Quaratia.Platform.Drawing.TurnDirection.None);
            arrow.ClosePath();

            var graphics = a.uvkq();

            // The arrow is filled with StrongContrastTextColor when Hsoq() is true and with
            // PrimaryTextColor otherwise.
            graphics.gCy3(new bxAi.MxAy(Hsoq() ?
                norratra.HtN.avcn().StrongContrastTextColor :
                norratra.HtN.avcn().PrimaryTextColor
            ), arrow);
        }

        protected override void UCMD(C20.a2t a)
        {
            // The popup opens and the event is flagged only while the popup is closed, but
            // base.UCMD runs in both cases.
            if (!submenu.Visible)
            {
                ShowSubmenu();
                a.BvgC(true);
            }
            base.UCMD(a);
        }

        protected override void OnVisibleChanged(System.EventArgs a)
        {
            base.OnVisibleChanged(a);
            if (Visible)
            {
                return;
            }

            HideSubmenu();
        }

        public void ShowSubmenu()
        {
            if (submenu.Visible)
            {
                return;
            }

            // The popup is placed at this entry's Right and a third of the popup's height above
            // its Top, converted to screen coordinates; for example, a popup 90 high starts 30
            // above the entry.
            AppRuntime.AppHost.Services.xCti(
                submenu,
                PointToScreen(new global::Geometry.Vector2D(Right, Top - submenu.gsxS().Height / 3d)),
                null
            );
        }

        public void HideSubmenu()
        {
            if (!submenu.Visible)
            {
                return;
            }

            submenu.Hide();
        }
    }
}
