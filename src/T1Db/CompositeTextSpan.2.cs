namespace T1Db
{
    using System.Collections.Generic;
    using u1Df;

    /// <summary>
    /// The rest of CompositeTextSpan: the members that need e1ao.x1ah and S1C1.u1Cy.
    /// </summary>
    public partial class CompositeTextSpan : e1ao.x1ah
    {
        IEnumerable<e1af.C1aQ> e1ao.x1ah.Paragraphs => Paragraphs;

        public CompositeTextSpan(v1DQ paragraph, S1C1.u1Cy runs, string name)
        {
#pragma warning disable 0219
            dLvA.DLvO.MTTr();
#pragma warning restore 0219

            Paragraphs = new List<v1DQ>();
            Formats = new List<nIFf.KIFQ>();

            {
                Paragraphs.Add(new v1DQ(paragraph, runs, name));
            }
        }
    }
}
