/*
 * Edits a set-image action whose image is stored per style state. Each member takes an
 * IxStyleState and either holds a static image asset or literal text with a scope, forwarded
 * through ntp7() with VylF() first.
 */
using Newtonsoft.Json;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Models.Interactions.Widgets
{
    public class SetImageActionModel : YG1.kGg<IxSetImageAction>
    {
        public bool IsStaticImage(IxStyleState state) => ntp7().IsImageStatic(VylF(), state);
        public BmV.ImageAsset GetStaticImage(IxStyleState state) => ntp7().GetStaticImage(VylF(), state);
        public string GetImageLiteralText(IxStyleState state) => ntp7().GetLiteralText(VylF(), state);
        public lFX.aFp GetImageLiteralScope(IxStyleState state) => ntp7().GetScope(VylF(), state);

        public void SetImagePathToImage(BmV.ImageAsset image, IxStyleState state)
        {
            // The action's setter takes the state before the image, the reverse of this method's
            // parameter order.
            ntp7().SetStaticImage(VylF(), state, image);
        }

        public void SetImagePathToLiteral(string value, lFX.aFp expr, IxStyleState state)
        {
            ntp7().SetLiteral(VylF(), state, value, expr);
        }
    }
}
