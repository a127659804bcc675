/*
 * Wraps a pzr model and exposes its master mode and a boolean flag read from the model, converting
 * the platform persistence enum into the document-facing RPMasterMode.
 */
using MryA;
using grz;
using yeN;
using uze;

namespace Hr2
{
    public class lrC : Jee
    {
        internal lrC(pzr model):base(model)
        {

        }

        public Quaratia.Document.RPMasterMode xgf()
        {
            // sgZ casts the stored model to pzr, and HYte supplies the raw mode that is then
            // translated.
            return ToMasterMode(sgZ<pzr>().HYte());
        }

        private Quaratia.Document.RPMasterMode ToMasterMode(Quaratia.Platform.ObjectPersistanceContext.MasterMode mode)
        {
            switch (mode)
            {

                case Quaratia.Platform.ObjectPersistanceContext.MasterMode.CustomWidget:
                    return Quaratia.Document.RPMasterMode.CustomWidget;

                case Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background:
                    return Quaratia.Document.RPMasterMode.Background;
            }
            // Every mode other than CustomWidget and Background maps to Normal.
            return Quaratia.Document.RPMasterMode.Normal;
        }

        public bool Dgo()
        {
            return sgZ<pzr>().nYtE();
        }
    }
}
