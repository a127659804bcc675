/*
 * Snapshot base holding the object it was taken from; subclasses restore that object in Apply.
 */
using Lraj;
using MryA;
using tLR;

namespace qLL
{
    public abstract class yLD<uLt> : hLY where uLt : pryg
    {
        protected readonly uLt xqr3;
        public abstract void Apply();
        protected yLD(uLt hLF) { eraw.uYtZJ6(); xqr3 = hLF; }
    }
}
