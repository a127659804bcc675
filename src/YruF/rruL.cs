/*
 * Links one package to a toolbar-style item that draws a status icon for it and, on activation,
 * opens a detached popup about that package. XLuT subscribes to the package's change event and the
 * popup's visibility, and Dispose undoes both. Cru9 reads the icon modifier from the client's team
 * data and rebuilds open popup content only when that modifier changes. GetPanelData supplies the
 * same checkout info and menu items for both first display and later refreshes.
 */
using Quaratia.Platform;
using B12G;
using dLvA;
using DrZd;
using eVaz;
using Menus;
using gUig;
using JU8a;
using l7E;
using pA5n = global::Geometry.Rect;
using qsM;
using RNVl;
using System;
using System.Collections.Generic;
using uOlo;
using XOFN;
using dAPE = global::Quaratia.Geometry.Vector2D;
using xAkU;
using yUET;
using Yrum;

namespace YruF
{
    public class rruL : ErZt
    {
        private mOlh package;
        private MsA client;
        private IconModifierType iconModifier;
        private readonly Popup panel;

        public virtual mOlh DLuH()
        {
            return package;
        }

        public virtual void XLuT(mOlh value)
        {
            // Handlers on the old package and popup come off before the field is replaced, so add
            // and remove stay paired across repeated calls.
            if (package != null) {
                package .COa9 (new EventHandler (OnPackageChanged));
                GetPanel ().VisibleChanged -= new EventHandler (OnPanelVisibleChanged);
            }
            package = value;
            if (package != null) {
                Text = package .SOlJ ();
                WLZG (value .zOlz ());
                package .tOas (new EventHandler (OnPackageChanged));
                GetPanel ().VisibleChanged += new EventHandler (OnPanelVisibleChanged);
            }
        }

        public rruL()
        {
            DLvO.MTTr ();
            // One popup is created here and reused for every activation; only its Content is
            // replaced later.
            Popup newPanel = new Popup (true);
            newPanel.IsDetached = true;
            panel = newPanel;
            qC6 (1);
            YCO (true);
        }

        private void OnPanelVisibleChanged(object sender, EventArgs e)
        {
            // The owner gets the inverse of popup visibility: showing the popup passes false.
            nCS ().wKr (!GetPanel ().Visible);
        }

        public override MsA Client {
            get {
                return client;
            }

            set {
                client = value;
                // A new client refreshes the modifier at once, but only when FLZj reports true.
                if (FLZj (0, false)) {
                    Cru9 ();
                }
            }
        }

        public override bool FLZj(int index, bool flag)
        {
            if (Client == null) {
                return false;
            }
            // The result depends only on the client's team state; index and flag are not read.
            return Client .QLna ().Team.O1XW ();
        }

        public override void hLZh(PAk1 canvas, int index, bool flag, int activeIndex)
        {
            if (FLZj (index, flag)) {
                yUir .Current.GUBv (canvas, new dAPE (0d, 0d), lrub (), activeIndex == index);
            }
        }

        public IconModifierType lrub()
        {
            return iconModifier;
        }

        private void SetIconModifier(IconModifierType value)
        {
            iconModifier = value;
        }

        public void Cru9()
        {
            IconModifierType modifier = Client .QLna ().Team.q10m (DLuH ().PackageId);
            // An unchanged modifier returns early, so the popup content is not rebuilt needlessly.
            if (lrub () == modifier) {
                return;
            }
            SetIconModifier (modifier);
            // While hidden, only the stored modifier changes; the next wLZo builds content from
            // it.
            if (!GetPanel ().Visible) {
                return;
            }
            (bUEH info, Guid id, IEnumerable<global::Menus.MenuItem> items) = GetPanelData ();
            ((GNVK) GetPanel ().Content).xNVa (nCS ().yKE, lrub (), info, id, items);
        }

        private Popup GetPanel()
        {
            return panel;
        }

        public override void wLZo(int index, pA5n args)
        {
            if (!FLZj (index, true)) {
                return;
            }
            // Activation is ignored while the popup's IsSettled is false.
            if (!GetPanel ().IsSettled) {
                return;
            }
            nCS ().Cu9 (this);
            // Content is built fresh on each activation from current data.
            YOFg content = CreatePanelContent ();
            GetPanel ().Content = content;
            i7G layout = nCS ().LZs (this);
            C123.O127 ().dL2S (GetPanel (), layout.uOFt (args.SFN2 ()), null);
        }

        private YOFg CreatePanelContent()
        {
            (bUEH info, Guid id, IEnumerable<global::Menus.MenuItem> items) = GetPanelData ();
            return new GNVK (GetPanel (), nCS ().yKE, lrub (), info, id, items);
        }

        private (bUEH, Guid, IEnumerable<global::Menus.MenuItem>) GetPanelData()
        {
            bUEH info = null;
            Guid id = Guid.Empty;
            IEnumerable<global::Menus.MenuItem> items = null;
            // Team info is looked up only for these two modifiers; otherwise info stays null and
            // id stays Guid.Empty.
            if (lrub () == IconModifierType.ExternalCheckedOut || lrub () == IconModifierType.Conflict) {
                (id, info) = Client .QLna ().Team.n10h (package.PackageId);
            }
            trud owner = nCS () as trud;
            // Menu items are gathered only when the owner is a trud, with ALui called before XrKq
            // is read; otherwise items stays null.
            if (owner != null) {
                owner .ALui ();
                items = mVap.CVkx<global::Menus.MenuItem> (owner .XrKq ().OMQb (), m => m.IMQF ().VMvM ());
            }
            return (info, id, items);
        }

        public override void Dispose()
        {
            // Passing null detaches the package and popup handlers before base disposal.
            XLuT (null);
            base.Dispose ();
        }

        private void OnPackageChanged(object sender, EventArgs e)
        {
            nCS ().VSV (this, -1);
        }

        public override void ELZm()
        {
            MsA currentClient = Client;
            if (currentClient != null) {
                // An empty Guid and false are passed along with the package id.
                currentClient.nLec (DLuH ().PackageId, default (Guid), false);
            }
        }

        public override void CLZn(string text)
        {
            // gLZf(false) runs before the text goes to the owner.
            gLZf (false);
            nCS ().tLXh (this, text);
        }
    }
}
