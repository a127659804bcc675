/*
 * Keeps a panel in step with the editor selection. KCMP subscribes to client and document events,
 * and the selection and sync handlers call Pjr. Pjr reads the effective selection through Bjj and
 * picks one of two paths through the abstract hooks: wCPb then vCPd when zgc.qTOt accepts the
 * selection, otherwise ICPH(true) then pCPh with the selection as an oJ2 list. Document changes
 * are passed on only as a bare eza notification. Derived classes must call base.KCMP so these
 * subscriptions exist.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel.Saving;

using C20;
using hF7;
using iHx;
using PM6;
using S2p;
using v7S;
using VxDz;
using Wgh;
using YJv;

namespace Q76
{
   public abstract class e7Z : s7M
   {
      internal static e7Z Hal;

      protected abstract void ICPH(bool a = true);

      protected abstract void wCPb();

      protected abstract void pCPh(List<oJ2> objects);

      protected abstract void vCPd();

      /// <summary>
      /// Returns null both when the current document is not a QHs and when that document has no
      /// editor.
      /// </summary>
      protected SameContainerObjectList Bjj()
      {
         QHs document = Client.nCA0() as QHs;
         if (document == null)
         {
            return null;
         }
         RMZ editor = document.Editor;
         if (editor != null)
         {
            return editor.GetEffectiveSelection();
         }
         return null;
      }

      public override void KCMP()
      {
         Client.gCvO(new EventHandler(this.JCPx));
         Client.DCA6().SyncOuterObject.Info.uW9Q(new EventHandler(this.fCPO));
         Client.PCAU().X09V(new EventHandler<ValueEventArgs<DocumentChangeAction>>(this.OnDocumentChanged));
      }

      protected void Pjr()
      {
         if (zgc.qTOt(this.Bjj()))
         {
            this.wCPb();
            this.vCPd();
            return;
         }
         this.ICPH(true);
         this.pCPh(zgc.mTq7<oJ2>(this.Bjj()));
      }

      protected void Mjp()
      {
         this.wCPb();
      }

      private void OnDocumentChanged(object sender, EventArgs e)
      {
         this.eza(EventArgs.Empty);
      }

      protected virtual void fCPO(object sender, EventArgs e)
      {
         // Skips the refresh while Client.DCQI() reports true; JCPx below applies the same guard.
         if (!Client.DCQI())
         {
            this.Pjr();
         }
      }

      protected virtual void JCPx(object sender, EventArgs e)
      {
         if (!Client.DCQI())
         {
            this.Pjr();
         }
      }

      protected void ljA(object sender, a2t e)
      {
      }

      protected e7Z()
      {
         VxDz.txDm.oWct5B();
      }

      internal static bool JaF()
      {
         return Hal == null;
      }

      internal static e7Z Raz()
      {
         return Hal;
      }
   }
}
