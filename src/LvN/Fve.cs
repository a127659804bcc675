/*
 * Import page that keeps all of Ihl's defaults: the pages view and the SelectMasters step.
 */
using Ehz;
using ihC;

namespace LvN
{
    internal class Fve : Ihl
    {
        public Fve(rhO importState)
            : base(importState)
        {
        }
    }
}
