/*
 * Pairs an image button with a select list held as the oHX content. A selectionChanged flag
 * coordinates the list's two events: a selection change sets it, a text change clears it and
 * refreshes the display. When hover is reset through jCMY, the refresh runs only if no selection
 * change is pending, so a selection made in the list is not immediately undone by a reset. The
 * lCMn override moves focus to the list and calls TsPA on it.
 */
using System;
using MHU;
using ox7b;
using Qf6;
using QvZ;
using SxQx = global::Quaratia.RectD;
using tvx;
using VxDz;
using wxDc;
using MelsaVan.Models.Grid;
namespace THI;
public class jH1 : oHX
{
	private bool selectionChanged;

	private QfZ GetSelectList()
	{
		return (QfZ)(object)ECp;
	}

	public QfZ SelectList => GetSelectList();

	public jH1(IImage button, QfZ selectList, double spacing = 0.0, double cornerRadius = 3.0)
		: base(button, selectList, spacing)
	{
		txDm.oWct5B();
		GetSelectList().Rs1T(true);
		GetSelectList().lskN(false);
		GetSelectList().ws17(new EventHandler<evs>(OnSelectionChanged));
		GetSelectList().Os1F(new EventHandler(OnTextChanged));
		CornerRadius = cornerRadius;
		// The button host gets padding 5 in the first component and 0 in the others.
		sC2(new SxQx(5.0, 0.0, 0.0, 0.0));
	}

	/// <summary>
	/// A new select list with the given caption and entries (none when null) next to the button.
	/// </summary>
	public jH1(IImage button, string text, System.Collections.Generic.IEnumerable<string> items, double spacing = 0.0)
		: this(button, new QfZ(), spacing)
	{
		GetSelectList().Text = text;
		if (items != null)
		{
			GetSelectList().Ms3A(items);
		}
	}

	protected override void zCMS()
	{
		// Unlike vHg, both tracks of the second list are fitted, so the select list keeps its own
		// width.
		nshJ(new GridTrackSize[1] { GridTrackSize.Fit });
		Oshq(new GridTrackSize[2]
		{
			GridTrackSize.Fit,
			GridTrackSize.Fit
		});
	}

	private void OnSelectionChanged(object sender, evs e)
	{
		selectionChanged = true;
	}

	private void OnTextChanged(object sender, EventArgs e)
	{
		// Clearing the flag before refreshing means the next jCMY also refreshes unless another
		// selection change occurs first.
		selectionChanged = false;
		RefreshDisplay(e);
	}

	protected override void bCMa(Sv4 e)
	{
		base.bCMa(e);
		tCsB(FxDB.bJku(31434));
		Invalidate(true, false);
	}

	private void RefreshDisplay(EventArgs e)
	{
		// The list is reset and loses focus before this control and the list are invalidated.
		GetSelectList().jCMY(e);
		GetSelectList().Blur();
		tCsB(FxDB.bJku(31478));
		Invalidate(true, false);
		GetSelectList().Invalidate(false, false);
	}

	public override void jCMY(EventArgs e)
	{
		base.jCMY(e);
		if (!selectionChanged)
		{
			RefreshDisplay(e);
		}
	}

	public override void lCMn(Sv4 e)
	{
		base.lCMn(e);
		GetSelectList().Focus();
		GetSelectList().TsPA();
	}
}
