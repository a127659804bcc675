/*
 * Stores pryg objects in a Hashtable keyed by vngU(); adding a second object with the same key
 * replaces the earlier one.
 */
using System;
using System.Collections;

namespace Pz4 {
    public class DzE {
        
        private readonly Hashtable objects;
        
        public DzE() => objects=new Hashtable();
        
        public MryA.pryg this[System.Guid id] => (MryA.pryg) objects[id];

        public void Add(MryA.pryg obj) => objects[obj.vngU()]=obj;
        }
}
