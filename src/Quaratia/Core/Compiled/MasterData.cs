/*
 * Holds a named piece of document text together with its DocumentDataType, keeping the name in a
 * separate MasterDataName built on the same reference. The name-and-type constructor starts the
 * data empty and creates the name object, while the Guid constructor leaves the name, type and
 * data unset.
 */
using System;
using System.Linq;

namespace Quaratia.Core.Compiled
{
    /// <summary>
    /// Named document item with its type and text data
    /// </summary>
    public class MasterData : wORE.RORG
    {
        public MasterData( cOam.GOad reference, string name, Quaratia.Platform.DocumentDataType type )
            : base( reference )
        {
            SetData( "" );
            Type = type;
            SetMasterDataName( new MasterDataName( reference ) { Name = name } );
        }

        public MasterData( cOam.GOad reference, Guid g )
            : base( reference, g )
        {
        }

        /// <summary>
        /// Type of this thing
        /// </summary>
        public Quaratia.Platform.DocumentDataType Type { get; private set; }

        public string Name
        {
            get
            {
                return GetMasterDataName().Name;
            }
        }

        public MasterDataName GetMasterDataName() => masterDataName;

        private void SetMasterDataName( MasterDataName value ) => masterDataName = value;

        private MasterDataName masterDataName;

        /// <summary>
        /// Splitting on \n and \r separately turns a \r\n line ending into an empty piece between
        /// the two, so each piece passes through the EVXj filter before being returned.
        /// </summary>
        public System.Collections.Generic.IEnumerable<string> GetLines() => GetData().Split( new char[] { '\n', '\r' } ).Where( s => EVXj.StringExtensions.IsNotNullOrEmpty( s ) );

        /// <summary>
        /// Returns TheData
        /// </summary>
        public string GetData() => data;

        /// <summary>
        /// Set TheData
        /// </summary>
        public void SetData( string value ) => data = value;

        private string data;

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(307402);
            }
        }

        /// <summary>
        /// Compares only the name, type and text by value; the name object's PropertyNameId and the
        /// base identity play no part.
        /// </summary>
        public bool ContentEquals( MasterData other )
        {
            if( Name == other.Name && Type == other.Type && GetData() == other.GetData() )
                return true;
            return false;
        }
    }
}
