namespace uqp8
{
    public abstract partial class kqp4
    {
        private static bool isPending;

        /// <summary>
        /// Starts a new scope stack holding a for the life of the returned object. Only one can be
        /// open at a time: while one is, this returns null; disposing it pops the scope and ends it.
        /// </summary>
        public static YVS5.dVSP pqpJ(object a)
        {
            if (isPending)
            {
                return null;
            }
            isPending = true;
            Hqp2((wqp6.OqpR)a);
            return new YVS5.dVSP(() =>
            {
                kqzg();
                isPending = false;
            });
        }
    }
}
