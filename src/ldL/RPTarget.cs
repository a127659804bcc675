/*
 * Wraps an interaction target model, maps its target type onto RPTargetType, and exposes its
 * target page id as a PackageHandle and its hyperlink unchanged.
 */
using Quaratia.DocumentModel.Interaction;
using wdx;
using txn;
using Quaratia.Document;

namespace ldL
{
    public class RPTarget : gxf
    {
        internal RPTarget(IxTarget model) : base(model)
        { 
        }

        public RPTargetType TargetType
        {
            get
            {
                switch (q0F<IxTarget>().TargetType)
                {
                    case IxTargetType.WebUrl:
                        return RPTargetType.WebUrl;
                    case IxTargetType.Page:
                        return RPTargetType.Page;
                    case IxTargetType.ReloadPage:
                        return RPTargetType.ReloadPage;
                    case IxTargetType.BackUrl:
                        return RPTargetType.BackUrl;
                }
                // Any IxTargetType value not matched above also falls back to WebUrl, so callers
                // cannot tell it apart from a real web link.
                return RPTargetType.WebUrl;
            }
        }

        public PackageHandle TargetPageId
        {
            get { return new PackageHandle(q0F<IxTarget>().TargetPagePackageId); }
        }

        public string Hyperlink
        {
            get { return q0F<IxTarget>().Hyperlink; }
        }
    }
}
