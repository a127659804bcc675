using System;

namespace yUsK
{
    /// <summary>
    /// Data of a change of the stored logins: the index of the changed login, or null when the
    /// whole list changed. Build C's twin is Qvm.Rvw.
    /// </summary>
    public class uUsu : EventArgs
    {
        private readonly int? value;

        public uUsu(int? value = null)
        {
            this.value = value;
        }

        public int? vUsl() => value;
    }
}
