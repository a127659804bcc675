/*
 * Keeps one process-wide application object and reaches through it from static helpers. Start must
 * run first: it stores the object passed in as FFm, makes two setup calls, then starts one more
 * call on a background task without waiting for it. GetConnections and FindDiagramItemAt read the
 * stored instance, so calling them before Start dereferences null. The credentials handler either
 * runs a dialog through a queued delegate or shows an SNvh dialog directly, and copies its answers
 * back into the event arguments.
 */
using System;
using System.Threading.Tasks;
using CFh;
using Quaratia.Platform;
using jNvo;
using OOwz;
using B12G;
using rVaK;
using KABK;
using rVnT;
using AppUI;
using Lc1K;
using BNM3;
using WcVB;
using dAPE = global::Quaratia.Geometry.Vector2D;
using pA5n = global::Geometry.Rect;

namespace ClientApp
{
    public abstract class AppHost
    {
        /// <summary>
        /// Null until SetInstance runs; only Start calls it.
        /// </summary>
        private static FFm instance;

        private static void OnStartupCommand()
        {
            hOS0.ProjectObjectReference.fOSu(new UyyK.Pyyu());
        }
        public static void Initialize()
        {
        }
        private static void OnCredentialsRequested(object sender, object e)
        {
            eOwp args = (eOwp)e;
            // In this branch the dialog runs inside the delegate and sets Cancel only when the
            // result is not OK and either the login type is non-default or no credentials exist.
            // The return keeps the second dialog from also appearing.
            if (args.LOt1())
            {
                C123.O127().gLpN(new dVau(() =>
                {
                    args.Cancel = ncVi.PcV3(args.DOtH(), false, false, false) != Quaratia.Platform.AxDialogResult.OK
                        && (args.DOtH().GetLoginType() != default || !args.DOtH().HasCredentials());
                }), true);
                return;
            }
            SNvh dialog = new SNvh(args.wOtx(),
            args.XOtN(),
            args.SOtA());
            if (dialog.cNUw() == Quaratia.Platform.AxDialogResult.OK)
            {
                args.xOtc(dialog.GNv0());
                args.Password = dialog.Password;
                args.Save = dialog.Save;
                return;
            }
            // Any result other than OK cancels, so user name, password and save flag stay
            // unchanged.
            args.Cancel = true;
        }

        public static void Start(object app)
        {
            // Stored first so the following calls can already reach the instance.
            SetInstance(app);
            C123.n12P().FL0X();
            Quaratia.Client.ClientSettings.CAB();
            // Not awaited: Start returns while this call may still be running.
            Task.Run(new Action(() => { C123.n12P().uL5D(); }));
        }

        public static FFm GetInstance()
        {
            return instance;
        }

        
        private static void SetInstance(object app)
        {
            instance = (FFm)app;
        }

        public static GNMY GetConnections() {
            return GetInstance().LLv0();
        }

        public static fABu? FindDiagramItemAt(dAPE point)
        {
            // Editors are checked in enumeration order, and the first whose window rectangle
            // contains the point answers. Null means no window contains it.
            foreach(aVnH editor in GetInstance().XLvX())
            {
                pA5n bounds = ((IAppWindow)editor.KLnS()).Rect;
                if(bounds.Contains(point))
                {
                    return ((Mc1u)editor.DiagramEditor).ncOs(point);
                }
            }
            return null;
        }
    }
}  
