using tTy;
using OR9;
using c7p;
using P7V;
using Quaratia.Constants;

namespace QQK
{
    public class mQN : mEc.hEL
    {
        public TRR Data
        {
            // Read from the controller on each access, so it is not cached here.
            get
            {
                return this.controller.s7LZ();
            }
        }

        /// <summary>
        /// Each key test compares the whole flag value, so a key with extra or missing modifiers
        /// matches neither branch.
        /// </summary>
        protected internal override void YFvo(y7K e)
        {
            AxKeys key = e.sqFb();
            if (key == (AxKeys.Cancel | AxKeys.U | AxKeys.Control))
            {
                this.controller.O7UK();
            }
            else if (key == (AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control))
                this.controller.h7Uh();
            // The base handler runs for every key, including the two sent to the controller.
            base.YFvo(e);
        }

        protected internal override void lFje(z7M e)
        {
            // The base handler runs before the controller sees the event.
            base.lFje(e);
            this.controller.PYjp(e);
        }

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static mQN GetInstance()
        {
            return instance;
        }

        private readonly Ovz controller;
        private static mQN instance;
    }
}
