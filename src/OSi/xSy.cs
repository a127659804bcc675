namespace OSi
{
    public class xSy : uSF.InteractionState
    {
        public xSy(PM6.RMZ editor) : base(editor)
        {
        }
    }
}
