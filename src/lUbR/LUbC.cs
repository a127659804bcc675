using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.Constants;
using Quaratia.GarbageCollection;
using Quaratia.Platform;
using Quaratia.Platform.RichTextServices;
using dAPE = global::Quaratia.Geometry.Vector2D;
using pA5n = global::Geometry.Rect;

namespace lUbR
{
    /// <summary>
    /// Build A's platform services, reached through B12G.C123.O127(): storage, the look, images,
    /// conventions, the clipboard, text layout, message boxes, the keyboard, timers, popups and
    /// cursors, the browser, files and processes. NqIa.jqIl is the Windows implementation; build
    /// C's twin is PtI.Ft1.
    /// </summary>
    public interface LUbC
    {
        y1l8.k1l4 HL2Q();

        /// <summary>The store of the user's settings.</summary>
        zUTC.YUTD GL2f();

        UAky.SAkI NL2o();

        xUTo.yUTh QL2n();

        zUT0.MUTe uL2e();

        gUig.yUir mL20();

        TextRendering.TextRendererBase hL2k(T1Db.CompositeTextSpan text, LineHeightOptions lineHeight);

        /// <summary>Locks the file or folder for writing while others may still read it.</summary>
        bool NL2J(string path);

        bool HLpg(string path);

        bool IL2p(string path);

        /// <summary>Releases the lock NL2J took on the path.</summary>
        void CL22(string path);

        AxDialogResult aL26(string text, string caption, AxMessageBoxButtons buttons, AxMessageBoxIcon icon);

        AxDialogResult KL2P(bMPz.jMPp options);

        /// <summary>Whether the keys are held.</summary>
        bool bL27(AxKeys keys);

        /// <summary>The modifier keys held now.</summary>
        AxKeys UL2D();

        bool bL2C();

        void tL2R(bool pressed);

        /// <summary>Lets pending window messages run.</summary>
        void TLu8();

        /// <summary>Runs the action on the user interface thread, waiting for it when wait is true.</summary>
        void gLpN(rVaK.dVau action, bool wait = true);

        string PLpc(string path);

        /// <summary>A new timer with the given name.</summary>
        zUR5.xURP JLpI(string name = "");

        T ALpy<T>(bool enabled = false, string text = null, bool alternateLineHeight = false) where T : class, XUkp.FUk2;

        oU71.gU7y hLp1(AppUI.IAppWindow owner = null);

        KABK.fABu rLpO(dAPE point);

        EAkj.xAkT oLpM(EAkj.xAkT image);

        SOWk.CacheableImageSource OptimizeImage(SOWk.CacheableImageSource image);

        void Exit();

        string oLpq();

        /// <summary>Opens the file or address with the program the system gives it.</summary>
        void TLpL(string path);

        void HLps(string fileName, string arguments);

        YVS5.dVSP kLp9(GCLevel level);

        Stream fLpT();

        /// <summary>Shows the cursor.</summary>
        void fL2m(BMwZ.mMwX cursorInfo);

        string ILpG(string path = "");

        string ALpE();

        string sLpw();

        string VLpt();

        string PLpd();

        Dictionary<Browser, string> vLpj();

        void WL2d(string url, Browser browser);

        bool OLpb(pA5n rect);

        pA5n NLpi(dAPE point);

        double YLpB(dAPE point, double height, Quaratia.UI.Controls.ControlHost view);

        double rLpY(Quaratia.UI.Controls.ControlHost view);

        Exception zLp3(Exception error);

        void uLpm(System.Net.Sockets.TcpListener listener);

        Stream eL2h(Stream source, AxImageFormat sourceFormat, global::Geometry.Size2D size, AxImageFormat targetFormat);

        FontServices.FontSpec vLpQ(string name, double value);

        bool NL2X();

        void KLpf();

        string JLpv(string text);

        /// <summary>The control being dragged in the view, or null.</summary>
        XOFN.YOFg qL2Z(Quaratia.UI.Controls.ControlHost view);

        /// <summary>Shows the popup at the location, or starts dragging it from the view.</summary>
        void dL2S(JU8a.Popup info, dAPE location, Quaratia.UI.Controls.ControlHost view);

        /// <summary>Ends the drag that dL2S started from the view.</summary>
        void wL2u(Quaratia.UI.Controls.ControlHost view);

        /// <summary>Where the popup is on the screen.</summary>
        dAPE SL2K(JU8a.Popup info);

        void aL25(BMwZ.mMwX cursorInfo, bool force);

        void aL24(BMwZ.mMwX cursorInfo);
    }
}
