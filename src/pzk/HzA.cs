/*
 * HzA carries an object id, optional OlJ information about that object and a hryb integrity value.
 * The Guid constructor leaves the information null, while the pryg constructor builds it from the
 * object and takes the id from vngU().
 */
using System;

using fryx;

using dryh;

using MryA;

using RlU;

namespace pzk {
    public class HzA : Vryk {
        
        private hryb integrity;
        private Guid objectId;
        private OlJ objectInfo;
        
        public HzA(Guid oId) => SetObjectId(oId);

        public HzA(pryg co) {
            SetObjectInfo (new OlJ(co));
            SetObjectId (co.vngU());
        }

        public Guid fYtB()
            => objectId;
        
        private void SetObjectId(Guid value)
            => objectId = value;

        internal void bYtp(Guid value)
            => SetObjectId(value);

        public void DYtv(hryb value) {
            integrity = value;
        }

        public OlJ DYt0() => objectInfo;
        
        private void SetObjectInfo(OlJ value) {
            objectInfo = value ;
        }
        internal void aYtX(OlJ xi)
            => SetObjectInfo(xi);
    }
}
