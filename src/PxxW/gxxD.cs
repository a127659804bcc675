namespace PxxW
{
    /// <summary>
    /// A text style (build C; build A's iO8F.FilledTextStyle): a widget style that text runs and
    /// paragraphs take their formatting from.
    /// </summary>
    public class gxxD : HxxX.lxxp, txxe.IMaster
    {
        public gxxD(string name, bool isDefault = false)
            : base(null, name, isDefault)
        {
        }
    }
}
