using System.Collections.Generic;
using System.Linq;

namespace bAO
{
    /// <summary>
    /// A toolbar item holding one button for each of a few commands side by side, with the item's
    /// label under them: the main toolbar's cut, copy and paste group (MHD.NHe.ClipboardButtons;
    /// build B's twin gK2.RKC is declared nowhere). The buttons are laid out as the insert group
    /// lays out its buttons (CAo.hAY), and in the overflow menu the item stands for its buttons.
    /// </summary>
    public class nA0 : eAF.LabeledToolbarItem
    {
        private readonly List<uAE.NAh> buttons;

        public nA0(string name, bool showLabel, jxTc.fxTB[] commands)
            : base(name, name, showLabel, false)
        {
            VxDz.txDm.oWct5B();
            buttons = new List<uAE.NAh>();
            foreach (jxTc.fxTB command in commands)
            {
                // Each button highlights on hover and has no label of its own; the item's label
                // names the whole group.
                buttons.Add(new uAE.NAh(command, true, false, false, null, 4d));
            }
            Content = CreateGroup(new GnV.JnP[]
            {
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Center)
                {
                    Content = new VnM.jni(false, 0d, false, buttons)
                },
                GetLabel()
            });
        }

        public override IEnumerable<uAE.NAh> GetExtraControls()
        {
            return buttons.SelectMany(button => button.GetExtraControls());
        }
    }
}
