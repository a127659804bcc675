/*
 * Implements a grid-based button that tracks a TeamButtonState and holds a round indicator of
 * radius 9 as its second child. Moving State into or out of Operation calls gqpw or Stop on the
 * indicator, and every set ends with WYUT(false, false), as NFd4 also does after its base call.
 * OnPaint passes a.OqSN(), the state, CYQ8(), Text and HGRM's flags to hOX.TOf.lqMb before the
 * base paint, and JFvA skips its base handler while State is Operation.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace Esn
{
    public class Dsx : GridDefinitions.GridDefinition
    {
        private readonly pOC.COO teamIndicator;

        private Quaratia.Platform.WindowlessControls.TeamButtonState state;

        public Dsx()
        {
            qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Star});
            CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star, GridSizing.GridSize.Fit});
            teamIndicator = new pOC.COO{Radius = 9};
            sO9.UIBase tScy = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
            tScy.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
            tScy.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            tScy.Padding = new NrVy.prKz(0, 0, 9, 0);
            tScy.Content = teamIndicator;
            var combine = tScy;
            eYL5(230);
            uYL4(28);
            CornerRadius = 2;
            // The bare kwG takes the first child slot, so the padded indicator wrapper is added as
            // the second child.
            LYU6(new Qw3.kwG[]{new Qw3.kwG(), combine});
        }

        public Quaratia.Platform.WindowlessControls.TeamButtonState State
        {
            get
            {
                return state;
            }
            set
            {
                // Both checks require a real change, so setting the same value again neither stops
                // nor restarts the indicator. Leaving Operation for any other value calls only
                // Stop, and entering it calls only gqpw.
                if (state == Quaratia.Platform.WindowlessControls.TeamButtonState.Operation && state != value)
                    teamIndicator.Stop();
                if (value == Quaratia.Platform.WindowlessControls.TeamButtonState.Operation && state != value)
                    teamIndicator.gqpw();
                state = value;
                WYUT(false, false);
            }
        }

        public override void OnPaint(N7s.v7P a)
        {
            hOX.TOf.lqMb(a.OqSN(), state, CYQ8(), Text, HGRM());
            base.OnPaint(a);
        }

        protected override void JFvA(P57.H55 a)
        {
            if(State == Quaratia.Platform.WindowlessControls.TeamButtonState.Operation) return;
            base.JFvA(a);
        }

        protected override void NFd4(System.EventArgs a)
        {
            base.NFd4(a);
            WYUT(false, false);
        }

        protected Quaratia.Platform.ButtonRenderState HGRM()
        {
            // Starts from Normal and ORs in one flag per true condition. For example, a focused
            // but disabled button gives Normal | Focused | Disabled.
            Quaratia.Platform.ButtonRenderState a = Quaratia.Platform.ButtonRenderState.Normal;
            if(CYhI()) a |= Quaratia.Platform.ButtonRenderState.Focused;
            if(CYQZ()) a |= Quaratia.Platform.ButtonRenderState.Capture;
            if(FYQh()) a |= Quaratia.Platform.ButtonRenderState.MouseOver;
            if(!yYLP()) a |= Quaratia.Platform.ButtonRenderState.Disabled;
            return a;
        }
    }
}
