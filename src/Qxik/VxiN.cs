namespace Qxik
{
    /// <summary>
    /// A message handler that a window asks before its own handling (build C). A handler that
    /// returns true has handled the message, and the window does not process it further.
    /// </summary>
    public interface VxiN
    {
        /// <summary>
        /// Asked first about every message, before it is turned into a typed message.
        /// </summary>
        bool LCHH(CxiR.Nxi6 window, ref zxSj.SxSC message);

        bool ACdy(CxiR.Nxi6 window, ref ExiO.fxi0 message);

        bool OnPaint(CxiR.Nxi6 window, ref Pxim.bxiw message);

        bool DCdh(CxiR.Nxi6 window, ref CxMS.gxMM message);

        bool eCSz(CxiR.Nxi6 window, ref pxMi.cxMy message);

        bool QCMc(CxiR.Nxi6 window, ref wxMb.gxMR message);

        bool pCGH(CxiR.Nxi6 window, ref JxMe.lxMK message);

        bool jCMY(CxiR.Nxi6 window, ref Kxit.Qxiv message);

        bool gCdb(CxiR.Nxi6 window, ref WxMW.GxMD message);

        bool uCdk(CxiR.Nxi6 window, ref uxM6.UxMZ message);

        bool GCdz(CxiR.Nxi6 window, ref SxM4.ixML message);

        bool OnDpiChanged(CxiR.Nxi6 window, ref cxMO.KxM0 message);
    }
}
