/*
 * Writes interaction action settings (fade, move, rotate, layer order, size, opacity, scroll,
 * enable/disable, show/hide and tree expand/collapse) into a Qfh writer. Each entry pairs a key
 * from xraI.qESJ with a value, and enum values pass through I2Bb first. Nested groups are written
 * as a key via OF6y followed by an h2is delegate that writes the group's entries. Literal values
 * are written as an OF6y key followed by P2bq, with the rt9 argument passed along. Several public
 * entry points only forward to other members of DRk with the same arguments.
 */
using Quaratia.DocumentModel.Interaction;
using dln;
using erpN;
using FHt;
using fraD;
using gHU;
using J9E;
using NtI;
using ufv;
using XrKJ;
using System.Collections.Generic;
namespace yRh
{
    public static partial class DRk
    {
        #region 动作
        /// <summary>
        /// 序列化动画
        /// </summary>
        internal static void SerializeFadeWidgetInfo(FadeWidgetInfo fadeInfo, Qfh writer, rt9 hrc)
        {
            // The show-side easing, animation and duration are written only when an easing is set,
            // so an Undefined easing leaves all three out.
            if (fadeInfo.Easing != Easing.Undefined)
            {
                writer.f2iK(xraI.qESJ(286540), I2Bb(fadeInfo.Easing), false, false);
                writer.f2iK(xraI.qESJ(360632), I2Bb(fadeInfo.AnimationShow), false, false);
                writer.s2iZ(xraI.qESJ(286556), fadeInfo.Duration, false);
            }
            // The hide-side group follows the same rule, independently of the show-side group.
            if (fadeInfo.EasingHide != Easing.Undefined)
            {
                writer.f2iK(xraI.qESJ(360674), I2Bb(fadeInfo.EasingHide), false, false);
                writer.f2iK(xraI.qESJ(360698), I2Bb(fadeInfo.AnimationHide), false, false);
                writer.s2iZ(xraI.qESJ(360728), fadeInfo.DurationHide, false);
            }
            writer.f2iK(xraI.qESJ(360756), I2Bb(fadeInfo.ShowType), false, false);
            // The compress flag is derived from ShowType rather than stored and is always written;
            // the vertical entry below depends on the same derived value.
            writer.w2iP(xraI.qESJ(349522), ShowTypeExtensions.Compress(fadeInfo.ShowType), false);
            writer.w2iP(xraI.qESJ(286390), fadeInfo.BringToFront, false);
            if (ShowTypeExtensions.Compress(fadeInfo.ShowType))
            {
                writer.w2iP(xraI.qESJ(284062), ShowTypeExtensions.Vertical(fadeInfo.ShowType), false);
            }

            // The lightbox colour group is written only for a Show action whose show type is
            // exactly Lightbox; a hide action with the same show type writes no colour.
            if (fadeInfo.FadeActionType == FadeActionType.Show && fadeInfo.ShowType == ShowType.Lightbox)
            {
                writer.OF6y(xraI.qESJ(360776), false);
                writer.h2is(delegate
                {
                    // Four channel entries are written from the colour value; the second channel
                    // comes from lnQH() rather than from a property like the other three.
                    WrKo wrKo = fadeInfo.LightboxColor;
                    writer.o2if(xraI.qESJ(270480), wrKo.R, false);
                    writer.o2if(xraI.qESJ(285278), wrKo.lnQH(), false);
                    writer.o2if(xraI.qESJ(28308), wrKo.B, false);
                    writer.o2if(xraI.qESJ(33154), wrKo.A, false);
                });
            }
            // All remaining compress settings depend on the derived compress flag, so a
            // non-compressing show type ends the output here.
            if (!ShowTypeExtensions.Compress(fadeInfo.ShowType))
            {
                return;
            }
            writer.f2iK(xraI.qESJ(360490), I2Bb(fadeInfo.CompressEasing), false, false);
            writer.s2iZ(xraI.qESJ(360522), fadeInfo.CompressDuration, false);
            writer.f2iK(xraI.qESJ(360558), I2Bb(fadeInfo.CompressDistanceType), false, false);
            // For any distance type other than Custom, the output ends after the distance type
            // itself and no custom value is written.
            if (fadeInfo.CompressDistanceType != CompressDistance.Custom)
            {
                return;
            }
            writer.OF6y(xraI.qESJ(360602), false);
            P2bq(fadeInfo.CustomCompressValue, writer, hrc);
        }

