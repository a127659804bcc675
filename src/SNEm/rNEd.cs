/*
 * Builds a settings panel with a label and a single Xl8 value control. Whenever Configuration is
 * assigned, value.R1L6() is loaded into the control through Aa9.
 */
using AIVB;
using Quaratia.Platform;
using BAW8;
using CNUY;
using dLvA;
using GNG2;
using hlJ;
using hOM0;
using L1LY;
using lLQ0;
using nUd5;
using vUEa;

namespace SNEm
{
    public class rNEd : qNGJ
    {
        private Xl8 _valueControl;

        public rNEd()
        {
            DLvO.MTTr();
            var rows = new wOMe(true);
            rows.IOM4(lNUB.pNU6);
            var label = new yUdP("");
            label.Text = sIVi.UIVh(ELQe.ULf1(156054));

            // RO9Q receives 250 and EO9n receives 163, and Taj sets the Small size. These fixed
            // values are applied once, before any configuration is loaded.
            _valueControl = new Xl8();
            _valueControl.RO9Q(250);
            _valueControl.EO9n(163);
            _valueControl.zOsc(true);
            _valueControl.Taj(Quaratia.Platform.ControlSize.Small);
            var valueHost = new vUEa.oUEl();
            valueHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            valueHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            valueHost.Content = _valueControl;
            rows.WOFX(label, valueHost);
            var container = new vUEa.oUEl();
            container.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            container.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            // Uses the same container setup as the other panels: the shared lNUB.hNUR padding
            // adjusted by -5 in the first component.
            container.Padding = lNUB.hNUR + new BoundingBox(-5, 0, 0, 0);
            container.Content = rows;
            Content = container;
        }

        public override R1LB Configuration
        {
            set
            {
                // The base setter runs first, and only R1L6() is read from the new value.
                base.Configuration = value;
                _valueControl.Aa9(value.R1L6());
            }
        }
    }
}
