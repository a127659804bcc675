/*
 * Handles zoom, keyboard, text input and focus for this grid view. Zoom keeps a target level
 * (tO7l) and a rounded display level (eO7u). It animates through cGzA while hO7e runs and commits
 * the result in ApplyZoom, either at once or from the completion handler. The key and focus
 * handlers route input to selection, layer and editing actions, then re-register the view as
 * active through hGCx().KOSd.HO53.
 */
using System;

namespace sQP
{
    public partial class HQ4 : GridDefinitions.GridDefinition
    {
        #region --- Zoom methods ---

        /// <summary>
        /// f is a relative step: the target is multiplied by (1 + f) and clamped to 0.1–10.
        /// Example: a target of 1.0 with f = 0.1 gives 1.1.
        /// </summary>
        private void Zoom(double f, irxv.srxh point = default, bool immediate = false, bool autoZoom = false)
        {
            bool keepExactZoom = false;

            // With no zoom pending, both levels restart from the applied zoom so steps do not
            // build on a stale target.
            if (!lGt9())
            {
                eO7u = tO7l = xGCy();

                if (autoZoom)
                {
                    double candidate = Math.Min(Math.Max(0.1, tO7l + f), 10.0);
                    // An auto zoom that would move the level by 0.01 or less is dropped.
                    if (Math.Abs(candidate - eO7u) <= 0.01)
                        return;
                }

                // Starting from exactly 100% turns off the snap to 1 below, so small steps away
                // from 100% are kept.
                if (tO7l == 1.0)
                    keepExactZoom = true;
            }

            gGtm(!immediate);

            if (lGt9())
                PGVJ(false);

            tO7l = tO7l * (1.0 + f);
            tO7l = Math.Min(Math.Max(0.1, tO7l), 10.0);

            // Changes of 0.01 or less are ignored unless immediate is set.
            if (!(Math.Abs(tO7l - eO7u) > 0.01 || immediate))
                return;

            if (!lGt9())
                PGVJ(false);

            hO7e.Stop();

            // Rounds to two decimals and snaps to 1 when within 0.05. Example: 0.9894 becomes
            // 0.99, then 1.
            eO7u = Math.Round(tO7l * 100, 0, MidpointRounding.AwayFromZero) / 100.0;

            if (!keepExactZoom && Math.Abs(eO7u - 1) < 0.05)
                eO7u = 1;

            // ratio is the new level relative to the applied zoom, which stays unchanged until
            // ApplyZoom.
            double ratio = eO7u / xGCy();
            var contentSize = sGb1() * eO7u;
            xrnm.wrnp origin = OGza * eO7u - aGzN.Host.RFxg();
            var limit = origin.zcIi();
            // Shifts the scroll offset so that point stays under the same screen spot. Example:
            // point (100,50) with ratio 2 and offset (0,0) gives (100,50), before rounding and
            // bounding by McrC and ccr0.
            irxv.srxh offset = point * ratio - point + aGzN.Host.yFxh();
            irxv.srxh rounded = offset.kcrv(0, MidpointRounding.AwayFromZero);
            offset = rounded.McrC(limit);
            TO7R = offset.ccr0(contentSize);

            if (immediate)
            {
                ApplyZoom();
                return;
            }

            cGzA.Zoom(ratio, TO7R, point - WGb9().yFxh(), false);
            hO7e.Start();
            // Saved so the completion handler knows whether to call gGtm(false).
            lO71 = autoZoom;

            // yOjr is set only while the zoom list text is written. Example: 1.25 shows "125%".
            yOjr = true;
            int currentFormatNumber = (int)Math.Round(eO7u * 100, 0, MidpointRounding.AwayFromZero);
            Client.KF3R().ZoomList.Info.Value = string.Format("{0}%", currentFormatNumber);
            yOjr = false;
        }

        private void zoomAnimation_Completed(object sender, EventArgs e)
        {
            if (lO71)
                gGtm(false);

            ApplyZoom();
        }

        private void ApplyZoom()
        {
            // Inside the scope set up from JGBt and BOjG, the level is committed and the host
            // scrolled to TO7R. Both levels are then resynced from xGCy(), and the animation
            // transform returns to ratio 1.0.
            using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(JGBt), BOjG))
            {
                sGCJ(eO7u);
                aGzN.Host.XFxe(TO7R);
                eO7u = tO7l = xGCy();
                cGzA.Zoom(1.0, TO7R, irxv.srxh.BcjK, true);
            }

