namespace fxi1
{
    /// <summary>
    /// Base of a polling message loop that wraps an object, with filter hooks that subclasses
    /// override (build A's wLVB.ILVi over CLVs.sLVF, build B's srmH.ormU over trmZ.brmB).
    /// </summary>
    public abstract class bxi5
    {
        /// <summary>The wrapped object.</summary>
        protected object wrapped;

        protected bxi5(object wrapped)
        {
            VxDz.txDm.oWct5B();
            this.wrapped = wrapped;
        }

        /// <summary>Runs the message loop; gives its result.</summary>
        public abstract int uCbq();

        /// <summary>Returning false drops the message before translation and dispatch.</summary>
        protected virtual bool xCb0(ref UxKR.qxK6 message) => true;

        /// <summary>Returning false skips dispatch only; translation has already happened.</summary>
        protected virtual bool iCbW(ref UxKR.qxK6 message) => true;

        /// <summary>Runs after every message that passed the first filter, dispatched or not.</summary>
        protected virtual void eCbg(ref UxKR.qxK6 message)
        {
        }
    }
}
