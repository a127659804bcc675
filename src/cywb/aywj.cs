namespace cywb
{
    public class aywj : wORE.RORG
    {
        public aywj(cOam.GOad package, System.Guid id) : base(package, id)
        {
        }
    }
}
