namespace Mx4x
{
    using System;

    /// <summary>
    /// Build C's base of a control hosted over the diagram through its panel view (the twin of
    /// build B's Hosting.App): it keeps the view, its host, the toolbar handler, the location and
    /// the size.
    /// </summary>
    public class mx4s : VOA.JOH, IDisposable
    {
        rxLf.IPanelRenderer _view;
        global::Geometry.Vector2D _location;
        global::Quaratia.SizeD _size;
        cxLw.cxLn _host;
        GOm.vOw _handler;
        bool _flag;

        public rxLf.IPanelRenderer MBiM()
        {
            return _view;
        }

        public void GBiy(rxLf.IPanelRenderer view)
        {
            _view = view;
        }

        public cxLw.cxLn Host
        {
            get { return _host; }
            set { _host = value; }
        }

        public object bC1w()
        {
            return MBiM();
        }

        public GOm.vOw BC1X()
        {
            return _handler;
        }

        public void nC1B(GOm.vOw value)
        {
            _handler = value;
        }

        public void OC1q(nxAg.NxAU value)
        {
            // The brush is made from the colour, stored on the window class, then released; any
            // window later created from that class picks up the brush.
            IntPtr background = txLv.FxL2.KBRd(value);
            bxSh.JxSc.XJsB(
                MBiM().Host.wBah().LCH9(),
                Quaratia.Win32Wrapper.User32.ClassLongFlags.GCL_HBRBACKGROUND,
                background
                );
            xxef.OxeO.AJxa(background);
        }

        public global::Geometry.Vector2D XC1W()
        {
            return _location;
        }

        public void kC1g(global::Geometry.Vector2D value)
        {
            _location = value;
            // Changing the location or the size asks the toolbar handler, if one is set, to follow.
            BC1X()?.JsOG();
        }

        public virtual global::Quaratia.SizeD xC1r()
        {
            return _size;
        }

        public virtual void bC1v(global::Quaratia.SizeD value)
        {
            _size = value;
            BC1X()?.JsOG();
        }

        public bool KC1A()
        {
            return _flag;
        }

        public void AC1Q(bool value)
        {
            _flag = value;
        }

        public void Dispose()
        {
            MBiM().Dispose();
        }

        public void Focus()
        {
            MBiM().Activate();
        }

        public void iC10(QvZ.Sv4 click)
        {
            // The click location is mapped through the host to the screen; only a left-button
            // press is sent, with no release.
            global::Geometry.Vector2D point = Host.lCEW(click.Location);
            NativeInput.Input input;
            NativeInput.Input.CreateMouse(out input, (int)point.X, (int)point.Y, Quaratia.Win32Wrapper.User32.MouseInputFlags.MOUSEEVENTF_LEFTDOWN);
            bxSh.JxSc.oJsZ(new[] { input });
        }
    }
}
