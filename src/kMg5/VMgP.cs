namespace kMg5
{
    /// <summary>
    /// Base of the fill styles (image fill, render style). It holds no settings of its own, so two
    /// fills count as the same here when they are of the same kind.
    /// </summary>
    public abstract class VMgP
    {
        protected bool YMg4(VMgP other)
        {
            return other != null && other.GetType() == GetType();
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        protected VMgP()
        {
        }

        protected VMgP(VMgP other)
        {
        }
    }
}
