/*
 * Moves the overview grid with full movement freedom, passing the grid's current dynamic panel to
 * the editor's NGXV before each base move.
 */
using wQl;

namespace SB1;

public class KBc : d0w.o0W
{
    readonly dBL.zBt overview;

    public KBc(sQP.HQ4 editor, dBL.zBt overViewPanel) : base(editor, overViewPanel)
    {
        this.overview = overViewPanel;
        this.SF8B(Quaratia.Platform.MovementFreedom.All);
    }

    public override void EFjY(double diffX, double diffY, irxv.srxh r)
    {
        this.Editor.NGXV(this.overview.cOdb());
        base.EFjY(diffX, diffY, r);
    }
}
