/*
 * Pairs a name string with a PropertyNameId Guid as its own object on top of wORE.RORG. The three
 * constructors differ in how the id is set: taken from the caller, freshly generated, or left at
 * Guid.Empty when the Guid goes to the base instead.
 */
using System;

namespace Quaratia.Core.Compiled
{
    public class MasterDataName : wORE.RORG
    {
        public MasterDataName( cOam.GOad reference, string name, Guid id )
            : base( reference )
        {
            Name = name;
            PropertyNameId = id;
        }

        public MasterDataName( cOam.GOad reference )
            : base( reference )
        {
            // MasterData's name-and-type constructor uses this overload, so each name it creates
            // gets a distinct id.
            PropertyNameId = Guid.NewGuid( );    //Default to new guid
        }

        public MasterDataName( cOam.GOad reference, Guid g )
            : base( reference, g )
        {
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        private string name;

        /// <summary>
        /// Property Name to Guid Id
        /// </summary>
        public Guid PropertyNameId
        {
            get
            {
                return propertyNameId;
            }
            set
            {
                propertyNameId = value;
            }
        }

        private Guid propertyNameId;

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(307362);
            }
        }
    }
}
