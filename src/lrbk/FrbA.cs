namespace lrbk
{
    /// <summary>
    /// Build B's render target: the drawing surface that controls paint on. Implemented by the
    /// GDI+ (prTL), Direct2D (nrVr, Trn1) and recording (drKR) targets and by the saturation
    /// wrapper qrnZ.BrnB, which forwards every call to the target it wraps.
    /// </summary>
    public interface FrbA : System.IDisposable
    {
        void dF52(Rendering.Stroke pen, double x1, double y1, double x2, double y2);

        void dF52(Rendering.Stroke pen, irxv.srxh start, irxv.srxh end);

        void kFQ9(PrKP.xrK4 brush, ShapeGeometry.ShapePath path);

        void yF5q(Rendering.Stroke pen, ShapeGeometry.ShapePath path);

        void FFQe(string text, orKY.DrKi baseFont, PrKP.xrK4 brush, DrxM.prxs bounds);

        void FFQe(string text, orKY.DrKi baseFont, PrKP.xrK4 brush, DrxM.prxs bounds, TextFormatting.TextFormat options);

        void FFQD(PrKP.xrK4 brush, double x, double y, double width, double height);

        void FFQD(PrKP.xrK4 brush, DrxM.prxs rect);

        void FFQD(PrKP.xrK4 brush, int x, int y, int width, int height);

        void YFQM(BrbP.Jrb4 image, DrxM.prxs rect, double[][] matrix);

        void YFQM(BrbP.Jrb4 image, DrxM.prxs rect, double opacity);

        void YFQM(BrbP.Jrb4 image, DrxM.prxs destination, DrxM.prxs source, double[][] matrix = null);

        void YFQM(BrbP.Jrb4 image, double x, double y, double width, double height);

        void YFQM(BrbP.Jrb4 image, irxv.srxh location);

        void YFQM(BrbP.Jrb4 image, DrxM.prxs rect);

        void jFQu(irxv.srxh point);

        void jFQu(double x, double y);

        void rF5z(Rendering.Stroke pen, double x, double y, double width, double height);

        void rF5z(Rendering.Stroke pen, DrxM.prxs rect);

        void rF5z(Rendering.Stroke pen, int x, int y, int width, int height);

        Brbv.Jrbh Save();

        /// <summary>The target this one draws through: itself, or the wrapped target for a wrapper.</summary>
        FrbA pF57();

        void MF5f(Brbv.Jrbh state);

        void NFQp(double x, double y);

        void YFQo(PrKP.xrK4 brush, DrxM.prxs rect);

        void gFQB(DrxM.prxs rect, Quaratia.Platform.Drawing.CombineMode mode);

        void gFQB(ShapeGeometry.ShapePath path, Quaratia.Platform.Drawing.CombineMode mode);

        void gFQB(System.Collections.Generic.IEnumerable<ShapeGeometry.ShapePath> paths, Quaratia.Platform.Drawing.CombineMode mode, bool flag);

        xrnm.wrnp YFQT(string text, orKY.DrKi font, double width, bool wrap = true);

        void MFQ1();

        void uF54(Rendering.Stroke pen, DrxM.prxs rect);

        void qF5t(Rendering.Stroke pen, irxv.srxh[] points);

        void vFQc(double angle);

        DrxM.prxs gF5Z();

        void GFQl(PrKP.xrK4 brush, System.Collections.Generic.List<ShapeGeometry.ShapePath> paths);

        System.Collections.Generic.IEnumerable<DrxM.prxs> GF5b();

        void WFQC(zrxP.Erx4 first, zrxP.Erx4 second);

        void aF5G(Rendering.Stroke pen, System.Collections.Generic.List<ShapeGeometry.ShapePath> paths);

        void Clear(XrKJ.WrKo color);

        void qF5W(double value);

        void SetOpacity(double opacity);

        void gFQJ(double x, double y, double radius, XrKJ.WrKo color, bool fill = false);

        void qFQn();

        void MFQg(Quaratia.Platform.Drawing.AxCoordinateSpace destination, Quaratia.Platform.Drawing.AxCoordinateSpace source, irxv.srxh[] points);

        void bF5x(bool value);

        bool fF5V();

        void fF55(bool value);

        void CFQO(DrxM.prxs rect = default);

        void nFQ0();

        DrxM.prxs AFQP(DrxM.prxs rect, VrxX.brxf textStyle);

        void KFQF(DrxM.prxs rect, System.Collections.Generic.List<ShapeGeometry.ShapePath> paths, double offset, VrxX.brxf style);

        double gF5Q();

        bool FF5H();

        void AF5X(bool value);

        OrVn.SrVx kF5y();

        void NF5a(OrVn.SrVx effect);

        void VFQh(Yl3.ImageAsset shape, DrxM.prxs rect, bool flag);

        double AF5i();

        double eF5s();

        Quaratia.Platform.Drawing.InterpolationMode YF5k();

        void nF5U(Quaratia.Platform.Drawing.InterpolationMode mode);

        bool EF5S();

        void cFQL(PrKP.xrK4 brush, params DrxM.prxs[] rects);
    }
}
