namespace Hosting
{
    using System;
    using System.Runtime.InteropServices;

    public class App : R2e.t2r, IDisposable
    {
        orTC.yrTO _view;
        irxv.srxh _location;
        xrnm.wrnp _setting;
        arTW.YrT2 _host;
        k2w.T2W _refreshTarget;
        bool _flag;

        public orTC.yrTO GetView()
        {
            return _view;
        }

        public void SetView(orTC.yrTO view)
        {
            _view = view;
        }

        public arTW.YrT2 Host
        {
            get { return _host; }
            set { _host = value; }
        }

        object R2e.t2r.OFS3()
        {
            return GetView();
        }

        public k2w.T2W WFSY()
        {
            return _refreshTarget;
        }

        public void sFSv(k2w.T2W value)
        {
            _refreshTarget = value;
        }

        public void Refresh()
        {
            k2w.T2W current = WFSY();
            if (current != null)
                current.GYuc();
        }

        public XrKJ.WrKo IFSr()
        {
            // Reads the colour from the view's host, so it throws if no view has been assigned.
            return GetView().Host.FIRe().IFSr();
        }

        public void BFSd(XrKJ.WrKo value)
        {
            // The native background handle is converted from the colour, stored on the window
            // class, then released; any window later created from that class picks up the brush.
            IntPtr background = DirectXInterop.PlatformExtensions.ToColorRef(value);
            mr0t.br0D.gEg5(
                GetView().Host.FIRe().bFXF(),
                Quaratia.Win32Wrapper.User32.ClassLongFlags.GCL_HBRBACKGROUND,
                background
                );
            JrZC.mrZO.gEls(background);
        }

        public irxv.srxh OFSN()
        {
            return _location;
        }

        public void XFSI(irxv.srxh value)
        {
            _location = value;
            // Changing the location or setting triggers a redraw; with no refresh target set, the
            // redraw is skipped silently.
            Refresh();
        }

        public virtual xrnm.wrnp kFSw()
        {
            return _setting;
        }

        public virtual void mFSE(xrnm.wrnp value)
        {
            _setting = value;
            Refresh();
        }

        public bool uFSj()
        {
            return _flag;
        }

        public void pFS8(bool value)
        {
            _flag = value;
        }

        public void Dispose()
        {
            GetView().Dispose();
        }

        public void Focus()
        {
            GetView().yFXM();
        }

        public void zFSm(K7T.C7v click)
        {
            // The click location is mapped through the host so the injected press lands at the
            // matching screen coordinates.
            irxv.srxh resolved = Host.qFVm(click.Location);
            NativeInput.Input input;
            // Only a left-button press is sent with no release, so the target sees the button as
            // held down until something else sends the matching up event.
            NativeInput.Input.CreateMouse(
                out input,
                (int)resolved.X,
                (int)resolved.Y,
                Quaratia.Win32Wrapper.User32.MouseInputFlags.MOUSEEVENTF_LEFTDOWN,
                0u,
                0u
                );
            // One input record is sent, so the count is 1 and the size argument must match the
            // marshalled record layout.
            XrBV.erBK.NEYG(1u, new[] { input }, Marshal.SizeOf(typeof(NativeInput.Input)));
        }
    }
}
