/*
 * A text control that owns a popup placed 5 units below its height at construction. Unlike GHr it
 * has no non-toggle branch: an active click and MCMt both only go through ClosePopupIfOpen, which
 * registers the popup when Isx0 reports true.
 */
using Quaratia.Platform;
using C20;
using QvZ;
using THY;
using vxqL = global::Geometry.Vector2D;
using VxDz;
using yfM;
namespace xHV;
public class oHP : tfi
{
	private readonly HHF popup;

	public HHF tbx()
	{
		return popup;
	}

	public oHP(string text, HHF popup, ControlSize size = ControlSize.Micro, ControlContext context = ControlContext.Panel, string toolTip = "")
		: base(text)
	{
		txDm.oWct5B();
		WsGT(size);
		msQ7(context);
		ToolTip = toolTip;
		this.popup = popup;
		tbx().qsxc(this);
		tbx().ssxQ(new vxqL(0.0, Height + 5.0));
		tbx().esxF(false);
	}

	protected override void UCMD(a2t e)
	{
		if (IsEffectivelyActive())
		{
			ClosePopupIfOpen();
		}
		base.UCMD(e);
	}

	private void ClosePopupIfOpen()
	{
		if (tbx().Isx0())
		{
			Register(tbx());
		}
	}

	protected override void MCMt(Sv4 e)
	{
		ClosePopupIfOpen();
		base.MCMt(e);
	}
}
