/*
 * A button control showing an image that owns a popup, attaching itself to the popup and
 * offsetting it 5 units below its own height. When the control is active, a click in toggle mode
 * goes through ClosePopupIfOpen, while otherwise the click is passed to the popup's Pb1; MCMt also
 * calls ClosePopupIfOpen before its base handling.
 */
using Quaratia.Platform;
using C20;
using Eff;
using ox7b;
using QvZ;
using THY;
using vxqL = global::Geometry.Vector2D;
using VxDz;
namespace aHl;
public class GHr : wfO
{
	private readonly HHF popup;

	private readonly bool isToggle;

	public HHF obu()
	{
		return popup;
	}

	public GHr(IImage image, HHF popup, ControlSize size = ControlSize.Regular, ControlContext context = ControlContext.Panel, string toolTip = "", bool isToggle = false, bool isLink = true)
	{
		txDm.oWct5B();
		xsGS(isToggle);
		this.isToggle = isToggle;
		RsGe(true);
		vxqL padding;
		// Only the Mini size shifts the second padding component by -1; every other size uses zero
		// padding.
		if (size != ControlSize.Mini)
		{
			padding = new vxqL(0.0, 0.0);
		}
		else
		{
			padding = new vxqL(0.0, -1.0);
		}
		esQd(padding);
		WsGT(size);
		msQ7(context);
		Image = image;
		ToolTip = toolTip;
		esGr(isLink);
		this.popup = popup;
		obu().qsxc(this);
		// Height is read after the size, image and link style are set, so the offset reflects the
		// height at that point.
		obu().ssxQ(new vxqL(0.0, Height + 5.0));
		obu().esxF(false);
	}

	protected override void UCMD(a2t e)
	{
		if (IsEffectivelyActive())
		{
			if (isToggle)
			{
				ClosePopupIfOpen();
			}
			else
			{
				obu().Pb1(e);
			}
		}
		base.UCMD(e);
	}

	private void ClosePopupIfOpen()
	{
		// The popup is passed to Register only when Isx0 reports true; otherwise nothing happens.
		if (obu().Isx0())
		{
			Register(obu());
		}
	}

	protected override void MCMt(Sv4 e)
	{
		ClosePopupIfOpen();
		base.MCMt(e);
	}
}
