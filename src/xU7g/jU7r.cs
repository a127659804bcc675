namespace xU7g
{
    /// <summary>
    /// A multi-line text box placed in a host window, made through ALpy; it has everything the
    /// single-line box has.
    /// </summary>
    public interface jU7r : oU7I.AU7V
    {
        void rLzd(bool value);

        void QLzh(bool value);
    }
}
