/*
 * Base class for inline editors. hcCW builds the control through PLkR, installs it in the diagram
 * editor's qci4 host, and positions it through bLk6. Each host change event then either
 * repositions the control while the host is visible or commits and tears it down.
 */
namespace acC0
{
    public abstract class lcCn<TEditor>
        where TEditor : oU7I.AU7V
    {
	private readonly Lc1K.Mc1u diagramEditor;
	protected TEditor XcCa;
	protected abstract void kLkc();
	protected abstract TEditor PLkR();
	internal abstract void bLk6();
	protected Lc1K.Mc1u DiagramEditor
	{
	    get
	    {
		return diagramEditor;
	    }
	}

	protected MU4H.IU49 AcCu()
	{
	    return DiagramEditor.qci4;
	}

	public lcCn(Lc1K.Mc1u editor)
	{
	    dLvA.DLvO.MTTr();
	    diagramEditor = editor;
	}
	public MU4H.IU49 hcCW()
	{
	    AcCu().Visible = false;
	    XcCa = PLkR();
	    AcCu().CU4Q((XUkp.FUk2)(object)XcCa);
	    AcCu().eO9K().Add(new System.EventHandler(OnEditorHostChanged), false);
	    bLk6();
	    return AcCu();
	}

	private void OnEditorHostChanged(object sender, System.EventArgs e)
	{
	    if (AcCu().Visible)
	    {
		aLkP();
	    }
	    else
	    {
		zcCZ();
	    }
	}

	protected void zcCZ()
	{
	    // kLkc runs first because it still reads the control in XcCa, which is cleared at the end.
	    kLkc();
	    AcCu().ROjr(
		    new System.EventHandler(OnEditorHostChanged));
	    AcCu().CU4Q(null);
	    XcCa = default(TEditor);
	}

	protected virtual void aLkP()
	{
	    bLk6();
	}
    }
}
