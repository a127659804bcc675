using System;
using System.Collections.Generic;
using System.IO;
using Quaratia.Constants;
using Quaratia.GarbageCollection;
using Quaratia.Platform;

namespace OO6
{
    /// <summary>
    /// Build B's platform services, reached through B7o.O78.jq5V(): the storage, image, input,
    /// clipboard and layout providers, the application controller, message boxes, the keyboard,
    /// timers, popups, cursors, the browser and file locks. Crv2.UrvC is the Windows
    /// implementation.
    /// </summary>
    public interface OOH
    {
        Krbg.lrbS GFRk();

        SOx.dOb CFRU();

        zOs.tOP IFRR();

        AON.eOe rFR7();

        xOS.xOn LFRS();

        hOX.TOf KFRx();

        fjL.fjt IFRf(t5S.a5n a, Quaratia.Platform.RichTextServices.LineHeightOptions b);

        /// <summary>
        /// Locks the path against writes by others; the handle is kept until BF7L releases it.
        /// </summary>
        bool hF7D(string path);

        bool JF71(string path);

        /// <summary>
        /// Releases the lock hF7D took on the path.
        /// </summary>
        void BF7L(string path);

        void bFRa();

        AxDialogResult kFRq(string message, string caption, AxMessageBoxButtons buttons, AxMessageBoxIcon icon);

        AxDialogResult oFRz(RrhP.Nrh4 fileDialog);

        bool gFR4(AxKeys keyData);

        /// <summary>
        /// The modifier keys held down right now.
        /// </summary>
        AxKeys TFR2();

        bool CFRt();

        void qFRG(bool down);

        void NFIW();

        void MF7g(gHU.FHJ action, bool synchronous = true);

        string CF7M(string directory);

        I2H.M2U LF7h(string token = "");

        TControl lF7e<TControl>(bool centeredMode = false, string text = null, bool multiline = false) where TControl : class, R2e.t2r;

        m2k.D2A VF7O(s2d.o23 e = null);

        BrbP.Jrb4 eF7n(BrbP.Jrb4 image);

        void Exit();

        void HF7B(string link);

        void TF7K(string type = "");

        void lF73(string p, string args);

        Disposal.DisposableAction uF7Y(GCLevel gcLevel);

        Stream uF7r();

        void AFRi(srkn.frkx cursor);

        string XF7j(string width = "");

        string VF78();

        string kF76();

        string IF7Z();

        string uF7b();

        Dictionary<Browser, string> sF7d();

        void tF7k();

        bool UF7m(DrxM.prxs screenBounds);

        DrxM.prxs YF7N(irxv.srxh p);

        double IF7I(irxv.srxh p, double pad, iw7.tw5 view);

        double JF7w(iw7.tw5 view);

        Exception wF7E(Exception ex);

        char rF7s(AxKeys key);

        Stream jFRs(Stream stream, AxImageFormat format, xrnm.wrnp size, AxImageFormat outputFormat);

        orKY.DrKi rF7U(string imagePath, double scale);

        bool aFR5();

        Qw3.kwG EFRQ(iw7.tw5 view);

        void iFRW(nWe.TWr host, irxv.srxh location, iw7.tw5 view);

        void KFRH(iw7.tw5 control);

        irxv.srxh vFRX(nWe.TWr host);

        void dF7o(srkn.frkx cursor, bool _);

        void eF7l(srkn.frkx cursor);

        /// <summary>The store of the user's settings (n7l.f7j reads and writes it).</summary>
        n7l.IPreferenceStore GetPreferenceStore();
    }
}
