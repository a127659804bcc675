/*
 * Provides two constructors that pass the orientation (vertical by default), spacing, stretch flag
 * and child controls unchanged to the base class. One takes the children as a params array and the
 * other as an optional sequence.
 */
using System.Collections.Generic;
using Quaratia.Platform.WindowlessControls;
using Control = Qw3.kwG;

namespace MelsaVan
{
    public class ControlStackPanel : yw0.gwm<Control>
    {
        public ControlStackPanel(bool vertical = true, double spacing = 0d, bool stretch = true, params Control[] controls)
            : base(vertical, spacing, stretch, controls)
        {
        }

        public ControlStackPanel(bool vertical = true, double spacing = 0d, bool stretch = true, IEnumerable<Control> controls = null)
            : base(vertical, spacing, stretch, controls)
        {
        }
    }
}
