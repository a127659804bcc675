using System;
using System.Collections.Generic;

namespace Tul
{
    /// <summary>
    /// Shows the name of the selected item and lets the user rename it; a gear button at its right
    /// end (UtZB) serves the pane that holds the bar. Build B's twin is fn3.rnG.
    /// </summary>
    public class pur : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        private readonly hdw.Xdn client;
        private readonly P0y.H0b nameBox;
        private IEnumerable<YJv.oJ2> targets;
        private YJv.oJ2 target;
        private Eff.wfO optionsButton;

        private hdw.Xdn Client
        {
            get { return client; }
        }

        /// <summary>
        /// Setting this picks the single target only when exactly one item is given; an empty or
        /// null sequence, or two or more, clears the target, so the name box then shows the
        /// multi-select note or the owner name.
        /// </summary>
        public void OtZm(IEnumerable<YJv.oJ2> value)
        {
            targets = value;
            if (!Wgh.zgc.qTOt<YJv.oJ2>(value) && Wgh.zgc.Count<YJv.oJ2>(value) == 1)
            {
                SetTarget(Wgh.zgc.First<YJv.oJ2>(value));
            }
            else
            {
                SetTarget(null);
            }
            UpdateName();
        }

        public Eff.wfO UtZB()
        {
            return optionsButton;
        }

        /// <summary>
        /// The first assignment only stores the button; later ones swap the old button for the new
        /// one in the bar before the field is replaced.
        /// </summary>
        private void SetOptionsButton(Eff.wfO value)
        {
            if (optionsButton == null)
            {
                optionsButton = value;
                return;
            }
            ReplaceControl(optionsButton, value);
            optionsButton = value;
        }

        public pur(hdw.Xdn client, bool flag)
        {
            VxDz.txDm.oWct5B();
            this.client = client;
            Client.DCA6().SyncOuterObject.Info.uW9Q(new EventHandler(OnSyncOuterObject));
            Client.DCA6().UpdateEditors.Info.uW9Q(new EventHandler(OnUpdateEditors));
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });

            P0y.H0b box = new P0y.H0b();
            box.dvLD(true);
            box.nvLH(Quaratia.Platform.ControlSize.RegularDoubleTall);
            box.XvjH(false);
            box.cvjU(true);
            box.BvL8(true);
            nameBox = box;
            nameBox.LostFocus += new EventHandler(OnNameBoxCommitted);

            Eff.wfO button = new Eff.wfO(uvO.Hv0.gear_outline, global::Quaratia.SizeD.Zero, false, false, (Func<yxAb.GxAR, yxAb.GxAR>)null);
            button.Margin = new global::Quaratia.RectD(0d, 5d, 12d, 5d);
            button.vsGA(true);
            button.rsEJ(true);
            button.msQ7(Quaratia.Platform.ControlContext.ImageControl);
            SetOptionsButton(button);

            AddControls(new GnV.JnP[] { nameBox, UtZB() });
        }

        /// <summary>
        /// The handler is unhooked from the old target before the swap, so a replaced item can no
        /// longer refresh this bar; passing the same instance again returns before the state is
        /// reset.
        /// </summary>
        private void SetTarget(YJv.oJ2 value)
        {
            if (ReferenceEquals(target, value))
            {
                return;
            }
            if (target != null)
            {
                target.y0vY(new EventHandler(OnTargetChanged));
            }
            // Focus is cleared from the bar, so an edit under way ends before the target changes.
            Blur();
            target = value;
            if (target != null)
            {
                target.Q0vU(new EventHandler(OnTargetChanged));
            }
        }

        /// <summary>
        /// Read-only, editable and active all follow the same editing-rights check, so the box is
        /// writable only while the client allows editing.
        /// </summary>
        private void OnSyncOuterObject(object sender, EventArgs e)
        {
            nameBox.ReadOnly = !Client.NCQo();
            nameBox.BvjI(Client.NCQo());
            nameBox.SetActive(Client.NCQo());
        }

        private void OnTargetChanged(object sender, EventArgs e)
        {
            UpdateName();
        }

        private void OnUpdateEditors(object sender, EventArgs e)
        {
            UpdateName();
        }

        /// <summary>
        /// Three cases, checked in order: one target shows its name and stays editable; several
        /// targets show an empty box (see below); none shows the name of the page's owner, or of the current
        /// object itself if it is not a page.
        /// </summary>
        private void UpdateName()
        {
            if (target != null)
            {
                nameBox.BvjI(true);
                nameBox.Text = target.Name;
                // B's tooltip (63916) and several-targets note (63880) are hidden strings whose
                // build C ids are not known, so the tooltip is left unset and the note empty.
                return;
            }

            nameBox.BvjI(false);
            if (!Wgh.zgc.qTOt<YJv.oJ2>(targets))
            {
                nameBox.Text = string.Empty;
                return;
            }

            yFn.SFf owner;
            OYs.oFz page = Client.cCAx() as OYs.oFz;
            if (page != null)
            {
                owner = RFO.SF0.X0xG(page);
            }
            else
            {
                owner = Client.cCAx() as yFn.SFf;
            }
            nameBox.Text = owner == null ? null : owner.Name;
        }

        /// <summary>
        /// This does nothing when there is no single target or the text is unchanged, so committing
        /// an unedited box raises no rename.
        /// </summary>
        private void CommitName()
        {
            if (target == null)
            {
                return;
            }
            if (target.Name.Equals(nameBox.Text))
            {
                return;
            }
            MEG.cE8 rename = new MEG.cE8(target, nameBox.Text);
            Client.Ixc().OCQ5(rename, false);
        }

        /// <summary>
        /// The box takes focus first so the replaced text is visible to the user (build B's rnG.Replace).
        /// </summary>
        public void Replace(int start, int length, string text)
        {
            nameBox.Focus();
            nameBox.Replace(start, length, text);
        }

        private void OnNameBoxCommitted(object sender, EventArgs e)
        {
            CommitName();
        }
    }
}
