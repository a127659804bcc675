using System.Linq;

namespace exsH
{
    /// <summary>
    /// The document's style sheet of page styles (build A: UO7f.QO7Q), kept like nxde.UxdK.
    /// </summary>
    public class dxsd : Quaratia.Types.Repositorydef.StyleReposity<Rxx1.cxx5>
    {
        /// <summary>The page settings other than the base style and the size (build A's QO7Q.pO7X).</summary>
        public static readonly Jr9.brh<Quaratia.Constants.PName> cmTg = Wgh.zgc.jTqX(Rxx1.cxx5.Lm4D.Except(new[] { Quaratia.Constants.PName.BASE_STYLE, Quaratia.Constants.PName.SIZE }));

        /// <summary>A new sheet starts with the shared default style, as nxde.UxdK's does.</summary>
        public dxsd(gzw.qzn document) : base(document)
        {
            DefaultStyle = new Rxx1.cxx5(document, nxde.UxdK.em17, true) { Id = nxde.UxdK.nm1D };
        }

        /// <summary>The type name that Dop.z090 matches when it loads the document's page style sheet.</summary>
        public override string TypeName => wxDc.FxDB.bJku(301504);

        /// <summary>The given styles followed by DefaultStyle (build A's QO7Q.PO7v).</summary>
        public nxxY.StyleStack<Rxx1.cxx5> mmTO(params Rxx1.cxx5[] styles) => new nxxY.StyleStack<Rxx1.cxx5>(styles.Concat(new[] { DefaultStyle }));

        /// <summary>
        /// A new local style named after its template, made distinct from the sheet's names, and
        /// overriding none of its settings. Without a template build A uses a hidden name whose
        /// build C id is not known, so the default style's name stands in (as in nxde.UxdK).
        /// </summary>
        public override Rxx1.cxx5 CreateStyle(Rxx1.cxx5 template = null)
        {
            string name = template != null ? norratra.HtN.Dvey(template.Name, GetStyleNamesForCopy(template), false, false) : DefaultStyle.Name;
            Rxx1.cxx5 style = new Rxx1.cxx5(Vmsi(), name, true);
            foreach (dxd7.PropertyValue prop in style.Props)
                prop.Overridden = false;
            return style;
        }
    }
}