        /// <summary>
        /// 序列化移动
        /// </summary>
        internal static void WriteMoveWidgetInfo(MoveWidgetInfo x, Qfh writer, rt9 hrc)
        {
            // Forwards to e2BF with the same arguments.
            e2BF(x, writer, hrc);
        }

        /// <summary>
        /// 序列化移动动画
        /// </summary>
        internal static void SerializeMoveWidgetInfo(MoveWidgetInfo moveInfo, Qfh writer, rt9 hrc)
        {
            // The move type and the X and Y literals are always written; X and Y each use the OF6y
            // key and P2bq value pattern.
            writer.f2iK(xraI.qESJ(360796), I2Bb(moveInfo.MoveType), false, false);
            writer.OF6y(xraI.qESJ(360816), false);
            P2bq(moveInfo.XValue, writer, hrc);
            writer.OF6y(xraI.qESJ(360832), false);
            P2bq(moveInfo.YValue, writer, hrc);
            writer.OF6y(xraI.qESJ(286676), false);
            // Boundary condition, boundary entries, easing, duration and trajectory all live in
            // this one nested group.
            writer.h2is(delegate
            {
                writer.OF6y(xraI.qESJ(360848), false);
                w2B0(moveInfo.BoundaryCondition, writer, hrc);

                writer.OF6y(xraI.qESJ(360876), false);
                writer.h2is(delegate
                {
                    // The dictionary's own keys are written as keys directly, not looked up
                    // through xraI.qESJ, and entries with a null value are skipped, so they leave
                    // no key behind.
                    IDictionary<string, orpe> boundaryStos = moveInfo.GetBoundaryStos();
                    // The loop runs only when jHD.g21B returns false for the dictionary.
                    if (!jHD.g21B(boundaryStos))
                    {
                        foreach (KeyValuePair<string, orpe> keyValuePair in boundaryStos)
                        {
                            if (keyValuePair.Value != null)
                            {
                                writer.OF6y(keyValuePair.Key, false);
                                F2bI(keyValuePair.Value, writer, hrc);
                            }
                        }
                    }
                    // The scope entry is written only when a scope is set, after all dictionary
                    // entries.
                    if (moveInfo.BoundaryStoScope != null)
                    {
                        writer.OF6y(xraI.qESJ(360928), false);
                        H2bg(moveInfo.BoundaryStoScope, writer, hrc);
                    }
                });
                // Easing, duration and trajectory are written together or not at all, keyed on the
                // easing being set.
                if (moveInfo.Easing != Easing.Undefined)
                {
                    writer.f2iK(xraI.qESJ(286540), I2Bb(moveInfo.Easing), false, false);
                    writer.s2iZ(xraI.qESJ(286556), moveInfo.Duration, false);
                    writer.f2iK(xraI.qESJ(360904), I2Bb(moveInfo.Trajectory), false, false);
                }
            });
        }

        /// <summary>
        /// 序列化旋转
        /// </summary>
        internal static void WriteRotateWidgetInfo(RotateWidgetInfo x, Qfh writer, rt9 hrc)
        {
            // Forwards to Q2B5 with the same arguments.
            Q2B5(x, writer, hrc);
        }

        /// <summary>
        /// 序列化旋转动画
        /// </summary>
        internal static void SerializeRotateWidgetInfo(RotateWidgetInfo rotateInfo, Qfh writer, rt9 hrc)
        {
            // The rotate type and the degree and offset literals are always written, each literal
            // as an OF6y key followed by P2bq.
            writer.f2iK(xraI.qESJ(360958), I2Bb(rotateInfo.RotateType), false, false);
            writer.OF6y(xraI.qESJ(360982), false);
            P2bq(rotateInfo.DegreeLiteral, writer, hrc);
            writer.OF6y(xraI.qESJ(285454), false);
            P2bq(rotateInfo.OffsetXLiteral, writer, hrc);
            writer.OF6y(xraI.qESJ(285472), false);
            P2bq(rotateInfo.OffsetYLiteral, writer, hrc);
            // Anchor is passed as it is, without the I2Bb conversion used for the enum values.
            writer.f2iK(xraI.qESJ(346862), rotateInfo.Anchor, false, false);
            writer.OF6y(xraI.qESJ(286676), false);
            writer.h2is(delegate
            {
                // Clockwise is always written inside the nested group, while easing and duration
                // appear only when an easing is set.
                writer.w2iP(xraI.qESJ(360998), rotateInfo.Clockwise, false);
                if (rotateInfo.Easing != Easing.Undefined)
                {
                    writer.f2iK(xraI.qESJ(286540), I2Bb(rotateInfo.Easing), false, false);
                    writer.s2iZ(xraI.qESJ(286556), rotateInfo.Duration, false);
                }
            });
        }

