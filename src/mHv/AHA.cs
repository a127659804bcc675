namespace mHv
{
    public delegate bool AHA<in T1, in T2>(T1 first, T2 second);
}
