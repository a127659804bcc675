namespace Quaratia.UI.Containers
{
    /// <summary>Provides the interactive footprint for a drop-down list.</summary>
    public class DropDownList : CU60.GU6n<XOFN.YOFg>
    {
        /// <summary>
        /// <inheritdoc/> specialized towards being a dropdownlist.
        /// </summary>
        public DropDownList( string text ) : base( text )
        { }
    }
}
