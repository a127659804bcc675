/*
 * Pairs an image with a link-style text control through the oHX base, which hosts the image and
 * uses the link as its content; the size accessors and the hover-reset call are forwarded to that
 * link.
 */
using System;
using Quaratia.Platform;
using Eff;
using MHU;
using MelsaVan.Models.Grid;
namespace IH5;
public class vHg : oHX
{
	private wfO Link => (wfO)(object)ECp;

	protected override void zCMS()
	{
		// One fitted track in the first list, and a fitted track followed by a OneProportion track
		// in the second, so the link's track differs from the image's.
		nshJ(new GridTrackSize[1] { GridTrackSize.Fit });
		Oshq(new GridTrackSize[2]
		{
			GridTrackSize.Fit,
			GridTrackSize.OneProportion
		});
	}

	/// <summary>
	/// An icon followed by a link that shows the text; spacing separates the two.
	/// </summary>
	public vHg(ox7b.IImage image, string text, double spacing)
		: base(image, CreateLink(text), spacing)
	{
		VxDz.txDm.oWct5B();
	}

	private static wfO CreateLink(object text)
	{
		wfO link = new wfO();
		link.Text = (string)text;
		link.Link = true;
		return link;
	}

	public ControlSize hbh()
	{
		return Link.gsGy();
	}

	public void ebM(ControlSize value)
	{
		Link.WsGT(value);
	}

	public override void jCMY(EventArgs e)
	{
		base.jCMY(e);
		Link.jCMY(e);
	}
}
