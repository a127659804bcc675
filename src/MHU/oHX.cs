/*
 * An abstract grid control that places an image button beside a content control (ECp) and links
 * their hover and paint behaviour. The constructor wraps the image in buttonLayout inside
 * buttonHost, lets the subclass define tracks through zCMS, applies spacing and then adds both
 * controls. Mouse entry over an active control reaches bCMa, which forwards entry to the content
 * and applies the two hover transforms to the image; jCMY removes them, and leaving the button
 * host calls jCMY on both this control and the content. The image is drawn greyed whenever the
 * content is inactive.
 */
using System;
using Quaratia.Platform;
using bxT8;
using C20;
using UxuM = global::Quaratia.SizeD;
using global::MelsaVan.Models.Grid;
using GnV;
using Ix7j;
using ox7b;
using PxAo;
using QvZ;
using SxQx = global::Quaratia.RectD;
using rvy;
using Tto;
using zxA9 = global::Strokes.StrokePen;
using VxDz;
using yxAb;
namespace MHU;
public abstract class oHX : GridTrackSizeList
{
	protected JnP ECp;

	private readonly JnPProvider buttonHost;

	private readonly JnP buttonLayout;

	private readonly IImage button;

	private Func<zxA9, zxA9> primaryHoverTransform;

	private Func<GxAR, GxAR> secondaryHoverTransform;

	protected abstract void zCMS();

	protected oHX(IImage button, JnP content, double spacing)
	{
		txDm.oWct5B();
		ECp = content;
		this.button = button;
		JnP layout = new JnP();
		layout.MinimumSize = button.Size;
		buttonLayout = layout;
		buttonLayout.KeyPress += new EventHandler<pvb>(OnButtonPaint);
		JnPProvider host = new JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(SxQx));
		host.VerticalAlignment = LayoutAlignment.Center;
		host.HorizontalAlignment = LayoutAlignment.Fit;
		host.Content = buttonLayout;
		buttonHost = host;
		// zCMS is a virtual call from the base constructor, so an override runs before the derived
		// constructor's body and must not depend on fields assigned there.
		zCMS();
		cshi(spacing);
		buttonHost.osDP(new EventHandler<a2t>(WCM5));
		buttonHost.MouseLeave += new EventHandler(ECMF);
		// The button host is passed before the content in the array.
		AddControls(new JnP[2] { buttonHost, ECp });
	}

	protected virtual void WCM5(object sender, a2t e)
	{
		UCMD(e);
	}

	/// <summary>
	/// Leaving the button host resets hover on this control and separately on the content.
	/// </summary>
	protected virtual void ECMF(object sender, EventArgs e)
	{
		jCMY(e);
		ECp.jCMY(e);
	}

	public SxQx OC9()
	{
		return ECp.Margin;
	}

	public void tCH(SxQx value)
	{
		ECp.Margin = value;
	}

	protected SxQx GCV()
	{
		return buttonHost.Padding;
	}

	protected void sC2(SxQx value)
	{
		buttonHost.Padding = value;
	}

	protected UxuM yC5()
	{
		return button.Size;
	}

	public override void OnMouseEnter(Sv4 e)
	{
		base.OnMouseEnter(e);
		// Inactive controls still run the base handling but get no hover effect.
		if (IsEffectivelyActive())
		{
			bCMa(e);
		}
	}

	public override void QCMc(Sv4 e)
	{
		base.QCMc(e);
		if (IsEffectivelyActive())
		{
			bCMa(e);
		}
	}

	protected virtual void bCMa(Sv4 e)
	{
		ECp.OnMouseEnter(e);
		ECp.Invalidate(false, false);
		ApplyHoverTransforms();
	}

	public override void jCMY(EventArgs e)
	{
		base.jCMY(e);
		ClearHoverTransforms();
	}

	/// <summary>
	/// The setter pushes the cursor to the content, the button layout and its host, so the same
	/// cursor shows over every part; the getter reads only this control.
	/// </summary>
	public override rxTa Cursor
	{
		get
		{
			return base.Cursor;
		}
		set
		{
			base.Cursor = value;
			ECp.Cursor = value;
			buttonLayout.Cursor = value;
			buttonHost.Cursor = value;
		}
	}

	private void ApplyHoverTransforms()
	{
		// Hover transforms apply only when the image is an FxAY; any other image type gets no
		// hover change.
		if (GetHoverTarget() != null)
		{
			// The secondary transform goes to tmej and the primary to dmcw; nulls in either field
			// are passed through unchanged.
			GetHoverTarget().tmej(nCY());
			GetHoverTarget().dmcw(sCS());
			buttonLayout.Invalidate(false, false);
		}
	}

	private void ClearHoverTransforms()
	{
		if (GetHoverTarget() != null)
		{
			// Passing null to both clears whatever ApplyHoverTransforms set.
			GetHoverTarget().tmej(null);
			GetHoverTarget().dmcw(null);
			buttonLayout.Invalidate(false, false);
		}
	}

	private FxAY GetHoverTarget()
	{
		return (object)button as FxAY;
	}

	public Func<zxA9, zxA9> sCS()
	{
		return primaryHoverTransform;
	}

	public void JCn(Func<zxA9, zxA9> value)
	{
		primaryHoverTransform = value;
	}

	public Func<GxAR, GxAR> nCY()
	{
		return secondaryHoverTransform;
	}

	public void OC6(Func<GxAR, GxAR> value)
	{
		secondaryHoverTransform = value;
	}

	private void OnButtonPaint(object sender, pvb e)
	{
		jx7C graphics = e.uvkq();
		ButtonRenderState state = ButtonRenderState.Normal;
		// The disabled flag follows the content's state, not this control's, so disabling the
		// content greys the image.
		if (!ECp.IsEffectivelyActive())
		{
			state |= ButtonRenderState.Disabled;
		}
		norratra.HtN.Cveo(graphics, button, buttonLayout.ClientRectangle, state);
	}
}
