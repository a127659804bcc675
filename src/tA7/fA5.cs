/*
 * Event arguments that carry one k9T path, set in the constructor and exposed read-only through
 * Path.
 */
using J9E;
using System;

namespace tA7
{
    public class fA5 : EventArgs
    {
        private readonly k9T path;

        public fA5(k9T path)
        {
            this.path = path;
        }

        public k9T Path
        {
            get
            {
                return this.path;
            }
        }
    }
}
