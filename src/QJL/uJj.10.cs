/*
 * Helper classes for uJj that each hold a PrimitiveWriter, usually an hrc value, and often one
 * model object, and write that object's fields through the writer in a fixed order. Some classes
 * only pass their argument, with the captured writer and hrc, on to a uJj method. Others write
 * keyed values themselves. They hand nested sections to YTad or UTaF as delegates bound to their
 * own instance methods, which are created on first use and kept in fields. The captured fields
 * must be assigned before any method runs, because every method reads them directly. ahn holds one
 * shared instance and static delegate caches for the null filters and small mapping lambdas.
 */
using System.Collections.Generic;

namespace QJL
{
    public static partial class uJj
    {
        private sealed partial class aia
        {
            /// <summary>
            /// hyb writes the move type, then the X and Y values, each after its own oC5t key. It
            /// ends with key 287026 and a YTad call that runs WriteMotion; aic.hyh uses the same
            /// closing key before its own YTad. The delegate is stored in hya on the first call, so
            /// later calls reuse one instance.
            /// </summary>
            internal void hyb()
            {
                writer.NTac(wxDc.FxDB.bJku(360960), uJj.FTp0(moveInfo.MoveType), false, false);
                writer.oC5t(wxDc.FxDB.bJku(360980), false);
                uJj.VTpi(moveInfo.XValue, writer, hrc);
                writer.oC5t(wxDc.FxDB.bJku(360996), false);
                uJj.VTpi(moveInfo.YValue, writer, hrc);
                writer.oC5t(wxDc.FxDB.bJku(287026), false);
                writer.YTad(hya ?? (hya = new Lg5.Ogg(WriteMotion)));
            }

            internal void WriteMotion()
            {
                // The boundary condition goes out through eTps, then WriteBoundaries runs through
                // YTad; both are written for every move, whatever its easing.
                writer.oC5t(wxDc.FxDB.bJku(361012), false);
                uJj.eTps(moveInfo.BoundaryCondition, writer, hrc);
                writer.oC5t(wxDc.FxDB.bJku(361040), false);
                writer.YTad(hxz ?? (hxz = new Lg5.Ogg(WriteBoundaries)));
                // With Easing None the method stops here, so easing, duration and trajectory are
                // all left out. Any other easing writes all three, so the trajectory only appears
                // when an easing is set.
                if (moveInfo.Easing == Quaratia.DocumentModel.Expressions.AnimationEasing.None)
                    return;
                writer.NTac(wxDc.FxDB.bJku(286890), uJj.FTp0(moveInfo.Easing), false, false);
                writer.KTan(wxDc.FxDB.bJku(286906), moveInfo.Duration, false);
                writer.NTac(wxDc.FxDB.bJku(361068), uJj.FTp0(moveInfo.Trajectory), false, false);
            }

            internal void WriteBoundaries()
            {
                IDictionary<string, eLxi.mLxb> boundaryStos = moveInfo.GetBoundaryExpressions();
                // The loop runs only when qTOt returns false for the dictionary. Entries with null
                // values are skipped, and each remaining key is written as the dictionary holds
                // it, not through bJku, followed by its expression through vTp3. For example, two
                // entries where one value is null write one key and one expression.
                if (!Wgh.zgc.qTOt(boundaryStos))
                {
                    foreach (KeyValuePair<string, eLxi.mLxb> pair in boundaryStos)
                    {
                        if (pair.Value == null)
                            continue;
                        writer.oC5t(pair.Key, false);
                        uJj.vTp3(pair.Value, writer, hrc);
                    }
                }

                // BoundaryStoScope is written under its own key only when it is set. It does not
                // depend on the dictionary check above, so it can appear even when no boundary
                // entries were written.
                if (moveInfo.BoundaryStoScope != null)
                {
                    writer.oC5t(wxDc.FxDB.bJku(361092), false);
                    uJj.tTpa(moveInfo.BoundaryStoScope, writer, hrc);
                }
            }
        }

        /// <summary>
        /// aib forwards each RotateWidgetInfo to WriteRotateInfo; writer and hrc must be assigned
        /// before hyf runs, since they are passed on unchanged.
        /// </summary>
        private sealed class aib
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public cBB.QBo hrc = default;

            public aib()
            {
                VxDz.txDm.oWct5B();
            }

            internal void hyf(Quaratia.DocumentModel.Interaction.RotateWidgetInfo x)
            {
                uJj.WriteRotateInfo(x, writer, hrc);
            }
        }

        private sealed class aic
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public Quaratia.DocumentModel.Interaction.RotateWidgetInfo rotateInfo = default;

            public cBB.QBo hrc = default;

            /// <summary>
            /// rotateMotionWriter keeps the delegate for WriteRotateMotion so that hyh builds it
            /// only once per instance.
            /// </summary>
            public Lg5.Ogg rotateMotionWriter = default;