            kGpO();
        }

        private void ZoomInStep()
        {
            double current = xGCy();

            // Picks the first entry of kO73 above the current zoom, so kO73 is expected in
            // ascending order. At or above the last entry, nothing changes.
            foreach (double level in kO73)
            {
                if (current < level)
                {
                    sGCJ(level);
                    return;
                }
            }
        }

        private void ZoomOutStep()
        {
            double current = xGCy();

            // Mirrors ZoomInStep from the end of kO73, picking the largest entry below the current
            // zoom.
            for (int index = kO73.Length - 1; index >= 0; index--)
            {
                double level = kO73[index];
                if (current > level)
                {
                    sGCJ(level);
                    return;
                }
            }
        }

        #endregion

        private void HandleTextInput(c7p.z7M e)
        {
            if (e.Cq5j())
                return;
            if (!wFjP())
                return;
            // Text input applies only when exactly one item is selected.
            if (Selection.Count != 1)
                return;
            if (string.IsNullOrEmpty(e.Text))
                return;
            if (Gei.deX.Bcf)
                return;

            char first = e.Text[0];

            if (char.IsLetterOrDigit(first) || char.IsSymbol(first) || char.IsPunctuation(first))
            {
                // The text goes to SGXu, and the event is marked handled.
                SGXu(first != '\b' ? e.Text : "", null);
                e.Jq57(true);
            }
        }

        public bool HandleEnterKey()
        {
            if (dGCA().PF8C(this))
            {
                Focus();
                return true;
            }

            // Branches are tried in order. Only when none applies does the method return false
            // without focusing.
            if (nGNa())
            {
                xGX5(true);
            }
            else if (Selection.Count > 0)
            {
                if (nGt7() == null)
                {
                    using (aGXo())
                    {
                        DGv1(false, true);
                    }
                }
                else
                {
                    Quaratia.DocumentModel.Objects.Layer layer = nGt7();
                    jGXQ(BG8H(), layer.GetLayer());
                    PGv3(layer, false, true);
                }
            }
            else if (EGtg() != null)
            {
                EGXU(true);
            }
            else
            {
                return false;
            }

            Focus();
            return true;
        }

        private bool HandleEscapeKey()
        {
            if (dGCA().sF8h(this))
                return true;

            if (RGXS())
                return true;

            // Each handler runs only if the ones before it returned false. The first true result
            // ends the escape handling.
            return UGXl(false, false);
        }

        private void OnTextInput(object sender, c7p.z7M e)
        {
            HandleTextInput(e);
            // The non-short-circuit OR keeps an already-handled event marked and also marks it
            // whenever nGNa() is false.
            e.Jq57(e.Cq5j() | !nGNa());
        }

        private void OnKeyUp(object sender, P7V.y7K e)
        {
            RefreshActiveView();
            // Marked with CqFz exactly when the released key is Space.
            e.CqFz(e.bqSG() == Quaratia.Constants.AxKeys.Space);
            oGX8();
        }

        private void OnLostFocus(object sender, EventArgs e)
        {
            oGX8();
        }

        private void OnActivated(object sender, EventArgs e)
        {
            foreach (var item in TGzz)
                item.yFjf();

            RefreshActiveView();
            NGt4(dGCA().NFj4());
            Client.vFYd(null);
        }

        private void OnGotFocus(object sender, EventArgs e)
        {
            RefreshActiveView();
        }

        public bool KeepActive
        {
            get { return sO75; }
            set
            {
                sO75 = value;
                // Each assignment calls kGVS, even if the value is unchanged.
                kGVS();
            }
        }

        private bool IsActive
        {
            get
            {
                // When these checks fail, activity falls back to the KeepActive flag.
                if (q0Y.U0i.vOF3(dGCA()) && hGCx().KOSd.xO5F())
                    return true;

                return KeepActive;
            }
        }

        private void RefreshActiveView()
        {
            if (!B7o.O78.jq5V().CFRt() || !aGzN.CYhI())
            {
                if (q0Y.U0i.vOF3(dGCA()))
                {
                    yGpn();
                    NGt4(dGCA().NFj4());
                }
            }

            // The view is registered with HO53 on every refresh, whichever branch ran.
            hGCx().KOSd.HO53(this);
        }

        private bool TryActivate()
        {
            // Activation is refused while nGNa() or MG8J() is true. Otherwise the view is
            // registered and true is returned.
            if (nGNa())
                return false;

            if (MG8J())
                return false;

            if (!q0Y.U0i.vOF3(dGCA()) && !q0Y.U0i.KOFS(dGCA()))
            {
                jGpq(hGCx().KOSd, true, false);
                NGt4(dGCA().NFj4());
            }

            hGCx().KOSd.HO53(this);
            return true;
        }

        private void OnKeyDown(object sender, P7V.y7K e)
        {
            gGB9(e);
        }
    }
}
