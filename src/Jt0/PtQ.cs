/*
 * Turns a sequence of Guids into a lazily built sequence of ftp objects read from one document.
 * The nested enumerator moves through the id sequence, and every read of Current builds its
 * element on demand. It first asks document.agK7().UnOh whether the id is known, then builds an
 * ftp from the id and document.agoR(id, true). Nothing is cached, so reading Current twice builds
 * two objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using dtm;
using Document = gD8.eDa;


namespace Jt0
{
    public partial class PtQ :IEnumerable<ftp>
    {
        private readonly Document document;
        private readonly IEnumerable<Guid> ids;
        public PtQ(Document document, IEnumerable<Guid> ids)
        {
            this.ids = ids;
            this.document = document;
        }
        public IEnumerator<ftp> GetEnumerator()
        {
            return new IdEnumerator(this);
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        partial class IdEnumerator : IEnumerator<ftp>
        {
            private readonly PtQ owner;
            /// <summary>
            /// The enumerator's only position state is held here; MoveNext and Reset just forward
            /// to it.
            /// </summary>
            private readonly IEnumerator<Guid> ids; 
            public void Reset()
            {
                ids.Reset();
            }
            public ftp Current
            {
                get
                {
                    var id = ids.Current;
                    // An id that UnOh cannot find comes back as a null element, so consumers must
                    // expect null items in the sequence.
                    if (owner.document.agK7().UnOh(id) == null)
                    {
                        return null;
                    }

                    // The ftp is built while the GCLevel.Normal scope is open, and the scope
                    // closes only after the return value is ready.
                    using (var scope = B7o.O78.jq5V().uF7Y(Quaratia.GarbageCollection.GCLevel.Normal))
                    {
                        return new ftp(id, owner.document.agoR(id, true));
                    }
                }
            }
            object IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                return ids.MoveNext();
            }
        }
    }
}
