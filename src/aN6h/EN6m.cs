/*
 * Overrides BLK1 to return a new gN6o whose Rgc0 value is fNDg().Sus(), cast to kgYV.
 */
namespace aN6h
{
    public class EN6m : qgcH.dgcs<sgYI.kgYV>
    {
        protected override kgcm.lgct<sgYI.kgYV> BLK1(qsM.MsA client)
        {
            dN6Q.gN6o result = new dN6Q.gN6o();
            result.Rgc0((sgYI.kgYV)(object)fNDg().Sus());
            return result;
        }
    }
}
