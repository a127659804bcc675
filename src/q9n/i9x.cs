using System;
using System.Collections;
using System.Collections.Generic;

namespace q9n
{
    public class i9x : IEnumerable<FRF.sR1>
    {
        private readonly List<FRF.sR1> items = new List<FRF.sR1>();

        public i9x()
        {
        }

        public i9x(IEnumerable<FRF.sR1> items) : this()
        {
        }

        public IEnumerator<FRF.sR1> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
