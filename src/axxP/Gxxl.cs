/*
 * Abstract base holding an allow-all flag, which stays false until imRQ sets it, and a Guid set
 * created once in the constructor. HmRE returns that same set, so subclasses change it in place.
 */
using System;
using Jr9;

namespace axxP
{
    public abstract class Gxxl
    {
        private bool allowAll;
        private readonly brh<Guid> ids;

        protected Gxxl()
        {
            VxDz.txDm.oWct5B();
            ids = new brh<Guid>();
        }

        public abstract bool BCyK(Sxxh.ixxc target);

        protected bool wmRK()
        {
            return allowAll;
        }

        protected void imRQ(bool value)
        {
            allowAll = value;
        }

        protected brh<Guid> HmRE()
        {
            return ids;
        }
    }
}
