/*
 * Keeps the editing handles of one VectorShape in step with that shape while the pen tool is
 * active. The constructor subscribes to the shape's ShapeChanged, PointsEdited and DataChanged
 * events, and Clear removes those subscriptions. Each handler first asks EyOJ whether the event
 * should be ignored; otherwise it sets flags such as KyRN or HyRS and calls Update. pCUc consumes
 * those flags and calls EyOx to match one TWE handle to each SmartPoint. Handles are held both in
 * ryRe and in the hot zones of Wyv3(), so they are added and removed only through VyOv and TyOs,
 * and a ResizePrep built by syOa or nyOi supplies snap offsets and guides until cyOP drops it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.Drawing;
using CxA6;
using UxuM = global::Quaratia.SizeD;
using Resizing;
using exQj;
using fM3;
using hF7;
using Ix7j;
using Jr9;
using jSk;
using lMo;
using nxqb;
using oP8;
using OSi;
using pdN;
using Qc5;
using S2p;
using tMk;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using Shared.Numerics;

namespace OSb
{
    public partial class VSR : UMV
    {
        internal readonly VectorShape kyR5;

        /// <summary>
        /// Registered handles; the order matters because EyOx pairs the TWE entries with smart
        /// points by position.
        /// </summary>
        public readonly List<YMN> ryRe;

        /// <summary>
        /// Handle created in the constructor and re-added by every TyOm call, so it stays
        /// registered after a reset.
        /// </summary>
        private readonly YW2 yyRc;


        /// <summary>
        /// Set by ayOB when points are edited; pCUc acts on it and clears it.
        /// </summary>
        private bool KyRN;

        /// <summary>
        /// Set by oyOq; when pCUc sees it, pCUc refreshes the editor, resyncs the handles and
        /// returns early.
        /// </summary>
        private bool HyRS;

        /// <summary>
        /// Compared with the shape's SizingRect in eyO4 to decide whether an Update is needed.
        /// </summary>
        private IPointQuad eyRn;

        /// <summary>
        /// Null unless syOa or nyOi has run; cyOP resets it to null.
        /// </summary>
        internal ResizePrep ryRU;

        private vxqL FyRY;

        private lxAZ IyR6;

        private bool JyRr;

        /// <summary>
        /// Starts as NaN, so yyOG returns false until UyOQ stores a value.
        /// </summary>
        private double ryRp;

        internal lxAZ WyRX;

        private bool gyRA;

        private bool wyRj;

        public bool yyRL;

        private tcg LyRz;

        private bool Myxw;


        /// <summary>
        /// Emptied together with ryRe by TyOm.
        /// </summary>
        private readonly List<cWv> syxt;

        private cWv eyxh;

        private VectorShapeEdit uyxM;

        internal static VSR eH9;

        /// <summary>
        /// Keeps ryRe and the hot zones of Wyv3() in step; use this instead of adding to ryRe
        /// directly.
        /// </summary>
        private void VyOv(YMN handle)
        {
            ryRe.Add(handle);
            Wyv3().AddHotZone(handle);
        }

        private void TyOs(YMN handle)
        {
            ryRe.Remove(handle);
            Wyv3().RemoveHandler(handle);
        }

        public VSR(VectorShape vectorShape, IMY owner)
            : base(vectorShape, owner)
        {
            VxDz.txDm.oWct5B();
            ryRe = new List<YMN>();
            IyR6 = lxAZ.Im74;
            ryRp = double.NaN;
            WyRX = lxAZ.Im74;
            Myxw = true;
            syxt = new List<cWv>();
            kyR5 = vectorShape;
            kyR5.ShapeChanged += pyOu;
            kyR5.PointsEdited += ayOB;
            kyR5.DataChanged += eyO4;
            yyRc = new YW2(this);
            TyOm();
        }

        public override void Clear()
        {
            if (kyR5 != null)
            {
                kyR5.ShapeChanged -= pyOu;
                kyR5.PointsEdited -= ayOB;
                kyR5.DataChanged -= eyO4;
            }
            if (yyRc != null)
            {
                TyOs(yyRc);
            }
        }

        /// <summary>
        /// Resets the handle list so that it holds only yyRc, then requests an update.
        /// </summary>
        public void TyOm()
        {
            ryRe.Clear();
            syxt.Clear();
            VyOv(yyRc);
            Update();
        }

        public void UyOW()
        {
            // Acts only while the pen tool is current. If the selection is exactly this shape,
            // nothing is done; otherwise the pen session is ended, but only when the tool is bound
            // to this editor.
            if (DiagramModeExtMethods.Pen(Editor.cMjt()))
            {
                SameContainerObjectList selection = Editor.Selection;
                if (selection.Count == 1 && selection.j0Wm(kyR5))
                {
                    return;
                }
                if (((xSy)Editor.cMjt()).JyxP() == this)
                {
                    oyOq(false);
                }
            }
        }

        private void ayOB(object sender, EventArgs e)
        {
            if (EyOJ(sender))
            {
                return;
            }
            // Outside the wyRl() state, a points edit marks both the pending point-selection step
            // for pCUc and the JyRr flag that blocks yyOG.
            if (!wyRl())
            {
                KyRN = true;
                JyRr = true;
            }
            Update();
        }

        /// <summary>
        /// Returns true when the event should be ignored. That is the case when the pen tool is not
        /// active, when the pen tool is bound to another VSR, or when the sender is a VectorShape
        /// other than kyR5; in the last two cases the tool is also sent qyxs(false). A sender that
        /// is not a VectorShape is handled.
        /// </summary>
        private bool EyOJ(object sender)
        {
            if (!DiagramModeExtMethods.Pen(Editor.cMjt()))
            {
                return true;
            }
            xSy tool = (xSy)Editor.cMjt();
            if (tool.JyxP() != null && tool.JyxP() != this)
            {
                tool.qyxs(false);
                return true;
            }
            VectorShape shape = sender as VectorShape;
            if (shape == null || shape == kyR5)
            {
                return false;
            }
            tool.qyxs(false);
            return true;
        }

        private void pyOu(object sender, EventArgs e)
        {
            if (EyOJ(sender))
            {
                // An ignored shape change still resyncs the handles with the smart points, but no
                // Update is requested.
                EyOx();
            }
            else
            {
                Update();
            }
        }

        internal void oyOq(bool refreshOnly = false)
        {
            if (FyOV())
            {
                if (!wyRj)
                {
                    eyOd(false);
                }
                // Counts the lxAZ items returned by MultipleControlPoints(0.0); when there is
                // exactly one, the last action is undone through the editor client.
                if (kyR5 != null && zgc.Count(zgc.VTqh<lxAZ>(kyR5.MultipleControlPoints(0.0))) == 1)
                {
                    Editor.Client.Undo();
                }
            }
            if (refreshOnly)
            {
                Editor.qMnf();
                return;
            }
            HyRS = true;
            Update();
        }

        private void eyO4(object sender, EventArgs e)
        {
            if (EyOJ(sender))
            {
                return;
            }
            ValueEventArgs<object> args = e as ValueEventArgs<object>;
            if (args != null)
            {
                if (!wyRl())
                {
                    // The payload type decides the path: a brh<PName> set that includes a geometry
                    // change goes to fyO9, while a List<PName> is handled below.
                    brh<PName> changedSet = args.Value as brh<PName>;
                    if (changedSet != null && RyOO(changedSet))
                    {
                        fyO9(false);
                        return;
                    }
                }
                List<PName> changed = args.Value as List<PName>;
                // A List<PName> refreshes the control points only when it holds both a geometry
                // change and OPACITY, for example [LOCATION, OPACITY].
                if (changed != null && RyOO(changed) && !wyRl() && changed.Contains(PName.OPACITY))
                {
                    UpdateControlPoints(true);
                    return;
                }
            }
            if (!kyR5.SizingRect.Equals(eyRn) && wyRl())
            {
                Update();
            }
        }

        /// <summary>
        /// True when any of ROTATION, SIZE or LOCATION is present; for [OPACITY] alone it returns
        /// false.
        /// </summary>
        private static bool RyOO(ICollection<PName> changed)
        {
            if (!changed.Contains(PName.ROTATION) && !changed.Contains(PName.SIZE))
            {
                return changed.Contains(PName.LOCATION);
            }
            return true;
        }

        public override void pCUc()
        {
            // A session ended by oyOq takes priority over any pending point edit.
            if (HyRS)
            {
                Editor.qMnf();
                HyRS = false;
                EyOx();
                return;
            }
            if (KyRN)
            {
                // After a points edit, selects the point returned by uyOY(0) and builds a fresh
                // ResizePrep from its tyX9() location before the control points are refreshed.
                YyOc(true);
                cWv point = uyOY(0);
                yyOz();
                point.Selected = true;
                SyOb(point.tyX9());
                nyOi(point.tyX9());
                KyRN = false;
                UpdateControlPoints(true);
            }
            else if (!Jyvl())
            {
                YyOc(false);
            }
            EyOx();
        }

        internal bool byOR()
        {
            // When Svac rejects the current shape, no edit is set up and the caller gets false.
            if (G2e.a2K.Svac(kyR5.Shape))
            {
                return false;
            }
            Wyv3().edit = VectorShapeEdit.DoShapeChange(kyR5, Quaratia.Platform.Shape.Vector, true);
            return true;
        }

        [SpecialName]
        private IEnumerable<TWE> UyRi()
        {
            return zgc.ATu5<TWE>(ryRe);
        }

        /// <summary>
        /// Reuses handles by position. For example, with 3 handles and 5 points, handles 0 to 2 get
        /// the new points and two new TWE handles are added; with 5 handles and 3 points, handles 3
        /// and 4 are removed.
        /// </summary>
        private void EyOx()
        {
            List<TWE> handles = zgc.ITqD<TWE>(UyRi());
            List<SmartPoint> points = zgc.ITqD<SmartPoint>(kyR5.SmartPoints);
            using (List<SmartPoint>.Enumerator enumerator = points.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    SmartPoint point = enumerator.Current;
                    int index = points.IndexOf(point);
                    if (index < handles.Count)
                    {
                        TWE handle = handles[index];
                        handle.oyXq = point;
                        handle.Update();
                    }
                    else
                    {
                        VyOv(new TWE(this, point));
                    }
                }
            }
            for (int extra = points.Count; extra < handles.Count; extra++)
            {
                TyOs(handles[extra]);
            }
        }

        internal void syOa(jx7C context)
        {
            // The snap query that follows uses a zero offset and discards its result.
            List<vxqL> loc = AyOg(out List<int> selectedLocIndices);
            ryRU = new ResizePrep(kyR5.SizingRect, loc, selectedLocIndices);
            ryRU.GetSnapOffset(vxqL.Zero, kyR5.Location, context, false);
        }

        internal void nyOi(vxqL location)
        {
            List<vxqL> list = AyOg(out _);
            // The single selected index equals the count of dyRb, which is the index of the
            // location appended below; with 4 existing points it is 4.
            List<int> selectedLocIndices = new List<int>
            {
                zgc.Count(dyRb())
            };
            list.Add(location);
            FyRY = location;
            ryRU = new ResizePrep(kyR5.SizingRect, list, selectedLocIndices);
        }

        /// <summary>
        /// Collects the position of every dyRb item in order, along with the indices of the
        /// selected ones; for A (selected), B, C (selected) it returns [0, 2].
        /// </summary>
        private List<vxqL> AyOg(out List<int> selectedIndices)
        {
            int num = 0;
            List<vxqL> list = new List<vxqL>();
            selectedIndices = new List<int>();
            foreach (cWv item in dyRb())
            {
                list.Add(item.pyXS.Mm7B);
                if (item.Selected)
                {
                    selectedIndices.Add(num);
                }
                num++;
            }
            return list;
        }

        internal void cyOP()
        {
            ryRU = null;
            FyRY = vxqL.NaN;
        }

        private void kyOk(ref vxqL point, vxqL origin, jx7C context)
        {
            // Without a ResizePrep the point is left unchanged.
            if (ryRU != null)
            {
                vxqL offset = point - origin;
                point += ryRU.GetSnapOffset(offset, kyR5.Location, context, false);
            }
        }

        internal UxuM oyO3(jx7C context, vxqL offset)
        {
            // Needs ryRU to be set by syOa or nyOi first; a null ryRU throws here.
            return ryRU.GetSnapOffset(offset, kyR5.Location, context, false);
        }

        public void vyO1(jx7C context)
        {
            using (dxQC.km68(context, Wyv3().Origin, double.NaN, double.NaN))
            {
                ryRU?.DrawGuides(context, kyR5.SizingRect, Yd3.ObjectSnapLineColor, false, Editor.BMAA());
            }
        }

        private ValueTypes.ValuePair<lxAZ, bool> byOK(lxAZ first, bool second)
        {
            return new ValueTypes.ValuePair<lxAZ, bool>(first, second);
        }

        [SpecialName]
        internal lxAZ ayR3()
        {
            return IyR6;
        }

        [SpecialName]
        internal void ryR1(lxAZ value)
        {
            IyR6 = value;
            // Assigning a value for which vm7v() holds clears JyRr, which re-enables yyOG.
            if (value.vm7v())
            {
                JyRr = false;
            }
        }

        private void UyOQ(double value)
        {
            ryRp = value;
            JyRr = false;
        }

        /// <summary>
        /// Returns false while JyRr is set or the stored angle fails NumberExtensions.IsNaN, which covers the NaN
        /// set in the constructor.
        /// </summary>
        internal bool yyOG(double value)
        {
            if (JyRr || NumberExtensions.IsNaN(ryRp))
            {
                return false;
            }
            // Uses the signed difference; with ryRp 10, value 13 and an option value of 5, 3 < 5
            // gives true.
            return value - ryRp < AppRuntime.AppHost.Options.RCnD();
        }

        [SpecialName]
        internal bool PyRQ()
        {
            // The gyRA flag must be set and SyOo() must be false; only then does the result depend
            // on QyOn(0) holding more than two items.
            if (!gyRA || SyOo())
            {
                return false;
            }
            return QyOn(0).Count > 2;
        }

        internal void LyOE()
        {
            gyRA = false;
        }
    }
}