            public aic()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// hyh follows the same order as aia.hyb: rotate type, then the degree and X and Y
            /// offset literals, each after an oC5t key, then Anchor. Anchor goes to NTac directly,
            /// not through FTp0. The closing YTad call runs WriteRotateMotion.
            /// </summary>
            internal void hyh()
            {
                writer.NTac(wxDc.FxDB.bJku(361122), uJj.FTp0(rotateInfo.RotateType), false, false);
                writer.oC5t(wxDc.FxDB.bJku(361146), false);
                uJj.VTpi(rotateInfo.DegreeLiteral, writer, hrc);
                writer.oC5t(wxDc.FxDB.bJku(285804), false);
                uJj.VTpi(rotateInfo.OffsetXLiteral, writer, hrc);
                writer.oC5t(wxDc.FxDB.bJku(285822), false);
                uJj.VTpi(rotateInfo.OffsetYLiteral, writer, hrc);
                writer.NTac(wxDc.FxDB.bJku(347026), rotateInfo.Anchor, false, false);
                writer.oC5t(wxDc.FxDB.bJku(287026), false);
                writer.YTad(rotateMotionWriter ?? (rotateMotionWriter = new Lg5.Ogg(WriteRotateMotion)));
            }

            internal void WriteRotateMotion()
            {
                // Clockwise is always written; easing and duration follow only when Easing is not
                // None, as in the move motion.
                writer.LTaU(wxDc.FxDB.bJku(361162), rotateInfo.Clockwise, false);
                if (rotateInfo.Easing == Quaratia.DocumentModel.Expressions.AnimationEasing.None)
                    return;
                writer.NTac(wxDc.FxDB.bJku(286890), uJj.FTp0(rotateInfo.Easing), false, false);
                writer.KTan(wxDc.FxDB.bJku(286906), rotateInfo.Duration, false);
            }
        }

        /// <summary>
        /// Like aib, this class only passes its argument with the captured writer and hrc to a uJj
        /// method, here WritePanelOrderInfo.
        /// </summary>
        private sealed class aid
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public cBB.QBo hrc = default;

            public aid()
            {
                VxDz.txDm.oWct5B();
            }

            internal void hyk(Quaratia.DocumentModel.Interaction.SetPanelOrderInfo x)
            {
                uJj.WritePanelOrderInfo(x, writer, hrc);
            }
        }

        /// <summary>
        /// Forwards a SetWidgetSizeInfo to nTrd with the captured writer and hrc.
        /// </summary>
        private sealed class aie
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public cBB.QBo hrc = default;

            public aie()
            {
                VxDz.txDm.oWct5B();
            }

            internal void hyl(Quaratia.DocumentModel.Interaction.SetWidgetSizeInfo x)
            {
                uJj.nTrd(x, writer, hrc);
            }
        }

        private sealed class aif
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public Quaratia.DocumentModel.Interaction.SetWidgetSizeInfo sizeInfo = default;

            public cBB.QBo hrc = default;

            public aif()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// Unlike the move and rotate writers, hym writes easing and duration with no check on
            /// Easing, so a None easing is written out as well. Width and Height go through VTpi
            /// after their keys, and Anchor is passed to NTac as it is.
            /// </summary>
            internal void hym()
            {
                writer.oC5t(wxDc.FxDB.bJku(80840), false);
                uJj.VTpi(sizeInfo.Width, writer, hrc);
                writer.oC5t(wxDc.FxDB.bJku(80854), false);
                uJj.VTpi(sizeInfo.Height, writer, hrc);
                writer.NTac(wxDc.FxDB.bJku(347026), sizeInfo.Anchor, false, false);
                writer.NTac(wxDc.FxDB.bJku(286890), uJj.FTp0(sizeInfo.Easing), false, false);
                writer.KTan(wxDc.FxDB.bJku(286906), sizeInfo.Duration, false);
            }
        }

        /// <summary>
        /// Forwards a SetOpacityInfo to MTrH with the captured writer and hrc.
        /// </summary>
        private sealed class aig
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public cBB.QBo hrc = default;

            public aig()
            {
                VxDz.txDm.oWct5B();
            }

            internal void hyn(Quaratia.DocumentModel.Interaction.SetOpacityInfo x)
            {
                uJj.MTrH(x, writer, hrc);
            }
        }

        private sealed class aih
        {
            public Jm8.Pma view = default;

            public HgT.ag8<Jm8.Pma> hyo = default;

            public aih()
            {
                VxDz.txDm.oWct5B();
            }

            internal bool hyp(Jm8.Pma parent)
            {
                // This returns whether the given parent passes IsParentOf with the captured view; the
                // view must be set before the call.
                return parent.IsParentOf(view);
            }
        }

        private sealed class aii
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public Quaratia.DocumentModel.Interaction.IxScrollToWidgetAction action = default;

            public aii()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// Direction is always written. The early return here tests Linear, not None as in the
            /// move and rotate writers. A Linear scroll writes only its direction, while any other
            /// easing, None included, also writes easing and duration.
            /// </summary>
            internal void hyr()
            {
                writer.NTac(wxDc.FxDB.bJku(361184), uJj.FTp0(action.Direction), false, false);
                if (action.Easing == Quaratia.DocumentModel.Expressions.AnimationEasing.Linear)
                    return;
                writer.NTac(wxDc.FxDB.bJku(286890), uJj.FTp0(action.Easing), false, false);
                writer.KTan(wxDc.FxDB.bJku(286906), action.Duration, false);
            }
        }

        /// <summary>
        /// Forwards an EnableDisableWidgetsInfo to dTrc with the captured writer and hrc.
        /// </summary>
        private sealed class aij
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public cBB.QBo hrc = default;

            public aij()
            {
                VxDz.txDm.oWct5B();
            }

            internal void hys(Quaratia.DocumentModel.Interaction.EnableDisableWidgetsInfo x)
            {
                uJj.dTrc(x, writer, hrc);
            }
        }

        private sealed class aik
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public aik()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// hyt writes the result of c0JP on the given item through bTa5 and adds nothing else.
            /// </summary>
            internal void hyt(CF6.oFZ x)
            {
                writer.bTa5(x.c0JP());
            }
        }

        /// <summary>
        /// Forwards an ExpandCollapseTreeInfo to nTrU with the captured writer and hrc.
        /// </summary>
        private sealed class ail
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public cBB.QBo hrc = default;

            public ail()
            {
                VxDz.txDm.oWct5B();
            }

            internal void hyu(Quaratia.DocumentModel.Interaction.ExpandCollapseTreeInfo x)
            {
                uJj.nTrU(x, writer, hrc);
            }
        }

        private sealed class ain
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public ain()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// hyv takes no input and writes fixed values: two KTaN keys set to 0, then keys 80840
            /// and 80854 set to 300. These are the same keys aif writes before Width and Height.
            /// Then come eight LTaU flags, of which the second and the last two are true and the
            /// rest false.
            /// </summary>
            internal void hyv()
            {
                writer.KTaN(wxDc.FxDB.bJku(80928), 0, false);
                writer.KTaN(wxDc.FxDB.bJku(80918), 0, false);
                writer.KTaN(wxDc.FxDB.bJku(80840), 300, false);
                writer.KTaN(wxDc.FxDB.bJku(80854), 300, false);
                writer.LTaU(wxDc.FxDB.bJku(360258), false, false);
                writer.LTaU(wxDc.FxDB.bJku(284914), true, false);
                writer.LTaU(wxDc.FxDB.bJku(313086), false, false);
                writer.LTaU(wxDc.FxDB.bJku(360276), false, false);
                writer.LTaU(wxDc.FxDB.bJku(360292), false, false);
                writer.LTaU(wxDc.FxDB.bJku(360310), false, false);
                writer.LTaU(wxDc.FxDB.bJku(360336), true, false);
                writer.LTaU(wxDc.FxDB.bJku(360358), true, false);
            }
        }

        private sealed class aio
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public Quaratia.DocumentModel.Expressions.ArrayExpr expr = default;

            public cBB.QBo hrc = default;

            public ugr.Callback<Quaratia.DocumentModel.Expressions.Expr> itemWriter = default;

            public aio()
            {
                VxDz.txDm.oWct5B();
            }

            internal void hyy()
            {
                // Key 289260 is written first with a second looked-up string. aip, aiq and air
                // open with the same first key and a different second string, so each expression
                // writer starts with this pair.
                writer.NTac(wxDc.FxDB.bJku(289260), wxDc.FxDB.bJku(361206), false, false);
                writer.oC5t(wxDc.FxDB.bJku(355840), false);
                // The filter delegate is built once from ahn.hvv.hwv and stored in the static
                // ahn.hwi, so every aio instance shares it. An array of three items with one null
                // passes two items on.
                YgM.igb<Quaratia.DocumentModel.Expressions.Expr, bool> filter = uJj.ahn.hwi ?? (uJj.ahn.hwi = new YgM.igb<Quaratia.DocumentModel.Expressions.Expr, bool>(uJj.ahn.hvv.hwv));
                IEnumerable<Quaratia.DocumentModel.Expressions.Expr> items = Wgh.zgc.bTuF(expr.Items, filter);
                // itemWriter is created on the first call and reused. UTaF receives the filtered
                // sequence and calls back WriteItem, which writes each item with eTps using the
                // captured writer and hrc.
                writer.UTaF(items, itemWriter ?? (itemWriter = new ugr.Callback<Quaratia.DocumentModel.Expressions.Expr>(WriteItem)));
            }

            internal void WriteItem(Quaratia.DocumentModel.Expressions.Expr x)
            {
                uJj.eTps(x, writer, hrc);
            }
        }

        private sealed class aip
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public Quaratia.DocumentModel.Expressions.BinaryExpr expr = default;

            public cBB.QBo hrc = default;

            public aip()
            {
                VxDz.txDm.oWct5B();
            }

            internal void hza()
            {
                writer.NTac(wxDc.FxDB.bJku(289260), wxDc.FxDB.bJku(361220), false, false);
                // After the shared opening pair, the Operation goes through ITpv. Then the left
                // expression and the right expression follow, each after its own key, so the order
                // of the operands is kept.
                writer.NTac(wxDc.FxDB.bJku(288308), uJj.ITpv(expr.Operation), false, false);
                writer.oC5t(wxDc.FxDB.bJku(361240), false);
                uJj.eTps(expr.LeftExpr, writer, hrc);
                writer.oC5t(wxDc.FxDB.bJku(361260), false);
                uJj.eTps(expr.RightExpr, writer, hrc);
            }
        }

        private sealed class aiq
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public Quaratia.DocumentModel.Expressions.Block expr = default;

            public cBB.QBo hrc = default;

            public ugr.Callback<Quaratia.DocumentModel.Expressions.Expr> subExpressionWriter = default;

            public aiq()
            {
                VxDz.txDm.oWct5B();
            }

            internal void hzc()
            {
                writer.NTac(wxDc.FxDB.bJku(289260), wxDc.FxDB.bJku(361282), false, false);
                writer.oC5t(wxDc.FxDB.bJku(361296), false);
                // Same steps as aio.hyy, but the filter is cached separately in ahn.hwj, built
                // from hww, which has the same null test as hwv.
                YgM.igb<Quaratia.DocumentModel.Expressions.Expr, bool> filter = uJj.ahn.hwj ?? (uJj.ahn.hwj = new YgM.igb<Quaratia.DocumentModel.Expressions.Expr, bool>(uJj.ahn.hvv.hww));
                IEnumerable<Quaratia.DocumentModel.Expressions.Expr> subExpressions = Wgh.zgc.bTuF(expr.SubExpressions, filter);
                writer.UTaF(subExpressions, subExpressionWriter ?? (subExpressionWriter = new ugr.Callback<Quaratia.DocumentModel.Expressions.Expr>(WriteSubExpression)));
            }

            internal void WriteSubExpression(Quaratia.DocumentModel.Expressions.Expr x)
            {
                uJj.eTps(x, writer, hrc);
            }
        }

        private sealed class air
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            public Quaratia.DocumentModel.Expressions.BooleanLiteral expr = default;

            public air()
            {
                VxDz.txDm.oWct5B();
            }

            internal void hze()
            {
                writer.NTac(wxDc.FxDB.bJku(289260), wxDc.FxDB.bJku(361316), false, false);
                writer.oC5t(wxDc.FxDB.bJku(89752), false);
                // The literal is cast to bool and written through JC5l after its key.
                writer.JC5l((bool)expr.LiteralValue);
            }
        }

        private sealed partial class ais
        {
            public global::Quaratia.Writer.PrimitiveWriter writer = default;

            internal static uJj.ais WyFu;

            public ais()
            {
                VxDz.txDm.oWct5B();
            }
        }

        /// <summary>
        /// The shared lambdas of the writers (build B writes them inline): null items and
        /// sub-expressions are dropped, events go out by their JSON names.
        /// </summary>
        private sealed class ahn
        {
            /// <summary>
            /// hvv is the single shared instance whose methods back the cached delegates. hwi and
            /// hwj start null and are filled the first time aio.hyy and aiq.hzc run.
            /// </summary>
            public static readonly uJj.ahn hvv = new uJj.ahn();

            public static YgM.igb<Quaratia.DocumentModel.Expressions.Expr, bool> hwi;

            public static YgM.igb<Quaratia.DocumentModel.Expressions.Expr, bool> hwj;

            public ahn()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// hwn maps a PropertyValue to its Name, hwo tests a PName with zTDV, and hwu maps an
            /// event type through FTp0, the same mapping the writers above use for easing and other
            /// typed values.
            /// </summary>
            internal Quaratia.Constants.PName hwn(dxd7.PropertyValue x) => x.Name;

            internal bool hwo(Quaratia.Constants.PName x) => KNC.iNT.zTDV(x);

            internal string hwu(Quaratia.Constants.IxEventType x) => uJj.FTp0(x);

            internal bool hwv(Quaratia.DocumentModel.Expressions.Expr x) => x != null;

            internal bool hww(Quaratia.DocumentModel.Expressions.Expr x) => x != null;
        }
    }
}
