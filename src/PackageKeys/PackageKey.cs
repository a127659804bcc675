/*
 * A value type naming an entry by its path segments, with order-sensitive, ordinal
 * segment-by-segment equality and a hash built from the same segments so keys work as dictionary
 * keys. Parse splits text on a separator ('/' by default), and ToString joins with '/'.
 */
using System;
using System.IO;
using uUy = global::MelsaVan.StringExtensions;

namespace PackageKeys
{
    public struct PackageKey
    {
        private string[] json;

        public String[] Path { 
			get => json;
			set
			{
				if ( value == null )
				{
					throw new Exception(wxDc.FxDB.bJku( 223920 ) );
				}
				else
				{
					json = value;
				}
			}
		}

        public PackageKey(string[] path )
        : this() =>
            json = path;

        /// <summary>
        /// A string[] argument is also accepted; it reaches PathEquals through the implicit
        /// conversion.
        /// </summary>
        public override bool Equals(object a) =>
            a is PackageKey b ? this.PathEquals( b ) :
            a is string[] c ? this.PathEquals( c ) :
            false;

        public bool PathEquals( PackageKey other )
        {
            if ( other.Path.Length != Path.Length )
            {
                return false;
            }
            else
            {
                for ( int i = 0; i < Path.Length; i++ )
                {
                    if ( Path[i] != other.Path[i] )
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Folds each segment's hash in order, e.g. two segments give (h0 * 397) ^ h1, so reordered
        /// segments usually hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = Path[0].GetHashCode();

            for ( int i = 1; i < Path.Length; i++ )
            {
                hash = (hash * 397) ^ Path[i].GetHashCode();
            }

            return hash;
        }
        
        public string Join(char separator ) => uUy.JoinWith( Path, separator );

        public override string ToString()
        {
            return Join( '/' );
        }

        public static PackageKey Parse( string text, char separator = '/' ) => new PackageKey(text.Split(separator) );
        
        public static implicit operator PackageKey( string[] a) => new PackageKey ( a ) ;
    }
}
