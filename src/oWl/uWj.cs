/*
 * Specializes the button group for plain MWO buttons through three constructors and a factory. The
 * size and plain overloads leave active tracking off, and the maxWidth overload turns it on. NYAz
 * builds one Regular, Panel-context button per string and returns a group with proportional
 * columns, active tracking on, every button styled, and primaryFlag set.
 */
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using FHt;
using GridSizing;
using hwr;
using P57;
using Q7D;
using sWC;

namespace oWl
{
    public class uWj : vWz<MWO>
    {
        public uWj(ControlSize size, bool sizeToContent = true, params MWO[] buttons)
            : base(buttons, size, false, sizeToContent, double.MinValue, 0.0)
        {
        }

        public uWj(bool sizeToContent = true, params MWO[] buttons)
            : base(buttons, ControlSize.Regular, false, sizeToContent, double.MinValue, 0.0)
        {
        }
        
        public uWj(double maxWidth, bool sizeToContent = true, params MWO[] buttons)
            : base(buttons, ControlSize.Regular, true, sizeToContent, maxWidth, 0.0)
        {
        }

        public static uWj NYAz(params string[] buttonsText)
        {
            List<MWO> items = new List<MWO>();
            for (int i = 0; i < buttonsText.Length; i++)
            {
                string text = buttonsText[i];
                items.Add(new MWO(text, ControlSize.Regular, false, true, ControlContext.Panel));
            }
            // Passing sizeToContent false makes RY6I use Proportional sizes, with the default
            // maxWidth of double.MinValue as their second argument.
            uWj buttonGroup = new uWj(ControlSize.Regular, false, items.ToArray());
            // KY6v is set after construction, so it is still false while the constructor runs
            // RY6I.
            buttonGroup.KY6v = true;
            buttonGroup.UY6h("Button_Style_WidgetBottomPipe");
            buttonGroup.xY6Q(true);
            return buttonGroup;
        }
    }
}
