/*
 * Subclass of LgQv whose constructor hands its ygm0 configuration straight to the base.
 */
using Quaratia.Client.Import;
using iU02;
using TgmW;
using xgQn;
using LgQs;
using wORE;

#pragma warning disable

namespace Ggfq
{
    internal class igfM : LgQv
    {
        public igfM(ygm0 configuration)
          : base(configuration)
        {
        }
    }
}
