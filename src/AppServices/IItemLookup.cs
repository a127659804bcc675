/*
 * Declares lookup of a G1Ch.m1Cm item by its Guid.
 */
using System;

namespace AppServices {
    public interface IItemLookup
    {
        G1Ch.m1Cm Find(Guid id);
    }
}
