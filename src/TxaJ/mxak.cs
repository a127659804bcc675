using uxa5;

namespace TxaJ
{
    /// <summary>
    /// The blur step of a filter (build B: JrSi.DrSX). dWin is the blur's deviation:
    /// SvgFilter.CreateShadow stores half the shadow's blur radius there, and GetBlurRadius
    /// doubles it back.
    /// </summary>
    public class mxak : gxag
    {
        internal double dWin;

        public mxak()
        {
        }

        /// <summary>
        /// Build B's DrSX.ToXml writes the blur element with dWin as its deviation attribute. The
        /// element's name and the attribute's (B's 531230, 533734) are hidden strings whose build C
        /// ids are not known, so no element is written (null, which XContainer.Add skips).
        /// </summary>
        public override System.Xml.Linq.XElement qChn()
        {
            return null;
        }
    }
}
