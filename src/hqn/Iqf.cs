using System.Collections.Generic;
using Quaratia.Platform.Controls;
using Wgh;
using Eff;
using VnM;
using Qf6;
using ngR;
using dxd7;
using XxxR;
using Xxsz;

namespace hqn {
    public partial class Iqf : jni {
        public readonly wfO Ft3O;
       
    /// <summary>
    /// The small style menu button that sits right of a base style box (readable twin:
    /// StyleMenuButton.Create; build A's Yrdj.krdT.Srdb): a picture button of the given control
    /// size that runs onClick when pressed (the property panels open the style manager from it).
    /// showBorder draws the button's border. The icon is the style pane's.
    /// </summary>
    public static wfO Jt34(Quaratia.Platform.ControlSize size, System.EventHandler<C20.a2t> onClick, bool showBorder) {
      wfO button = new wfO(uvO.Hv0.style_pane, global::Quaratia.SizeD.Zero, false, showBorder, null);
      button.WsGT(size);
      button.osDP(onClick);
      return button;
    }

    /// <summary>
    /// Both the style picker list and the Ft3O control always receive the same enabled value, so
    /// they switch on and off together.
    /// </summary>
    public void Update(QfZ selectList, jxx6 customStyle, Capabilities capabilities, Producer<List<PropertyValue>> newProps) {
      bool enabled;
      if (!Quaratia.Platform.Controls.CapabilitiesHelper.StyleName(capabilities) || pxsC.gxsT.op_Equality(customStyle, null)) {
        enabled = false;
      } else if (fxsm.lmmY(customStyle)) {
        enabled = IsEffectivelyActive();
      } else {
        // newProps is invoked only on this branch, so its pending properties decide the outcome
        // only when a style is chosen and fxsm.lmmY rejects it.
        enabled = IsEffectivelyActive() && zgc.PTqx<PropertyValue>(newProps.Invoke());
      }
      selectList.as3s(enabled);
      Ft3O.SetActive(enabled);
    }
  }
}
