namespace aFI
{
    /// <summary>
    /// Text that is made of runs: all of them, and the first one.
    /// </summary>
    public interface iF9
    {
        System.Collections.Generic.IEnumerable<U5V.I5K> OFkl();

        U5V.I5K SFk9();
    }
}
