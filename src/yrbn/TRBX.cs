/*
 * Pairs each layout created by nn06 with the Jrb4 that dFWL returned with it, so Fn0s can later
 * return that Jrb4, dispose the layout and drop its entry.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.RichTextServices;
using BrbP;
using Krbg;
using lrbk;

namespace yrbn {
   public static class Trbx {
      private static readonly global::hdO.ydF<FrbA, Jrb4> measurementsByLayout;
      public static FrbA nn06(this object source, LineHeightOptions lineHeight, global::xrnm.wrnp size, bool d = false) {
         FrbA frbA;
         // source must be an lrbS; any other type makes this cast throw.
         Jrb4 jrb = ((lrbS)source).dFWL(size.HcIe(), lineHeight, out frbA, true, d);
         measurementsByLayout[frbA] = jrb;
         return frbA;
      }
      public static Jrb4 Fn0s(this object source, object layout) {
         Jrb4 jrb = measurementsByLayout[(FrbA)layout];
         ((IDisposable)layout).Dispose();
         measurementsByLayout.Remove((FrbA)layout);
         return jrb;
      }
   }
}
