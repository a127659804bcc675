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
        /// Writes the blur element with dWin as its deviation attribute (build B's DrSX.ToXml).
        /// String ids placed from build B's: the element (531230) sits at 531308 in this build, the
        /// same place in pxad.2's ignored-name list as 531230 in build B's BrSy list; the attribute
        /// (533734) is taken 78 above, the distance gxag.AWi8 and those lists show.
        /// </summary>
        public override System.Xml.Linq.XElement qChn()
        {
            var m = new System.Xml.Linq.XElement(sxQR.CWidgetBase.PrimaryNamespace + wxDc.FxDB.bJku(531308));
            Nxuv.vxu2.JWRy(m, wxDc.FxDB.bJku(533812), dWin);
            AWi8(m);
            return m;
        }
    }
}
