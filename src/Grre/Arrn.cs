/*
 * Base for a panel that follows the active diagram editor. TL0Z attaches handlers to client and
 * document events, and both client handlers call urr0 unless Client.fLes() returns true. urr0
 * fetches the editor's top-level object list. Depending on what mVap.WV67 returns for that list,
 * it either calls the mLSU and ELSy hooks, or calls sLS1(true) and passes BLSI the FI6j items that
 * mVap.QVDO returns. Document changes raise qrN1 with empty arguments instead of calling urr0.
 */
using Quaratia.Windows;
using B12G;
using b14t;
using bVak;
using DrurU;
using eI6b;
using eVaz;
using DrNV;
using Gre;
using Gre_;
using Lc1K;
using OrU6;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using wrkV;
using Aj4;

namespace Grre
{
    public abstract class Arrn : VrNc
    {
        protected abstract void sLS1(bool p0 = true);

        protected abstract void mLSU();

        protected abstract void BLSI(List<FI6j> p0);

        protected abstract void ELSy();

        /// <summary>
        /// Returns null when the active view is not an mj5 or has no Editor. urr0 calls this
        /// separately for the test and for the extraction, and passes each result straight to mVap.
        /// </summary>
        protected HIz6.TopLevelObjectList DrrS()
        {
            mj5 view = Client.OLnh() as mj5;
            if (view == null)
            {
                return null;
            }
            Mc1u mc1u = view.Editor;
            if (mc1u == null)
            {
                return null;
            }
            return mc1u.NcjE();
        }

        public override void TL0Z()
        {
            Client.aLnI(new EventHandler(this.uLSV));
            Client.qLnu().SyncOuterObject.Info.OnFire += new EventHandler(this.bLSO);
            Client.QLna().EyoY(new EventHandler<V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentChanged));
        }

        protected void urr0()
        {
            if (mVap.WV67(this.DrrS()))
            {
                this.mLSU();
                this.ELSy();
            }
            else
            {
                this.sLS1(true);
                this.BLSI(mVap.QVDO<FI6j>(this.DrrS()));
            }
        }

        protected void vrrW()
        {
            this.mLSU();
        }

        private void OnDocumentChanged(object a, EventArgs b)
        {
            this.qrN1(EventArgs.Empty);
        }

        protected virtual void bLSO(object a, EventArgs b)
        {
            if (Client.fLes())
            {
                return;
            }
            this.urr0();
        }

        protected virtual void uLSV(object a, EventArgs b)
        {
            if (!Client.fLes())
            {
                this.urr0();
            }
        }

        protected void brrZ(object a, c14w b)
        {
        }

        protected Arrn()
        {
        }
    }
}
