namespace axu6
{
    /// <summary>
    /// Build C's base of the fill styles (image fill, render style; build A's kMg5.VMgP). It holds no
    /// settings of its own, so two fills count as the same here when they are of the same kind.
    /// </summary>
    public abstract class XxuZ
    {
        protected bool oWBU(XxuZ other)
        {
            return other != null && other.GetType() == GetType();
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }

        protected XxuZ()
        {
        }

        protected XxuZ(XxuZ other)
        {
        }
    }
}
