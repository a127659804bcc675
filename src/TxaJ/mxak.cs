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

        // qChn is left out: like build B's DrSX.dFWH it writes an element and a deviation
        // attribute whose names are hidden strings, and no build-C call holds their ids.
    }
}
