/*
 * Wraps an IxTarget and turns its data into document-side values: the target kind, the page to
 * open and the hyperlink.
 */
using Quaratia.Document;
using Quaratia.DocumentModel.Interaction;
using H17;
using fUx;

namespace InteractionTargets
{
    public class InteractionTargetWrapper : i1k
    {
        internal InteractionTargetWrapper(IxTarget target) : base(target) { }

        public RPTargetType GetTargetType()
        {
            // Maps the four known kinds by name; any other IxTargetType value falls back to WebUrl
            // instead of failing.
            switch(f1D<IxTarget>().TargetType)
            {
                case IxTargetType.WebUrl: return RPTargetType.WebUrl;
                case IxTargetType.Page: return RPTargetType.Page;
                case IxTargetType.ReloadPage: return RPTargetType.ReloadPage;
                case IxTargetType.BackUrl: return RPTargetType.BackUrl;
                default: return RPTargetType.WebUrl;
            }
        }
        public p1z GetTargetPage()
        {
            // Each call builds a new p1z from the stored package id.
            return new p1z(f1D<IxTarget>().TargetPagePackageId);
        }

        public string GetHyperlink()
        {
            return f1D<IxTarget>().Hyperlink;
        }
    }

}
