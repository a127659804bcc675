namespace HxxX
{
    public class lxxp : XxxR.jxx6
    {
    }
}
