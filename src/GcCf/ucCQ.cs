/*
 * Edits a panel state's name in place. PLkR builds a styled text box that starts with the button's
 * state name fully selected. bLk6 places the box over the button, scaled by zoom. aLkP hides the
 * button, and kLkc shows it again and submits the typed name as a document edit.
 */
namespace GcCf
{
    public class ucCQ
        : acC0.lcCn<xU7g.jU7r>
    {
	private readonly zcCs.ccCF stateButton;
	protected override xU7g.jU7r PLkR()
	{
	    var textBox = B12G
		.C123
		.O127()
		.ALpy<xU7g.jU7r>(
			false
			, lLQ0.ELQe.ULf1(203582)
			, true);

	    textBox.iLz7(false, false, true, true);
	    textBox.Font = zcCs.ccCF.Font;
	    textBox.wLz6(gUig
		    .yUir
		    .zUBD()
		    .DefaultTextColor);
	    textBox.bLzT(gUig
		    .yUir
		    .zUBD()
		    .RichTextBoxBackgroundColor);
	    textBox.Capabilities = Quaratia
		    .Platform
		    .Controls
		    .Capabilities.None;

	    textBox.Text = stateButton.mcCi().Name;
	    textBox.SelectAll();
	    textBox.VLzJ();
	    textBox.ELz5(true);
	    return textBox;
	}

	internal override void bLk6()
	{
	    global::Geometry.Rect buttonBounds = stateButton.wclE();
	    // The width comes from McCT, so for the current state the box stretches toward the toolbar
	    // instead of matching the button.
	    global::Geometry.Rect editorBounds = new global::Geometry.Rect(buttonBounds.X, buttonBounds.Y,
		    stateButton.McCT());
	    double zoom = DiagramEditor.Zoom;
	    editorBounds = editorBounds * zoom;
	    AcCu().JO9W(
		editorBounds - Lc1K.Mc1u.CanvasOrigin * zoom);
	}
	protected override void aLkP()
	{
	    base.aLkP();
	    stateButton.Visible = false;
	}

	protected override void kLkc()
	{
	    stateButton.Visible = true;
	    string name = XcCa.Text;
	    R1w1.D1wy edit = Quaratia.DocumentModel.Objects
		    .DynamicPanelStatesEdit
		    .Ry7s(stateButton.mcCi().State, name);
	    // A null edit means nothing is applied, though the button has already been made visible
	    // again.
	    if (edit != null)
	    {
		DiagramEditor.ycM1(edit, false);
	    }
	}
	public ucCQ(Lc1K.Mc1u editor
	    , zcCs.ccCF button) : base(editor)
	{
	    dLvA.DLvO.MTTr();

	    stateButton = button;
	}
    }
}
