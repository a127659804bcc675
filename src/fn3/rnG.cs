/*
 * Binds a name box and an options button to a set of targets and keeps the box's text in sync with
 * them. Assigning Targets picks a single target or none, moves the name-change subscription to it,
 * and refreshes the text. Client events also refresh the text and switch the box's editability.
 * When the box commits, a rename built from the target and the box text is handed to the client.
 */
using System;
using System.Collections.Generic;
using GridSizing;
using iej;

namespace fn3
{
    /// <summary>
    /// Shows the name of the selected item and lets the user rename it.
    /// </summary>
    public class rnG : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Supplies the event sources in the constructor, the editability flag and the owner shown
        /// when there is no target.
        /// </summary>
        private readonly eew _client;
        private readonly nCs.HCP _nameBox;
        private IEnumerable<FRF.sR1> _targets;
        private FRF.sR1 _target;
        private sWC.MWO _optionsButton;

        private eew Client
        {
            get { return _client; }
        }

        public IEnumerable<FRF.sR1> Targets
        {
            get { return _targets; }
            set
            {
                _targets = value;
                // A target is bound only when g21B is false for the sequence and Count returns 1;
                // for example, two items bind no target, and UpdateName then shows the fixed text.
                if (!FHt.jHD.g21B(value) && FHt.jHD.Count(value) == 1)
                {
                    SetTarget(FHt.jHD.First<FRF.sR1>(value));
                }
                else
                {
                    SetTarget(null);
                }
                // Runs even when the target did not change, so reassigning the same sequence still
                // refreshes the text.
                UpdateName();
            }
        }

        public sWC.MWO OptionsButton
        {
            get { return _optionsButton; }
            set
            {
                // The first assignment only stores the button; any later one passes the old and
                // new buttons to VYUh before replacing the field.
                if (_optionsButton == null)
                {
                    _optionsButton = value;
                    return;
                }
                VYUh(_optionsButton, value);
                _optionsButton = value;
            }
        }

        public int OptionsButtonRightMargin
        {
            set
            {
                // Rebuilds the margin keeping its left, top and bottom and replacing only the
                // right with the given value.
                sWC.MWO button = OptionsButton;
                NrVy.prKz margin = OptionsButton.dYLO();
                double left = margin.Left;
                margin = OptionsButton.dYLO();
                double top = margin.Top;
                double right = value;
                margin = OptionsButton.dYLO();
                button.PYL2(new NrVy.prKz(left, top, right, margin.Bottom));
            }
        }

        public rnG(eew client, bool flag)
        {
            _client = client;
            // The handlers are attached before the boxes exist, so no client event may fire inside
            // the constructor.
            Client.KF3R().SyncOuterObject.Info.ncof(new EventHandler(OnSyncOuterObject));
            Client.KF3R().UpdateEditors.Info.ncof(new EventHandler(OnUpdateEditors));
            vYjI(true);
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });

            nCs.HCP nameBox = new nCs.HCP();
            nameBox.Xq8F(true);
            nameBox.Xq8y(Quaratia.Platform.ControlSize.RegularDoubleTall);
            nameBox.SqCy(false);
            nameBox.VqCd(true);
            nameBox.Vq8R(true);
            _nameBox = nameBox;
            _nameBox.SYKr(new EventHandler(OnNameBoxCommitted));

            sWC.MWO optionsButton = new sWC.MWO(t7O.c77.gear_outline, xrnm.wrnp.ncIT, false, false, (Func<PrKP.xrK4, PrKP.xrK4>)null);
            optionsButton.PYL2(new NrVy.prKz(0d, 5d, 12d, 5d));
            optionsButton.NYkL(true);
            optionsButton.gYkv(true);
            optionsButton.vYdR(Quaratia.Platform.ControlContext.ImageControl);
            OptionsButton = optionsButton;

            // Children are given as the name box, then the options button.
            LYU6(new Qw3.kwG[] { _nameBox, OptionsButton });
        }

        private void SetTarget(FRF.sR1 target)
        {
            // Returning early on the same instance avoids resetting state and attaching the
            // handler twice.
            if (ReferenceEquals(_target, target))
            {
                return;
            }
            if (_target != null)
            {
                _target.RemoveNameChanged(new EventHandler(OnTargetChanged));
            }
            // State is reset before the new target is stored.
            ResetState();
            _target = target;
            if (_target != null)
            {
                _target.AddNameChanged(new EventHandler(OnTargetChanged));
            }
        }

        private void OnSyncOuterObject(object sender, EventArgs e)
        {
            // The flag from hFYJ sets three properties: read-only gets its inverse, the other two
            // get it as is.
            _nameBox.ReadOnly = !Client.hFYJ();
            _nameBox.eqCE(Client.hFYJ());
            _nameBox.VYLW(Client.hFYJ());
        }

        private void OnTargetChanged(object sender, EventArgs e)
        {
            UpdateName();
        }

        private void OnUpdateEditors(object sender, EventArgs e)
        {
            UpdateName();
        }

        private void UpdateName()
        {
            if (_target != null)
            {
                // A bound target makes the box show its name and a message formatted with its
                // friendly type name.
                _nameBox.eqCE(true);
                _nameBox.Text = _target.Name;
                _nameBox.nqCh(DfF.nf1.K2JI(fraD.xraI.qESJ(63916), new object[] { _target.FriendlyTypeName }));
                return;
            }

            // With no single target, the text is a fixed string when g21B is false for the
            // sequence, otherwise the client's owner name.
            _nameBox.eqCE(false);
            if (!FHt.jHD.g21B(_targets))
            {
                _nameBox.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(63880));
                return;
            }

            E92.f9C owner;
            // A U9j is resolved to its owner through hgRl; any other object is used only if it is
            // an f9C, and anything else leaves the text null.
            E9l.U9j page = Client.sFYo() as E9l.U9j;
            if (page != null)
            {
                owner = N9O.N97.hgRl(page);
            }
            else
            {
                owner = Client.sFYo() as E92.f9C;
            }
            _nameBox.Text = owner == null ? null : owner.Name;
        }

        public void ResetState()
        {
            OYUP();
        }

        private void CommitName()
        {
            if (_target == null)
            {
                return;
            }
            // An unchanged name sends no rename, so committing twice in a row issues it only once.
            if (_target.Name.Equals(_nameBox.Text))
            {
                return;
            }
            B1S.D1n rename = new B1S.D1n(_target, _nameBox.Text);
            ((BNr.nNy)Client.jF3w()).oFY5(rename, false);
        }

        public void Select(int start, int length)
        {
            // Focus comes first so the selection or replacement lands in the focused box.
            _nameBox.Focus();
            _nameBox.Select(start, length);
        }

        public void Replace(int start, int length, string text)
        {
            _nameBox.Focus();
            _nameBox.Replace(start, length, text);
        }

        private void OnNameBoxCommitted(object sender, EventArgs e)
        {
            CommitName();
        }
    }
}
