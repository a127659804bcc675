/*
 * Import page for masters: overriding ImportType switches Ihl's view, texts and state calls to
 * masters, and InitPage sets the ReviewPackagesToImport step instead.
 */
using Quaratia.Client.Import;
using Ehz;
using ihC;

namespace fhW
{
    public class Jh2 : Ihl
    {
        public Jh2(rhO importState)
            : base(importState)
        {
        }

        protected override ImportType ImportType
        {
            get { return ImportType.Masters; }
        }

        protected override void InitPage()
        {
            ImportState.V7FA(ImportSteps.ReviewPackagesToImport);
        }
    }
}
