namespace LxL0
{
    /// <summary>
    /// Something in a window's panel tree that can hold the keyboard focus (build C).
    /// </summary>
    public interface kxLt
    {
        /// <summary>Called when it has received the focus.</summary>
        void kCHZ();

        /// <summary>Whether it lets the focus go to something else.</summary>
        bool QCHu();
    }
}
