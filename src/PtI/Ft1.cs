using Quaratia.Constants;
using Quaratia.Platform;

namespace PtI
{
    /// <summary>
    /// The platform services the program reaches through AppRuntime.AppHost.Services: storage,
    /// assets, text and image services, message boxes, the keyboard, timers, the browser and the
    /// file system. ixjn.Fxjf is the Windows implementation.
    /// </summary>
    public interface Ft1 : IFontParser
    {
        jta.Jtu eCt4();
        aty.Gtb GCtU();
        CtQ.ptA KCtS();
        norratra.HtN UCtF();
        bx7T.vx7G sCt6();
        KtM.oti zCts();
        itG.bt8 qCt5();
        Wt3.WtV Help { get; }
        YwE.hwh WCt1(y2G.f28 textLayout, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption);
        bool mCt3(string path);
        bool uClN(string path);
        bool iCt8(string path);
        AxDialogResult dCth(string text, string caption, AxMessageBoxButtons buttons, AxMessageBoxIcon icon);
        AxDialogResult VCtd(kxCb.lxCR info);
        bool eCtG(AxKeys key);
        AxKeys yCtE();
        bool cCty();
        void vCtx(bool value);
        void VC6Y();
        void AClZ(Lg5.Ogg action, bool synchronous = true);
        string rClu(string path);
        /// <summary>Wraps an IO error with the processes that hold its file, before it is shown.</summary>
        System.Exception sClv(System.Exception exception);
        LO1.jO5 BCl9(string name = "");
        T tClf<T>(bool flag = false, string content = null, bool cssLineHeight = false) where T : class, VOA.JOH;
        nOj.IWindowlessControlHost aClL(EO3.kOV owner = null);
        nxAg.NxAU zClo(global::Geometry.Vector2D point);
        ox7b.IImage DClp(ox7b.IImage image);
        /// <summary>A smaller copy of the image; an empty asset when it gets no smaller.</summary>
        BmV.ImageAsset OptimizeImage(BmV.ImageAsset image);
        void Exit();
        string WClC();
        void dClV(string path);
        void wClw(string fileName, string arguments);
        Disposables.DisposableAction pClX(Quaratia.GarbageCollection.GCLevel level);
        bool WClB(System.IO.FileInfo info);
        System.IO.Stream WClT();
        void ActivateForm(bxT8.rxTa info);
        string xClA(string name = "");
        string mClQ();
        string rClM();
        string fCl2();
        string lClR();
        System.Collections.Generic.Dictionary<Quaratia.Platform.Browser, string> PClq();
        void OpenInBrowser(string url, Quaratia.Platform.Browser browser);
        bool KCl0(gxqi.Qxqy rect);
        gxqi.Qxqy XClW(global::Geometry.Vector2D point);
        double TClg(global::Geometry.Vector2D point, double height, tn0.Vnt view);
        double QClr(tn0.Vnt view);
        System.IO.Stream PrepareStreamForImage(System.IO.Stream source, AxImageFormat sourceFormat, global::Quaratia.SizeD size, AxImageFormat targetFormat);
        bool RCta();
        void oCls();
        void gCtm(string path);
        GnV.JnP UCtY(tn0.Vnt view);
        void xCti(nfA.afH info, global::Geometry.Vector2D location, tn0.Vnt view);
        void zCte(tn0.Vnt view);
        global::Geometry.Vector2D tCtn(nfA.afH info);
        void pCtH(bxT8.rxTa info, bool value);
        void MCtb(bxT8.rxTa info);
        UtL.Wtj NClj(bool empty = false);
    }
}
