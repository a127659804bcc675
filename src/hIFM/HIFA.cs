namespace hIFM
{
    /// <summary>
    /// Base of the message classes; it holds the message text, which stays null unless a subclass
    /// sets it.
    /// </summary>
    public abstract class HIFA
    {
        protected string pIFE;
    }
}
