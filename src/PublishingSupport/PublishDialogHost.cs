/*
 * Dialog host that adds nothing to the LoadingDialog it derives from.
 */
namespace PublishingSupport
{
    internal class PublishDialogHost : qg8D.LoadingDialog
    {
    }
}
