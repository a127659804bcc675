/*
 * A QrVC with no point: DFWo always throws NotSupportedException, and oFWl returns one fixed qESJ
 * string.
 */
using System;

namespace erbb {
   public class drbV : RrV2.QrVC {
      public drbV() {
         Lraj.eraw.uYtZJ6();
      }
      public override irxv.srxh DFWo() {
         throw new NotSupportedException();
      }
      public override string oFWl() {
         return fraD.xraI.qESJ(526500);
      }
   }
}
