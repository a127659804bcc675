namespace M0m
{
    public class A0p : P09.T0R
    {
    }
}
