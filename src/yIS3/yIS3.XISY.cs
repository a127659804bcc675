/*
 * Nested helper classes inside XISY hold a writer, often the hrc generator and one settings object
 * as fields, and write keyed entries for widget interactions such as fade, move, rotate, size,
 * opacity and scroll. The forwarding classes pass an incoming info object, together with their
 * stored writer and hrc, to a static XISY method. The other classes write entries directly from
 * their own fields. For a nested block they pass one of their own methods, wrapped in rVaK.dVau,
 * to nVp0, so that method reads the same fields. All fields must be assigned before any method is
 * called.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;

namespace yIS3
{
    public static partial class XISY
    {
        private sealed partial class ahp
        {
            /// <summary>
            /// Writes the fade settings in a fixed order: an optional show group, an optional hide
            /// group, the show type with its Compress flag and BringToFront, then the Compress-only
            /// entries. For example, a Lightbox Show action whose type fails Compress writes the
            /// show type, a false flag, BringToFront and the color block, and then returns.
            /// </summary>
            internal void hqi()
            {
                // Easing controls the whole group, so a default Easing also leaves out
                // AnimationShow and Duration.
                if (fadeInfo.Easing != default)
                {
                    writer.DVp7(lLQ0.ELQe.ULf1(294698), XISY.pIuk(fadeInfo.Easing), false, false);
                    writer.DVp7(lLQ0.ELQe.ULf1(368574), XISY.pIuk(fadeInfo.AnimationShow), false, false);
                    writer.MVpR(lLQ0.ELQe.ULf1(294714), fadeInfo.Duration, false);
                }

                // The hide group follows the same rule, keyed on EasingHide instead of Easing.
                if (fadeInfo.EasingHide != default)
                {
                    writer.DVp7(lLQ0.ELQe.ULf1(368616), XISY.pIuk(fadeInfo.EasingHide), false, false);
                    writer.DVp7(lLQ0.ELQe.ULf1(368640), XISY.pIuk(fadeInfo.AnimationHide), false, false);
                    writer.MVpR(lLQ0.ELQe.ULf1(368670), fadeInfo.DurationHide, false);
                }

                writer.DVp7(lLQ0.ELQe.ULf1(368698), XISY.pIuk(fadeInfo.ShowType), false, false);
                // The same Compress result is written here as a flag and also decides the blocks
                // below, so the flag always matches whether the compress entries are present.
                writer.BVp6(lLQ0.ELQe.ULf1(357290), ShowTypeExtensions.Compress(fadeInfo.ShowType), false);
                writer.BVp6(lLQ0.ELQe.ULf1(294548), fadeInfo.BringToFront, false);

                // The vertical flag is written only for show types that pass Compress; other types
                // omit the key rather than writing false.
                if (ShowTypeExtensions.Compress(fadeInfo.ShowType))
                {
                    writer.BVp6(lLQ0.ELQe.ULf1(290282), ShowTypeExtensions.Vertical(fadeInfo.ShowType), false);
                }

                // Both conditions must hold, so a Hide action on a Lightbox type writes no color
                // block.
                if (fadeInfo.FadeActionType == FadeActionType.Show && fadeInfo.ShowType == ShowType.Lightbox)
                {
                    writer.vLDT(lLQ0.ELQe.ULf1(368718), false);
                    // The delegate is built on first use and cached in hqf, so later calls on the
                    // same instance reuse it.
                    writer.nVp0(hqf ?? (hqf = new rVaK.dVau(WriteLightboxColor)));
                }

                // The compress settings below apply only to show types that pass Compress, so every
                // other type ends here.
                if (!ShowTypeExtensions.Compress(fadeInfo.ShowType))
                {
                    return;
                }

                // Unlike Easing above, CompressEasing is written even when it has its default
                // value.
                writer.DVp7(lLQ0.ELQe.ULf1(368432), XISY.pIuk(fadeInfo.CompressEasing), false, false);
                writer.MVpR(lLQ0.ELQe.ULf1(368464), fadeInfo.CompressDuration, false);
                writer.DVp7(lLQ0.ELQe.ULf1(368500), XISY.pIuk(fadeInfo.CompressDistanceType), false, false);

                // The key and value for CustomCompressValue appear only for the Custom distance
                // type; other types end after the distance type.
                if (fadeInfo.CompressDistanceType == CompressDistance.Custom)
                {
                    writer.vLDT(lLQ0.ELQe.ULf1(368544), false);
                    XISY.hIKx(fadeInfo.CustomCompressValue, writer, hrc);
                }
            }

            /// <summary>
            /// Writes four channel entries. The second takes its value from color.NAYn(), while the
            /// others read R, B and A directly.
            /// </summary>
            internal void WriteLightboxColor()
            {
                KABK.fABu color = fadeInfo.LightboxColor;
                writer.BVpD(lLQ0.ELQe.ULf1(277290), color.R, false);
                writer.BVpD(lLQ0.ELQe.ULf1(291470), color.NAYn(), false);
                writer.BVpD(lLQ0.ELQe.ULf1(27144), color.B, false);
                writer.BVpD(lLQ0.ELQe.ULf1(32292), color.A, false);
            }
        }

        /// <summary>
        /// Forwards to XISY.nIuM using the stored writer and hrc, so both must be set before hqk
        /// runs.
        /// </summary>
        private sealed class ahq
        {
            public UVpG.nVp3 writer;
            public OutputGeneration.HtmlOutputGenerator hrc;

            internal void hqk(MoveWidgetInfo x)
            {
                XISY.nIuM(x, writer, hrc);
            }
        }

        private sealed class ahr
        {
            public UVpG.nVp3 writer;
            public MoveWidgetInfo moveInfo;
            public OutputGeneration.HtmlOutputGenerator hrc;

            /// <summary>
            /// Writes the move type, the X and Y values (each after its own key) and then a nested
            /// block filled by WriteMoveSettings.
            /// </summary>
            internal void hqn()
            {
                writer.DVp7(lLQ0.ELQe.ULf1(368738), XISY.pIuk(moveInfo.MoveType), false, false);
                writer.vLDT(lLQ0.ELQe.ULf1(368758), false);
                XISY.hIKx(moveInfo.XValue, writer, hrc);
                writer.vLDT(lLQ0.ELQe.ULf1(368774), false);
                XISY.hIKx(moveInfo.YValue, writer, hrc);
                writer.vLDT(lLQ0.ELQe.ULf1(294790), false);
                writer.nVp0(new rVaK.dVau(WriteMoveSettings));
            }

            /// <summary>
            /// Writes the boundary condition through nIuD, then a nested options block. The early
            /// return on a default Easing also leaves out Duration and Trajectory.
            /// </summary>
            internal void WriteMoveSettings()
            {
                writer.vLDT(lLQ0.ELQe.ULf1(368790), false);
                XISY.nIuD(moveInfo.BoundaryCondition, writer, hrc);
                writer.vLDT(lLQ0.ELQe.ULf1(368818), false);
                writer.nVp0(new rVaK.dVau(WriteMoveOptions));

                if (moveInfo.Easing == default)
                {
                    return;
                }

                writer.DVp7(lLQ0.ELQe.ULf1(294698), XISY.pIuk(moveInfo.Easing), false, false);
                writer.MVpR(lLQ0.ELQe.ULf1(294714), moveInfo.Duration, false);
                writer.DVp7(lLQ0.ELQe.ULf1(368846), XISY.pIuk(moveInfo.Trajectory), false, false);
            }

            /// <summary>
            /// Writes each boundary expression under its own dictionary key rather than a ULf1 key.
            /// An entry with a null value is skipped completely, so neither its key nor its value
            /// is written.
            /// </summary>
            internal void WriteMoveOptions()
            {
                IDictionary<string, eLxi.mLxb> options = moveInfo.GetBoundaryExpressions();

                if (!eVaz.mVap.WV67(options))
                {
                    foreach (KeyValuePair<string, eLxi.mLxb> option in options)
                    {
                        if (option.Value != null)
                        {
                            writer.vLDT(option.Key, false);
                            XISY.lIKc(option.Value, writer, hrc);
                        }
                    }
                }

                // The BoundaryCondition entry is written only when it is non-null.
                if (moveInfo.BoundaryCondition != null)
                {
                    // The same BoundaryCondition object that WriteMoveSettings passed to nIuD is
                    // written here again, this time through yIuz.
                    writer.vLDT(lLQ0.ELQe.ULf1(368870), false);
                    XISY.yIuz(moveInfo.BoundaryCondition, writer, hrc);
                }
            }
        }

        private sealed class ahs
        {
            public UVpG.nVp3 writer;
            public OutputGeneration.HtmlOutputGenerator hrc;

            /// <summary>
            /// Forwards to XISY.FIuL with the stored writer and hrc.
            /// </summary>
            internal void hqq(RotateWidgetInfo x)
            {
                XISY.FIuL(x, writer, hrc);
            }
        }

        private sealed class ahu
        {
            public UVpG.nVp3 writer;
            public RotateWidgetInfo rotateInfo;
            public OutputGeneration.HtmlOutputGenerator hrc;

            /// <summary>
            /// Writes the rotate type, the degree and the two offsets, each after its key, then
            /// Anchor. Anchor is passed as it stands rather than through pIuk. A nested block from
            /// WriteRotateSettings comes last.
            /// </summary>
            internal void hqt()
            {
                writer.DVp7(lLQ0.ELQe.ULf1(368900), XISY.pIuk(rotateInfo.RotateType), false, false);
                writer.vLDT(lLQ0.ELQe.ULf1(368924), false);
                XISY.hIKx(rotateInfo.DegreeLiteral, writer, hrc);
                writer.vLDT(lLQ0.ELQe.ULf1(291646), false);
                XISY.hIKx(rotateInfo.OffsetXLiteral, writer, hrc);
                writer.vLDT(lLQ0.ELQe.ULf1(291664), false);
                XISY.hIKx(rotateInfo.OffsetYLiteral, writer, hrc);
                writer.DVp7(lLQ0.ELQe.ULf1(354630), rotateInfo.Anchor, false, false);
                writer.vLDT(lLQ0.ELQe.ULf1(294790), false);
                writer.nVp0(new rVaK.dVau(WriteRotateSettings));
            }

            /// <summary>
            /// Clockwise is always written. Easing and Duration are written only when Easing is not
            /// its default value.
            /// </summary>
            internal void WriteRotateSettings()
            {
                writer.BVp6(lLQ0.ELQe.ULf1(368940), rotateInfo.Clockwise, false);

                if (rotateInfo.Easing != default)
                {
                    writer.DVp7(lLQ0.ELQe.ULf1(294698), XISY.pIuk(rotateInfo.Easing), false, false);
                    writer.MVpR(lLQ0.ELQe.ULf1(294714), rotateInfo.Duration, false);
                }
            }
        }

        private sealed class ahv
        {
            public UVpG.nVp3 writer;
            public OutputGeneration.HtmlOutputGenerator hrc;

            /// <summary>
            /// Forwards to XISY.lIus with the stored writer and hrc.
            /// </summary>
            internal void hqv(SetPanelOrderInfo x)
            {
                XISY.lIus(x, writer, hrc);
            }
        }

        private sealed class ahw
        {
            public UVpG.nVp3 writer;
            public OutputGeneration.HtmlOutputGenerator hrc;

            /// <summary>
            /// Forwards to XISY.RIuH with the stored writer and hrc.
            /// </summary>
            internal void hqw(SetWidgetSizeInfo x)
            {
                XISY.RIuH(x, writer, hrc);
            }
        }

        private sealed class ahx
        {
            public UVpG.nVp3 writer;
            public SetWidgetSizeInfo sizeInfo;
            public OutputGeneration.HtmlOutputGenerator hrc;

            /// <summary>
            /// Writes every size entry unconditionally, so Easing and Duration appear even when
            /// Easing is its default value.
            /// </summary>
            internal void hqx()
            {
                writer.vLDT(lLQ0.ELQe.ULf1(79924), false);
                XISY.hIKx(sizeInfo.Width, writer, hrc);
                writer.vLDT(lLQ0.ELQe.ULf1(79938), false);
                XISY.hIKx(sizeInfo.Height, writer, hrc);
                writer.DVp7(lLQ0.ELQe.ULf1(354630), sizeInfo.Anchor, false, false);
                writer.DVp7(lLQ0.ELQe.ULf1(294698), XISY.pIuk(sizeInfo.Easing), false, false);
                writer.MVpR(lLQ0.ELQe.ULf1(294714), sizeInfo.Duration, false);
            }
        }

        private sealed class ahy
        {
            public UVpG.nVp3 writer;
            public OutputGeneration.HtmlOutputGenerator hrc;

            /// <summary>
            /// Forwards to XISY.xIuj with the stored writer and hrc.
            /// </summary>
            internal void hqy(SetOpacityInfo x)
            {
                XISY.xIuj(x, writer, hrc);
            }
        }

        private sealed class ahz
        {
            public COnD.eOn7 view;
            public pVaY.jVai<COnD.eOn7> hqz;

            /// <summary>
            /// Returns the result of parent.bOnR applied to the stored view. The hqz field is not
            /// read by this method.
            /// </summary>
            internal bool hra(COnD.eOn7 parent)
            {
                return parent.bOnR(view);
            }
        }

        private sealed class aia
        {
            public UVpG.nVp3 writer;
            public IxScrollToWidgetAction action;

            internal void hrb()
            {
                // Direction is always written. The easing pair that follows is omitted when Easing
                // is its default value.
                writer.DVp7(lLQ0.ELQe.ULf1(368962), XISY.pIuk(action.Direction), false, false);

                if (action.Easing != default)
                {
                    writer.DVp7(lLQ0.ELQe.ULf1(294698), XISY.pIuk(action.Easing), false, false);
                    writer.MVpR(lLQ0.ELQe.ULf1(294714), action.Duration, false);
                }
            }
        }

        private sealed class aib
        {
            public UVpG.nVp3 writer;
            public OutputGeneration.HtmlOutputGenerator hrc;

            internal void hrd(EnableDisableWidgetsInfo x)
            {
                // Forwards to XISY.bIuE with the stored writer and hrc.
                XISY.bIuE(x, writer, hrc);
            }
        }

        private sealed class aic
        {
            public UVpG.nVp3 writer;

            internal void hre(iygO.AygU x)
            {
                // Passes x.jygQ() straight to YVpa, with no key written first.
                writer.YVpa(x.jygQ());
            }
        }

        private sealed class aid
        {
            public UVpG.nVp3 writer;
            public OutputGeneration.HtmlOutputGenerator hrc;

            internal void hrf(ExpandCollapseTreeInfo x)
            {
                // Forwards to XISY.WriteExpandCollapseTreeInfo with the stored writer and hrc.
                XISY.WriteExpandCollapseTreeInfo(x, writer, hrc);
            }
        }

        private sealed partial class aie
        {
            public UVpG.nVp3 writer;
        }
    }
}
