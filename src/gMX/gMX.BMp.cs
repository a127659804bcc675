/*
 * Holds a list of items and a current JxQc value, and hands editor mouse and key input to a qMR
 * controller built in the constructor. The lyye, Wyyc and fyyN setters go through ApplyState,
 * which stores the value and raises one of three handler lists. On entry, uCMR locks the editor,
 * selects the items, reports the last item's sizing rect and attaches the controller. On leaving,
 * xCUR unlocks the editor and Exit detaches the controller and clears the selection. Each qVm
 * handler list has a paired add and remove method.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using Cvq;
using eMb;
using Ix7j;
using jSk;
using LxQh;
using nxqb;
using PM6;
using QvZ;
using rVz;
using S2p;
using ugr;
using uSF;
using VxDz;
using Wgh;
using YJv;

#endregion

#nullable enable
namespace gMX
{
    public class BMp : InteractionState
    {
        private readonly qMR controller;

        private List<oJ2> items;

        /// <summary>
        /// ApplyState returns at once while this is set. It is changed only through SetSuppressed,
        /// which ApplyState hands to a disposable guard that lasts for the rest of that call.
        /// </summary>
        private bool suppressChanges;

        private JxQc current;

        private readonly qVm firstStateHandlers;

        private readonly qVm secondStateHandlers;

        private readonly qVm thirdStateHandlers;

        internal bool yyTQ;

        private readonly qVm indexHandlers;

        private readonly qVm boundsHandlers;

        private readonly qVm keyHandlers;

        /// <summary>
        /// Static instance read by wTc and STD; nothing in this class assigns it.
        /// </summary>
        internal static BMp YTj;

        [SpecialName]
        public List<oJ2> Oyyp()
        {
            return items;
        }

        [SpecialName]
        public void cyyX(List<oJ2> a)
        {
            items = a;
        }

        [SpecialName]
        public oJ2 Syyj()
        {
            // Passes the item list to zgc.Last, so the list must be set and hold at least one item
            // before this is read.
            return zgc.Last(Oyyp());
        }

        /// <summary>
        /// These four overrides all return true for every call on this state.
        /// </summary>
        [SpecialName]
        public override bool pCUv()
        {
            return true;
        }

        [SpecialName]
        public override bool wCUA()
        {
            return true;
        }

        [SpecialName]
        public override bool vCUQ()
        {
            return true;
        }

        [SpecialName]
        public override bool fCUM()
        {
            return true;
        }

        /// <summary>
        /// The handler lists are created before the controller, which is given this instance. Any
        /// subscription the controller makes while it is being built therefore finds them in place.
        /// </summary>
        public BMp(RMZ a)
            : base(a)
        {
            txDm.oWct5B();
            firstStateHandlers = new qVm();
            secondStateHandlers = new qVm();
            thirdStateHandlers = new qVm();
            indexHandlers = new qVm();
            boundsHandlers = new qVm();
            keyHandlers = new qVm();
            controller = new qMR(this, a);
        }

        [SpecialName]
        public JxQc wyyz()
        {
            return current;
        }

        [SpecialName]
        public void tyTw(JxQc a)
        {
            current = a;
        }

        public void lyye(JxQc a)
        {
            ApplyState(a, firstStateHandlers);
        }

        public void Wyyc(JxQc a)
        {
            ApplyState(a, secondStateHandlers);
        }

        public void fyyN(JxQc a)
        {
            ApplyState(a, thirdStateHandlers);
        }

        /// <summary>
        /// The value is stored before the mode check. When hygT is false, current still changes,
        /// but the controller is not refreshed and no handlers are raised.
        /// </summary>
        private void ApplyState(JxQc a, qVm b)
        {
            if (suppressChanges)
            {
                return;
            }

            using var scope = Disposables.DisposableAction.Guard(new Callback<bool>(SetSuppressed), false);
            current = a;
            if (!DiagramModeExtMethods.hygT(editor.cMjt()))
            {
                return;
            }

            controller?.ByMH();

            // Handlers receive the stored current value after the controller has been refreshed.
            b.Raise(this, new ValueEventArgs<JxQc>(current));
        }

        public void uyyn(int a)
        {
            controller.myMP(a);
        }

        [SpecialName]
        public void MyTh(EventHandler<ValueEventArgs<JxQc>> a)
        {
            firstStateHandlers.Add(a, true);
        }

        [SpecialName]
        public void ByTM(EventHandler<ValueEventArgs<JxQc>> a)
        {
            firstStateHandlers.Remove(a);
        }

        [SpecialName]
        public void XyTT(EventHandler<ValueEventArgs<JxQc>> a)
        {
            secondStateHandlers.Add(a, true);
        }

        [SpecialName]
        public void QyT0(EventHandler<ValueEventArgs<JxQc>> a)
        {
            secondStateHandlers.Remove(a);
        }

        [SpecialName]
        public void JyTs(EventHandler<ValueEventArgs<JxQc>> a)
        {
            thirdStateHandlers.Add(a, true);
        }

        [SpecialName]
        public void uyTm(EventHandler<ValueEventArgs<JxQc>> a)
        {
            thirdStateHandlers.Remove(a);
        }

        [SpecialName]
        public void tyTB(EventHandler<ValueEventArgs<int>> a)
        {
            indexHandlers.Add(a, true);
        }

        [SpecialName]
        public void iyTJ(EventHandler<ValueEventArgs<int>> a)
        {
            indexHandlers.Remove(a);
        }

        internal void SyyU(int a)
        {
            indexHandlers.Raise(this, new ValueEventArgs<int>(a));
        }

        [SpecialName]
        public void pyTq(EventHandler<ValueEventArgs<IPointQuad>> a)
        {
            boundsHandlers.Add(a, true);
        }

        [SpecialName]
        public void NyT4(EventHandler<ValueEventArgs<IPointQuad>> a)
        {
            boundsHandlers.Remove(a);
        }

        /// <summary>
        /// Sets the list and the current value directly, bypassing ApplyState. No state handlers
        /// run and the suppress flag is not checked. DCxH is called on b, so b must not be null.
        /// </summary>
        public void EyyY(List<oJ2> a, JxQc b)
        {
            cyyX(a);
            current = b;
            current.DCxH();
            editor.bMnV(this, true, false);
            controller?.ByMH();
        }

        /// <summary>
        /// The bounds handlers need Syyj, so an empty or unset item list fails here. This happens
        /// before WMSu and before the controller is attached.
        /// </summary>
        public override void uCMR(RMZ a)
        {
            a.SetLocked(true);
            a.AMXJ(false);
            a.SelectOnly(Oyyp(), false, false);
            boundsHandlers.Raise(this, new ValueEventArgs<IPointQuad>(Syyj().SizingRect));
            a.WMSu(Oyyp());
            controller.Editor = a;
            a.JMnL(controller);
            controller.TyMm();
        }

        [SpecialName]
        public void uyTR(EventHandler<gv7> a)
        {
            keyHandlers.Add(a, true);
        }

        [SpecialName]
        public void PyTx(EventHandler<gv7> a)
        {
            keyHandlers.Remove(a);
        }

        internal void Pyy6(object a, gv7 b)
        {
            keyHandlers.Raise(a, b);
        }

        /// <summary>
        /// Back and Delete call WyMV and always report handled. Key handlers are still raised for
        /// them. For other keys, the result comes from gv.rvPx() once the key handlers have seen
        /// the gv7, which carries no character.
        /// </summary>
        public override bool FCU2(RMZ a, AxKeys b)
        {
            bool flag = false;
            if (b == AxKeys.Back || b == AxKeys.Delete)
            {
                controller.WyMV();
                flag = true;
            }

            char? value = null;
            gv7 gv = new gv7(b, value);
            Pyy6(this, gv);
            if (flag)
            {
                return true;
            }

            return gv.rvPx();
        }

        /// <summary>
        /// Mouse down, up and move are all forwarded to the controller and always reported as
        /// handled.
        /// </summary>
        public override bool ECUp(RMZ a, Sv4 b, jx7C c)
        {
            controller.MouseDown(b, c);
            return true;
        }

        public override bool kCUC(RMZ a, Sv4 b, jx7C c)
        {
            controller.MouseUp(b, c);
            return true;
        }

        public override bool zCUV(RMZ a, Sv4 b, jx7C c)
        {
            controller.MouseMove(b, c);
            return true;
        }

        /// <summary>
        /// The controller is detached and AMXJ is re-enabled before the controller exits. The null
        /// check covers a state whose item list was never set.
        /// </summary>
        public void Exit(RMZ editor)
        {
            editor.oMnz(controller);
            editor.AMXJ(true);
            controller.Exit();
            if (Oyyp() != null)
            {
                editor.WMSu(Oyyp());
                editor.DeselectAll();
            }
        }

        /// <summary>
        /// The editor is unlocked before Exit runs.
        /// </summary>
        public override void xCUR(RMZ a, InteractionState b)
        {
            a.SetLocked(false);
            Exit(a);
        }

        private void SetSuppressed(bool a)
        {
            suppressChanges = a;
        }

        /// <summary>
        /// True while the static instance has not been assigned.
        /// </summary>
        internal static bool wTc()
        {
            return YTj == null;
        }

        internal static BMp STD()
        {
            return YTj;
        }
    }
}
