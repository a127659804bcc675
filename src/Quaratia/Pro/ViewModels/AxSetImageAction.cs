/*
 * Lets an editor read and set the image of an image-setting action for each style state. The image
 * is either a static Image or a literal expression with its scope. Every call forwards to the
 * action with Path and the given state.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Pro.ImageProcessing;
using System;
using System.Diagnostics.CodeAnalysis;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform.DocumentModel;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.Pro.ViewModels
{
    [SuppressMessage("ReSharper", "ParameterHidesMember")]
    public class AxSetImageAction : ActionViewModel<IxSetImageAction>
    {
        public AxSetImageAction()
        {
        }

        public bool IsStaticImage(IxStyleState state)
        {
            // This is asked separately for each style state, so one state can hold a static image
            // while another holds a literal.
            return Action.IsStaticImage(Path, state);
        }

        public Image GetStaticImage(IxStyleState state)
        {
            return Action.GetStaticImage(Path, state);
        }

        public string GetImageLiteralText(IxStyleState state)
        {
            return Action.GetImageLiteralText(Path, state);
        }

        public ExpressionScope GetImageLiteralScope(IxStyleState state)
        {
            return Action.GetImageLiteralScope(Path, state);
        }

        public void SetStaticImage(Image image, IxStyleState state)
        {
            // The action takes the state before the image, the reverse of this method's parameter
            // order.
            Action.SetImagePathToImage(Path, state, image);
        }

        public void SetImageLiteral(string text, ExpressionScope scope, IxStyleState state)
        {
            // Text and scope go to the action in one call, while the two getters above read them
            // separately.
            Action.SetImagePathToLiteral(Path, state, text, scope);
        }
    }
}
