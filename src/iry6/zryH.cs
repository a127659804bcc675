/*
 * Holds an immutable Guid as a ScalarType.Guid scalar; hnqm returns one instance shared by all
 * callers, created once in the static constructor from a default Guid.
 */
using Dry3;
using System;
using System.Diagnostics.CodeAnalysis;
using Quaratia.Platform.ObjectPersistanceContext;
using Yry4;
using uzg;

namespace iry6
{
    public class zryH : BryG
    {
        private static readonly zryH empty;
        public static zryH hnqm() { return empty; }
        static zryH()
        {
            var guid = new Guid();
            empty = new zryH(guid);
        }
        public zryH(Guid id)
        {
            this.id = id;
        }
        public override ScalarType Type { get { return ScalarType.Guid; } }
        protected override Object Value { get { return id; } }
        private readonly Guid id;


        public override Guid sF51() { return id; }
        /// <summary>
        /// Uses the default Guid format of 32 hex digits in hyphenated groups.
        /// </summary>
        public override string ToString() 
        {
            var guid = this.id;
            return guid.ToString();
        }
    }
}
