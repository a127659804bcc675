/*
 * Subclass of hOX.TOf that returns the fixed values 1, 1, 12 and 15 from its four overrides, and
 * loads fonts into the shared font manager when it is constructed.
 */
namespace hrTs
{
    public class qrTP : hOX.TOf
    {
        [System.Runtime.CompilerServices.SpecialName]
        public override double QF7R()
        {
            return 1d;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override double MF7V()
        {
            return 1d;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override double yF7S()
        {
            return 12d;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override double XF7x()
        {
            return 15d;
        }
        public qrTP(OO6.OOH owner) : base(owner)
        {
            // SrTM.JIIr must have run first, because until then JIIc returns null.
            urTp.SrTM.JIIc().LoadFontsFromDirectory(owner.CFRU().VFsQ());
        }
    }
}