        /// <summary>
        /// 序列化调整层级
        /// </summary>
        internal static void SerializeSetPanelOrderInfo(SetPanelOrderInfo x, Qfh writer, rt9 hrc)
        {
            // Forwards to j2BJ with the same arguments.
            j2BJ(x, writer, hrc);
        }

        /// <summary>
        /// 序列化调整大小
        /// </summary>
        internal static void WriteSetWidgetSizeInfo(SetWidgetSizeInfo x, Qfh writer, rt9 hrc)
        {
            // Forwards to C2Bd with the same arguments.
            C2Bd(x, writer, hrc);
        }

        /// <summary>
        /// 序列化调整大小动画
        /// </summary>
        internal static void SerializeSetWidgetSizeInfo(SetWidgetSizeInfo x, Qfh writer, rt9 hrc)
        {
            writer.OF6y(xraI.qESJ(80452), false);
            P2bq(x.Width, writer, hrc);
            writer.OF6y(xraI.qESJ(80466), false);
            P2bq(x.Height, writer, hrc);
            writer.f2iK(xraI.qESJ(346862), x.Anchor, false, false);
            // Unlike the other animation writers, easing and duration are written here even when
            // the easing is Undefined.
            writer.f2iK(xraI.qESJ(286540), I2Bb(x.Easing), false, false);
            writer.s2iZ(xraI.qESJ(286556), x.Duration, false);
        }

        /// <summary>
        /// 序列化透明度
        /// </summary>
        internal static void SerializeSetOpacityInfo(SetOpacityInfo x, Qfh writer, rt9 hrc)
        {
            // Forwards to H2BA with the same arguments.
            H2BA(x, writer, hrc);
        }
        #endregion

        #region 滚动
        /// <summary>
        /// 序列化滚动到元件
        /// </summary>
        internal static void SerializeIxScrollToWidgetInfo(IxScrollToWidgetAction action, Qfh writer)
        {
            // Direction is always written; easing and duration only when an easing is set. This
            // writer takes no rt9 argument.
            writer.f2iK(xraI.qESJ(361020), I2Bb(action.Direction), false, false);
            if (action.Easing != Easing.Undefined)
            {
                writer.f2iK(xraI.qESJ(286540), I2Bb(action.Easing), false, false);
                writer.s2iZ(xraI.qESJ(286556), action.Duration, false);
            }
        }
        #endregion

        #region 工具栏
        /// <summary>
        /// 序列化切换可用禁用
        /// </summary>
        internal static void SerializeEnableDisableWidgetsInfo(EnableDisableWidgetsInfo x, Qfh writer, rt9 hrc)
        {
            // Forwards to K2BQ with the same arguments.
            K2BQ(x, writer, hrc);
        }


        /// <summary>
        /// 序列化切换显示隐藏
        /// </summary>
        internal static void SerializeShowHideWidgetsInfo(J9E.k9T x, Qfh writer)
        {
            // The whole output is a single w2ih call on the value returned by x.sgIc(), with no
            // key written first.
            writer.w2ih(x.sgIc());
        }
        #endregion

        #region 树
        /// <summary>
        /// 序列化展开节点
        /// </summary>
        internal static void SerializeExpandCollapseTreeInfo(ExpandCollapseTreeInfo x, Qfh writer, rt9 hrc)
        {
            // Forwards to Q2BK with the same arguments.
            Q2BK(x, writer, hrc);
        }

        /// <summary>
        /// 判断父元件是否包含该元件
        /// </summary>
        internal static bool ContainsView(ulx parent, ulx view)
        {
            // Returns parent.LYbL(view) unchanged.
            return parent.LYbL(view);
        }
        #endregion
    }
}
