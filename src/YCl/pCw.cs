/*
 * Defines a holder (NCj) for two components and an info value, a composite (mCz) built from such a
 * holder, a single-selection panel container (b2E), and an item (X2s) with a selection flag. mCz
 * reads both components from the NCj passed to its constructor, so those fields must be set first.
 * Each class also keeps a static field initialised to null, exposed through a null test and a
 * getter.
 */
using Quaratia.Platform;
using DrxM;
using irxv;
using KOt;
using kWb;
using NrVy;
using pCw;
using Qw3;
using s2d;
using sWC;
using W20;
using xrnm;
using Yl3;

namespace YCl {
  public class NCj {
    public ECW gYYm;
    public MWO xYYU;
  
    public static readonly string XYYQ;
  
    private nWe.TWr info;
    public nWe.TWr Info {
      get { return info; }
      set { info = value; }
    }
  
    internal static NCj uiEV = null;

    static NCj() {
      Lraj.eraw.uYtZJ6();

      XYYQ = DfF.nf1.i2JE(fraD.xraI.qESJ(393240));
    }
    
    internal static bool JiEo() {
        return NCj.uiEV == null;
    }
    internal static NCj TiEw() {
        return NCj.uiEV;
    }
  }
}

namespace B2y {
  public class mCz : kwG
  {
    public YCl.NCj LYYo;
    public ECW FYYK;
    public MWO uYYf;
  
    internal static mCz miE1 = null;

    /// <summary>
    /// Size is copied from FYYK before uYYf is centred, because the centring reads Width and
    /// Height: a 100-wide control with a 20-wide uYYf gives X = 50 - 10 = 40. A null component in
    /// info makes the first member access throw.
    /// </summary>
    public mCz(YCl.NCj info) {
      Lraj.eraw.uYtZJ6();
      LYYo = info;

      FYYK = info.gYYm;
      uYYf = info.xYYU;

      Size = FYYK.uYq0();
      FYYK.Size = Size;

      uYYf.Location = new srxh(Width/2d - uYYf.Width/2d, Height/2d - uYYf.Height/2d);

      FYYK.eYqL(false);

      FYYK.UYqK(16d);

      FYYK.UYqZ(new prxs(3.5, 3.5, 8d, 8d));

      LYU6(new kwG[]{ FYYK, uYYf });

      // The handler is subscribed only after both children are added.
      FYYK.KYYn(new System.EventHandler(DoMouseHoverChanged_m));
    }

    private void DoMouseHoverChanged_m(object sender, System.EventArgs e) {
        ImageAsset value_m;
        bool dash_m;

        value_m = FYYK.oYY7();
        
        // dash_m is true exactly when the image has no source; it then selects a dashed style,
        // passes false to eYqL and shows uYYf, with the reverse when a source is present.
        if (value_m.HasSource())
            dash_m = false;
        else
            dash_m = true;

        if (dash_m)
            FYYK.nYqH(AxDashStyle.Dash);
        else
            FYYK.nYqH(AxDashStyle.Solid);

        FYYK.eYqL(!dash_m);

        if (dash_m)
            uYYf.Visible = true;
        else
            uYYf.Visible = false;

        // The cast requires the event source to be an ECW; the sender's CYQ8 value is moved back
        // by one unit and enlarged by two.
        BYUZ(((ECW)sender).CYQ8() - new srxh(1d, 1d) + new wrnp(2d, 2d));
    }

    internal static bool uiEq() {
        return mCz.miE1 == null;
    }
    internal static mCz oiEk() {
        return mCz.miE1;
    }
  }
}

namespace p2P {
    public class b2E<T24> : uWV where T24 : kwG
    {
        public readonly X2m<T24> FYng;
        private static object diEG = null;
  
        public b2E(string T) : base(T, false, false, (o23)null) {
            Lraj.eraw.uYtZJ6();
            X2m<T24> panel = new X2m<T24>(true);
            panel.HotTracking = true;
            panel.ClearSelectionOnMouseLeave = false;
            panel.AllowMultipleSelection = false;
            panel.IsCanvasDropTarget = true;
            FYng = panel;
            Content = FYng;
            UY3z(true);
            iYQg(Quaratia.Platform.BorderStyle.None);
            UY3p(new NrVy.prKz(0d));
      
            // Width is passed to eYL5 and then reassigned to itself, which runs the property
            // setter again with the unchanged value.
            eYL5(Width);
            Width = Width;
        }

        internal static bool aiE4() {
            return b2E<T24>.diEG == null;
        }
        internal static object WiEd() {
            return b2E<T24>.diEG;
        }
    }
}

namespace y2p
{
    public class X2s<z2M> : GOI<z2M> where z2M : kwG
    {
        private bool xYnI;

        public bool Selected {
          private get { return xYnI; }
          set {
            // Assigning the current value again skips both the string update and the WYUT call.
            if (xYnI != value)
            {
              xYnI = value;
              xFEv(value == true ? fraD.xraI.qESJ(32486) : fraD.xraI.qESJ(31036));
              WYUT(true, false);
            }
          }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public double oYnn() {
          prKz tmp_prkz_m;
          tmp_prkz_m = Padding;
          return tmp_prkz_m.Width + YYUQ(0).OYLS();
        }

        private static object iiEP = null;

        internal static bool CiEE() {
            return X2s<z2M>.iiEP == null;
        }
        internal static object GiEm() {
            return X2s<z2M>.iiEP;
        }
    }
}
