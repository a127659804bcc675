namespace pr4X
{
    /// <summary>
    /// The preview page generator that the preview server's middleware receives: it hands out the
    /// project data injected into served pages (rFX5), takes data posted back by a page (JFXx),
    /// brings the editor to the front when the index page is requested (OFXV), and tells whether a
    /// requested page is one it generates (AFXQ) and regenerates it (tFX7). hr4Y.Qr4i
    /// implements it.
    /// </summary>
    public interface yr4f
    {
        string rFX5();

        void JFXx(string jsString);

        void OFXV();

        bool AFXQ(string masterOuterObjectFile);

        System.Threading.Tasks.Task tFX7(string masterOuterObjectFile, string filePath);
    }
}
