namespace nOj
{
    /// <summary>
    /// Host for a control drawn without its own window handle.
    /// </summary>
    public interface IWindowlessControlHost : VOA.JOH, System.IDisposable
    {
        tn0.Vnt WindowlessControlHost { get;  }
        global::Quaratia.SizeD rCGN();
        global::Quaratia.SizeD SCGZ();
        global::Quaratia.SizeD VCGu();
        void fCGI(global::Quaratia.SizeD size);
        /// <summary>The pixel offset of the hosted content.</summary>
        global::Geometry.Vector2D GCG9();
        void NCGf(global::Geometry.Vector2D offset);
        bool fCGL();
        void BCGK(bool value);
        /// <summary>Whether the content is cached for better display performance.</summary>
        bool DCGo();
        void iCGj(bool value);
        void JCGp();
        void qCGC();
    }
}
