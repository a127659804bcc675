using System;
using System.IO;
using System.Windows.Forms;
using ets;
using hVv;
using uUy = global::MelsaVan.StringExtensions;
using wxDc;

namespace wxjk
{
    public class vxjN : P9N.f93
    {
        private static IntPtr lockHandle;

        private static vxjN instance;

        public vxjN()
        {
            VxDz.txDm.oWct5B();
            this.gvuR(Application.StartupPath);
        }

        public override string ACYs()
        {
            return Application.ExecutablePath;
        }

        protected override string YCYy()
        {
            return uUy.IfEmptyUse(AppSettings.AppTemporaryPath, Path.GetTempPath());
        }

        protected override string pCYx()
        {
            return uUy.IfEmptyUse(AppSettings.AppTemporaryPath, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + FxDB.bJku(558946));
        }

        public override void uCMR()
        {
            // Creates the local data folder before base.uCMR runs, so later steps that use the
            // folder find it present.
            if (!Directory.Exists(this.uCYt()))
            {
                Directory.CreateDirectory(this.uCYt());
            }
            base.uCMR();
            // Runs after base.uCMR so AppTemporaryPath is rewritten through OJ4U once the base
            // class has set it.
            AppTemporaryPath = Rxep.exeW.OJ4U(AppTemporaryPath);
            this.uvui(Rxep.exeW.OJ4U(this.yCY5()));
        }

        public override void gCYE()
        {
            // The handle is static and opened only while zero, so repeated calls across instances
            // keep a single handle.
            if (vxjN.lockHandle == IntPtr.Zero)
            {
                // Share mode none keeps other handles off the folder while this one is open;
                // OPEN_EXISTING means the folder is never created here.
                vxjN.lockHandle = gxeU.xxeX.BJOV(this.WCYU(), Quaratia.Win32Wrapper.Kernel32.FileAccess.GENERIC_ALL, Quaratia.Win32Wrapper.Kernel32.FileShareMode.FILE_SHARE_NONE, IntPtr.Zero, Quaratia.Win32Wrapper.Kernel32.FileCreationDisposition.OPEN_EXISTING, 33554432u, IntPtr.Zero);
            }
        }

        public override void tCYG()
        {
            // Releases the handle gCYE took, so the next gCYE opens a new one.
            if (vxjN.lockHandle != IntPtr.Zero)
            {
                if (vxjN.lockHandle != new IntPtr(-1))
                {
                    gxeU.xxeX.NJO4(vxjN.lockHandle);
                }
                vxjN.lockHandle = IntPtr.Zero;
            }
        }

        public override string NCYl()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        public override string uCYt()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + FxDB.bJku(558962);
        }

        public override string DCY1()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), VV2.DT1g(FxDB.bJku(558992)));
        }

        internal static bool KIPR()
        {
            return vxjN.instance == null;
        }

        internal static vxjN WIP7()
        {
            return vxjN.instance;
        }
    }
}
