/*
 * Represents one package entry that tracks a team icon modifier and offers a popup. Assigning a
 * package through iC6I subscribes to the package's change event and to the popup's visibility
 * event. Assigning a client refreshes the modifier from team data keyed by PackageId. Clicks show
 * a popup whose content is built from the modifier plus conflict details. Dispose clears the
 * package through the same setter, so both event handlers are detached.
 */
using System;

namespace xuz
{
    public class Rum : Ou9.euE
    {
        private

            vzf.wzO _package;

        [System.Runtime.CompilerServices.SpecialName]
        public virtual vzf.wzO AC6u() => _package;

        [System.Runtime.CompilerServices.SpecialName]
        public virtual void iC6I(vzf.wzO a)
        {
            if (_package != null)
            {
                _package.wmMh(new EventHandler(OnPackageChanged));
                Popup().SsaC(new EventHandler(OnPopupVisibleChanged));
            }
            _package = a;
            if (_package != null)
            {
                Text = _package.rmhH();
                SetName(a.ymh2());
                _package.amMt(new EventHandler(OnPackageChanged));
                Popup().QsaZ(new EventHandler(OnPopupVisibleChanged));
            }
        }

        private

            hdw.Xdn _client;

        public override hdw.Xdn Client
        {
            get => _client;
            set
            {
                _client = value;
                // mt7n reads Client without a null check, so it runs only after AcceptsClick has
                // confirmed a client and a passing team check.
                if (AcceptsClick(0, false))
                {
                    mt7n();
                }
            }
        }

        /// <summary>
        /// Both arguments are ignored; the result is false whenever no client is set.
        /// </summary>
        public override bool AcceptsClick(int a, bool b) => Client != null ? Client.PCAU().Team.FvBh() : false;

        public override void DrawIcon(Ix7j.jx7C a, int b, bool c, int d)
        {
            if (AcceptsClick(b, c))
            {
                norratra.HtN.Current.Lvco(a, new global::Geometry.Vector2D(0.0, 0.0), Ct7r());
            }
        }

        private

            Quaratia.Platform.IconModifierType _iconModifier;

        [System.Runtime.CompilerServices.SpecialName]
        public Quaratia.Platform.IconModifierType Ct7r() => _iconModifier;

        [System.Runtime.CompilerServices.SpecialName]
        private void SetIconModifier(Quaratia.Platform.IconModifierType a) => _iconModifier = a;

        public void mt7n()
        {
            Quaratia.Platform.IconModifierType iconModifier = Client.PCAU().Team.Yvmy(AC6u().PackageId);
            // Nothing changes unless the modifier differs. An open popup has its existing content
            // refreshed with the new modifier and conflict details rather than rebuilt.
            if (Ct7r() != iconModifier)
            {
                SetIconModifier(iconModifier);
                if (Popup().Visible)
                {
                    var info = GetConflictInfo();
                    ((q45.t4g)Popup().gsxS()).hhY4(GetController().HVl, Ct7r(), info.Item1, info.Item2, info.Item3);
                }
            }
        }

        private

            readonly nfA.afH _popup;
        [System.Runtime.CompilerServices.SpecialName]
        private nfA.afH Popup() => _popup;

        public override void HandleInput(int a, gxqi.Qxqy b)
        {
            if (AcceptsClick(a, true))
            {
                // Content is created and shown only when Isx0 returns true; otherwise the click
                // does nothing.
                if (Popup().Isx0())
                {
                    GetController().NFg(this);
                    Popup().fsxn(CreatePopupContent());
                    // The input point is mapped to screen coordinates through the control that
                    // GetController returns for this item.
                    AppRuntime.AppHost.Services.xCti(Popup(), GetController().q9i(this).PointToScreen(b.LChf()), null);
                }
            }
        }

        private GnV.JnP CreatePopupContent()
        {
            var tuple = GetConflictInfo();
            return new q45.t4g(Popup(), GetController().HVl, Ct7r(), tuple.Item1, tuple.Item2, tuple.Item3);
        }

        private (TtF.CommunityLoginForQuaratia, Guid, System.Collections.Generic.IEnumerable<mxTP.VxTl>) GetConflictInfo()
        {
            TtF.CommunityLoginForQuaratia item1 = null;
            var item2 = Guid.Empty;
            System.Collections.Generic.IEnumerable<mxTP.VxTl> item3 = null;
            // The Guid and login lookup runs only for these two modifiers. Any other modifier
            // returns null and Guid.Empty for the first two items.
            if (Ct7r() == Quaratia.Platform.IconModifierType.ExternalCheckedOut || Ct7r() == Quaratia.Platform.IconModifierType.Conflict)
            {
                (item2, item1) = Client.PCAU().Team.TvmT(_package.PackageId);
            }
            // The third item stays null unless the controller is a dax.tas.
            if (GetController() is dax.tas editor)
            {
                editor.gC6L();
                item3 = Wgh.zgc.bTuF(editor.Itof().UWoc(), m => m.SWoF().gWdE());
            }
            return (item1, item2, item3);
        }

        public override void Dispose()
        {
            iC6I(null);
            base.Dispose();
        }

        private void OnPackageChanged(object a, EventArgs b)
        {
            GetController().EHm(this, -1);
        }

        public Rum()
        {
            VxDz.txDm.oWct5B();
            var popup = new nfA.afH(true);
            popup.dsRp(true);
            _popup = popup;
            SetDepth(1);
            SetClickable(true);
        }

        private void OnPopupVisibleChanged(object a, EventArgs b)
        {
            // The controller receives the inverse of the popup's visibility.
            GetController().bVT(!Popup().Visible);
        }

        public override void OnToggle()
        {
            if (Client != null)
            {
                Client.DCAH(AC6u().PackageId, default(Guid), false);
            }
        }

        public override void CommitEdit(string a)
        {
            // Editing is switched off before the new text is handed to the controller.
            SetEditing(false);
            GetController().uCRT(this, a);
        }
    }
}
