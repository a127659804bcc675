/*
 * Keeps blobs in a hashtable keyed by the Guid that each blob's bORZ() returns; adding a blob
 * whose id is already stored replaces the earlier one, and looking up an unknown id yields null.
 */
using System;
using System.Collections;
using wORE;
using Blob = wORE.RORG;

namespace COue
{
    public class BlobIndex
    {
        readonly Hashtable d;

        public Blob this[Guid id]
        {
            get
            {
                return (Blob)d[id];
            }
        }
        public void Add(Blob obj)
        {
            d[obj.bORZ()] = obj;
        }

        public BlobIndex()
        {
            d = new Hashtable();
        }
    }
}
