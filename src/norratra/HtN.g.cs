namespace norratra
{
    using Quaratia.Platform;
    using Quaratia.Platform.Drawing;
    using Ix7j;
    using nxAg;
    using pxAF;
    using rxAc;
    using vxqL = global::Geometry.Vector2D;
    using WvJ;
    using bxAi;
    using bxAt;
    using UxuM = global::Quaratia.SizeD;
    using gxqi;
    using nxqb;
    using SxQx = global::Quaratia.RectD;

    public abstract partial class HtN
    {
        public static void wvcq(object canvas, object control) {
            Qxqy bounds = ((yvk)control).tvZw();
            ControlState state = ((yvk)control).State;
            bool enabled = G2e.a2K.Uvix(state)==false;
            G2e.a2K.Yvia(state);
            bool hovered = enabled && G2e.a2K.GviO(state);
            bool focused = G2e.a2K.Rvig(state);
            if (((yvk)control).qvlY() != ControlContext.PlainScrollableTextBox && !((yvk)control).vvZu() && ((yvk)control).qvlY() != ControlContext.Footnote) {  } else  
            { return; }
            PathData border = new PathData(1, BoxModel.BorderBox);
            border.AddRectangle((IPointQuad)bounds);
            if (((yvk)control).qvlY() == ControlContext.AnnEditor) {
                if (!focused) {
                    if (((yvk)control).YvZO()) {
                        (canvas as jx7C).tCym(avcn().qCiy().Pm7S(), bounds);
                    } else if (hovered) {
                        (canvas as jx7C).tCym(avcn().QCeo().Pm7S(), bounds);
                    } else {
                        (canvas as jx7C).tCym(avcn().pCeK().Pm7S(), bounds);
                    }
                    if (hovered) {
                        (canvas as jx7C).tCyd(avcn().ECib().lm7n(1), border);
                    }
                    return;
                }
                (canvas as jx7C).tCym(avcn().NCej().Pm7S(), bounds);
                (canvas as jx7C).tCyd(avcn().gCiH().lm7n(1), border);
                return;
            }
            if (focused) {
                (canvas as jx7C).tCym(avcn().TextBoxActiveBackgroundColor.Pm7S(), bounds);
            } else {
                if (enabled) {
                    (canvas as jx7C).tCym(avcn().qCiy().Pm7S(), bounds);
                } else {
                    (canvas as jx7C).tCym(avcn().pCix().Pm7S(), bounds);
                }
            }
            if (focused) {
                (canvas as jx7C).tCyd(avcn().gCiH().lm7n(1), border);
            } else {
                if (hovered) {
                    (canvas as jx7C).tCyd(avcn().ECib().lm7n(1), border);
                } else {
                    if (enabled) {
                        (canvas as jx7C).tCyd(avcn().qCiy().lm7n(1), border);
                    } else {
                        (canvas as jx7C).tCyd(avcn().pCix().lm7n(1), border);
                    }
                }
            }
        }

        public static void yvc4(object canvas, object control) {
            bool isMainToolbar = ControlContext.MainToolbar == ((yvk)control).qvlY();
            bool isIconSelectList = ((yvk)control).qvlY() == ControlContext.IconSelectList;
            Qxqy bounds = ((yvk)control).tvZw();
            ControlState state = ((yvk)control).State;
            bool enabled = G2e.a2K.Uvix(state)==false;
            bool focused = G2e.a2K.Rvig(state);
            bool hovered = enabled && G2e.a2K.GviO(state);
            bool pressed = enabled && G2e.a2K.bviR(state);
            PathData clipRect = new PathData(1, BoxModel.BorderBox);
            if (isMainToolbar) {
                clipRect.AddRoundedRectangle((IPointQuad)bounds, 2, Position.All);
            } else {
                clipRect.AddRectangle((IPointQuad)bounds);
            }
            NxAU borderColor;
            if (focused) {
                borderColor = avcn().gCiH();
            } else if (hovered) {
                borderColor = isMainToolbar ? avcn().UCeT() : avcn().ECib();
            } else {
                borderColor = isMainToolbar ? avcn().pCeB() : avcn().qCiy();
            }
            global::Strokes.StrokePen borderPen = borderColor.lm7n(1);
            if (!isIconSelectList && !((yvk)control).vvZu() && (((yvk)control).qvlY() != ControlContext.PublishDialog || hovered)) {
                if (focused) {
                    (canvas as jx7C).tCym(avcn().TextBoxActiveBackgroundColor.Pm7S(), bounds);
                } else if (!isMainToolbar) {
                    (canvas as jx7C).tCym((enabled ? avcn().qCiy() : avcn().pCix()).Pm7S(), bounds);
                }
                if (((yvk)control).qvlY() != ControlContext.PublishDialog) {
                    (canvas as jx7C).tCyd(borderPen, clipRect);
                }
            }
            if (((yvk)control).vvZu()) {
                return;
            }
            UxuM iconSize = new UxuM(pvUR, 3d);
            double iconTop = bounds.fWya() - 2;
            int iconMargin = G2e.a2K.OvRU(((yvk)control).mvlp()) && ((yvk)control).qvlY() != ControlContext.PublishDialog ? 15 : 8;
            double iconLeft = bounds.Width - iconSize.Width - 1 - iconMargin;
            Qxqy iconRect = new Qxqy(iconLeft, iconTop, iconSize);
            Oveb(canvas, iconRect, ((yvk)control).qvlY(), enabled, false, pressed && ((yvk)control).qvlY() != ControlContext.IconSelectList, isIconSelectList);
        }

        public static void SvcO(object canvas, object control, bool suppressSelectedFill = false, bool reserved = false, bool drawSeparator = false, double padLeft = 3) {
            Qxqy bounds = ((yvk)control).tvZw();
            PathData clipRect = PathData.FromRoundedRectangle((object)(bounds + new Qxqy(-1, 0, 2, 0)), new System.Nullable<SxQx>(new SxQx(1)), BoxModel.BorderBox, 0);
            ControlState state = ((yvk)control).State;
            bool enabled = G2e.a2K.Uvix(state)==false;
            bool plainState = enabled && !(G2e.a2K.GviO(state) && G2e.a2K.bvii(state));
            bool highlightState = enabled && G2e.a2K.GviO(state) && G2e.a2K.bvii(state) && !suppressSelectedFill;
            yxAb.GxAR backColor;
            if (enabled) {
                backColor = ((yvk)control).wvZM() ?? new MxAy(avcn().bCeC());
            } else {
                backColor = avcn().KvQS(avcn().bCeC()).Pm7S();
            }
            if (!((yvk)control).vvZu() || (((yvk)control).NvZa() && (plainState || highlightState))) {
                (canvas as jx7C).gCy3(backColor, clipRect);
            }
            if (drawSeparator) {
                vxqL lineStart = ((yvk)control).tvZw().wChI() + new vxqL(0, 1);
                vxqL lineEnd = ((yvk)control).tvZw().LChf() - new vxqL(0, 1);
                (canvas as jx7C).oCyy(avcn().SoftContrastUiColor.lm7n(1), lineStart, lineEnd);
            }
            if (string.IsNullOrEmpty(((yvk)control).Text)) {
                return;
            }
            gxAJ font = new gxAJ(Current.Evcr(), Current.lvNM());
            font.Italic = ((yvk)control).Gvlj().Italic;
            VxAv sFlagsBx = new VxAv(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            sFlagsBx.HorizontalAlignment = AxStringAlignment.Near;
            sFlagsBx.VerticalAlignment = AxStringAlignment.Center;
            sFlagsBx.Trimming = AxStringTrimming.EllipsisCharacter;
            Qxqy textRect = new Qxqy(bounds.Left + padLeft, bounds.Top, bounds.Width - 6, bounds.Height);
            (canvas as jx7C).fCxL(((yvk)control).Text, font, (enabled ? avcn().PrimaryTextColor : avcn().DisabledTextColor).Pm7S(), textRect, sFlagsBx);
        }

        public static void PvcR(object canvas, object control, object font, bool suppressSelectedFill = false, bool reserved = false, global::Quaratia.RectD padding = default) {
            Qxqy bounds = ((yvk)control).tvZw();
            PathData clipRect = PathData.FromRoundedRectangle((object)bounds, new System.Nullable<SxQx>(SxQx.Zero), BoxModel.BorderBox, 0);
            ControlState state = ((yvk)control).State;
            bool enabled = G2e.a2K.Uvix(state)==false;
            bool singleHighlight = enabled && ((G2e.a2K.GviO(state) && !G2e.a2K.bvii(state)) || (G2e.a2K.bvii(state) && !G2e.a2K.GviO(state)));
            bool hoverSelected = enabled && G2e.a2K.GviO(state) && G2e.a2K.bvii(state) && !suppressSelectedFill;
            yxAb.GxAR backColor = !enabled ? avcn().HCiA().Pm7S() : (((yvk)control).wvZM() ?? new MxAy(avcn().aCeP()));
            if (!((yvk)control).vvZu() || (((yvk)control).NvZa() && (singleHighlight || hoverSelected))) {
                (canvas as jx7C).gCy3(backColor, clipRect);
            }
            if (string.IsNullOrEmpty(((yvk)control).Text)==false) {
                VxAv sFlagsBx = new VxAv(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
                sFlagsBx.HorizontalAlignment = AxStringAlignment.Center;
                sFlagsBx.VerticalAlignment = AxStringAlignment.Center;
                sFlagsBx.Trimming = AxStringTrimming.EllipsisCharacter;
                Qxqy textRect = bounds - padding;
                (canvas as jx7C).fCxL(((yvk)control).Text, (gxAJ)font, avcn().HCeM().Pm7S(), textRect, sFlagsBx);
            }
        }

        public static void Yvcx(object canvas, object control) {
            PathData clipRect = PathData.FromRoundedRectangle((object)(((yvk)control).tvZw()), new System.Nullable<global::Quaratia.RectD>(global::Quaratia.RectD.Zero), Quaratia.Platform.BoxModel.BorderBox, 0);
            Quaratia.Platform.ControlState state = ((yvk)control).State;
            bool enabled = G2e.a2K.Uvix(state)==false;
            bool hovered = enabled && G2e.a2K.GviO(state);
            yxAb.GxAR backColor;
            if (enabled) {
                backColor = ((yvk)control).wvZM() ?? avcn().fCe2().Pm7S();
            } else {
                backColor = avcn().HCiA().Pm7S();
            }
            if (((yvk)control).vvZu()==false || (((yvk)control).NvZa() && hovered)) {
                (canvas as global::Ix7j.jx7C).gCy3(backColor, clipRect);
            }
            vxqL lineStart = ((yvk)control).tvZw().LChf().Offset(0, -1);
            vxqL lineEnd = ((yvk)control).tvZw().QChL().Offset(0, -1);
            (canvas as jx7C).oCyy(avcn().zCe6().lm7n(1), lineStart, lineEnd);
        }
    }
}
