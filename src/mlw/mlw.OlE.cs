/*
 * Hosts a header bar above a content object in a grid and keeps both in step with the team state
 * that the client reports for the content's widget id. The constructor builds the header bar,
 * hooks its four events and adds it to the grid. Client must be set before Content, because the
 * Content setter reads Client. Most handlers call Content.tLXD, then read the team state for
 * WidgetId and pass a flag derived from it to Content.oLX6. HandleClose may show a prompt and, if
 * its call returns true, calls Wc4X on the header bar.
 */
using System;

namespace mlw
{
    // mlw.OlE
    public class OlE : WUWq.GridDefinition
    {
        private readonly qc4h.Dc4m _headerBar;
        private rVnT.aVnH _client;
        private XOFN.YOFg _content;
        private TNOc.DialogControl _overflow;
        private bool _skipPrompt;

        public OlE()
        {
            dLvA.DLvO.MTTr();
            var headerBar = new qc4h.Dc4m();
            // The 36 passed here matches the 36 used for the fixed GridSize set a few lines below.
            headerBar.EO9n(36d);
            _headerBar = headerBar;
            HookHeaderBar();
            iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy });
            bUWD(new iU02.GridSize[] { iU02.GridSize.Fixed(36d, double.MinValue) });
            vOFS(_headerBar, true);
        }

        /// <summary>
        /// Each handler is added here and removed in UnhookHeaderBar with a new delegate. Removal
        /// still works because delegates to the same method on the same instance compare equal.
        /// </summary>
        private void HookHeaderBar()
        {
            _headerBar.fc4D(new EventHandler<O155.J15P>(OnHeaderBarAction));
            _headerBar.Lc46(new EventHandler(OnHeaderBarChanged));
            _headerBar.Fc44(new EventHandler(OnHeaderBarUpdated));
            _headerBar.tc42(new EventHandler(OnHeaderBarRefresh));
        }

        private void UnhookHeaderBar()
        {
            _headerBar.Oc4C(new EventHandler<O155.J15P>(OnHeaderBarAction));
            _headerBar.Rc4P(new EventHandler(OnHeaderBarChanged));
            _headerBar.Bc48(new EventHandler(OnHeaderBarUpdated));
            _headerBar.cc4p(new EventHandler(OnHeaderBarRefresh));
        }

        /// <summary>
        /// Setting Client to null runs its setter, which detaches OnTeamStateChanged from the old
        /// client's team and passes null to the header bar before the header bar events are
        /// unhooked.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Client = null;
            Overflow = null;
            UnhookHeaderBar();
            MIyr.MemoryCollector.SuppressFinalize(this);
        }

        public TNOc.DialogControl Overflow
        {
            get => _overflow;
            set => _overflow = value;
        }

        /// <summary>
        /// Throws if Client is null, because Client.QLna() is dereferenced. A value that is not an
        /// XOFN.YOFg makes the cast throw.
        /// </summary>
        public pl4.pl5 Content
        {
            get => _content;
            set
            {
                value.Client = Client;
                _content = (XOFN.YOFg)value;
                value.oLX6(Client.QLna().Team.O1XW());
            }
        }

        public void Reload()
        {
            _headerBar.ic4v(WidgetId);
            COF6(true, false);
            Content.tLXD();
            var state = Client.QLna().Team.J10B(WidgetId);
            Content.oLX6(!state.UyeR());
        }

        /// <summary>
        /// Read from Content on every access, so this throws until Content has been set.
        /// </summary>
        public Guid WidgetId
        {
            get => Content.DLX7();
        }

        /// <summary>
        /// Detaches the handler from the old client before attaching it to the new one. Assigning
        /// the same client twice therefore leaves exactly one subscription.
        /// </summary>
        public rVnT.aVnH Client
        {
            get => _client;
            set
            {
                if (_client != null)
                {
                    _client.QLna().Team.r1XC(new EventHandler<uymb.jymj>(OnTeamStateChanged));
                }
                _client = value;
                _headerBar.Client = value;
                if (_client != null)
                {
                    _client.QLna().Team.t1XD(new EventHandler<uymb.jymj>(OnTeamStateChanged));
                }
            }
        }

        /// <summary>
        /// Passes false to oLX6 first. When O1XW is false, the header bar is hidden and the flag
        /// stays false; otherwise the flag is recomputed from the state.
        /// </summary>
        protected override void NLXy(EventArgs e)
        {
            base.NLXy(e);
            if (Host == null)
            {
                return;
            }
            Content.oLX6(false);
            if (!Client.QLna().Team.O1XW())
            {
                _headerBar.Visible = false;
                return;
            }
            _headerBar.Visible = true;
            _headerBar.ic4v(WidgetId);
            var state = Client.QLna().Team.J10B(WidgetId);
            Content.oLX6(!state.UyeR());
        }

        /// <summary>
        /// Here the flag is true only when iyeZ and LyeQ are both false. The other handlers negate
        /// UyeR instead.
        /// </summary>
        private void OnTeamStateChanged(object sender, uymb.jymj e)
        {
            if (!e.Rymi(WidgetId))
            {
                return;
            }
            // When gODS finds no item, the header bar is reset with Tc40 and both the content and
            // Overflow get false.
            if (Client.hLn7().gODS(WidgetId) == null)
            {
                _headerBar.Tc40();
                var content = Content as XOFN.YOFg;
                if (content != null)
                {
                    content.nO94(false);
                }
                Overflow.mNAy(false);
                return;
            }
            _headerBar.ic4v(WidgetId);
            var state = Client.QLna().Team.J10B(WidgetId);
            Content.oLX6(!state.iyeZ() && !state.LyeQ());
        }

        /// <summary>
        /// Content.RLXC runs only when the Overflow dialog result is anything other than Cancel.
        /// </summary>
        private void OnHeaderBarAction(object sender, O155.J15P e)
        {
            if (Overflow.GetDialogResult() == Quaratia.Platform.AxDialogResult.Cancel)
            {
                return;
            }
            Content.RLXC();
        }

        private void OnHeaderBarRefresh(object sender, EventArgs e)
        {
            Content.tLXD();
        }

        private void OnHeaderBarUpdated(object sender, EventArgs e)
        {
            Content.tLXD();
            var state = Client.QLna().Team.J10B(WidgetId);
            Content.oLX6(!state.UyeR());
        }

        private void OnHeaderBarChanged(object sender, EventArgs e)
        {
            Content.tLXD();
            var state = Client.QLna().Team.J10B(WidgetId);
            Content.oLX6(!state.UyeR());
        }

        public bool SkipPrompt
        {
            get => _skipPrompt;
            set => _skipPrompt = value;
        }

        /// <summary>
        /// Overflow.CLle(e) always runs first. The method then stops if e.q154() is true, if O1XW
        /// is false, if SkipPrompt is set, if none of Gyee, iyeZ or LyeQ holds, or if gODS returns
        /// null.
        /// </summary>
        public void HandleClose(O155.J15P e)
        {
            Overflow.CLle(e);
            if (e.q154())
            {
                return;
            }
            if (!Client.QLna().Team.O1XW())
            {
                return;
            }
            if (SkipPrompt)
            {
                return;
            }
            var state = Client.QLna().Team.J10B(WidgetId);
            if (!state.Gyee() && !state.iyeZ() && !state.LyeQ())
            {
                return;
            }
            uOlo.mOlh item = Client.hLn7().gODS(WidgetId);
            if (!(item != null))
            {
                return;
            }
            string message = item.SOlJ();
            // One suffix is added to the message: for example, a state where only LyeQ is true
            // takes the second branch.
            if (state.Gyee() || state.iyeZ())
            {
                message = string.Concat(message, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31686)));
            }
            else if (state.LyeQ())
            {
                message = string.Concat(message, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31722)));
            }
            // The prompt text joins the message, a separator string and a closing text.
            if (B12G.C123.S12e(string.Concat(message, lLQ0.ELQe.ULf1(2700), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31776))), B12G.C123.P1pu))
            {
                _headerBar.Wc4X();
            }
        }
    }
}
