/*
 * Holds the image for one style state, taken either from a static image asset or from a string
 * literal, with IsStaticImage recording which one is in use. Both constructors go through
 * SetState, so every new entry starts as an empty static image. Assigning either source clears the
 * other, and ValueText and IsEmpty branch on the flag to read the active one.
 */
using System;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Combine information as one state with normalImage, and its value can be static or dynamic.
    /// </summary>
    public partial class SetImageStateInfo : global::pxsC.gxsT
    {

        public IxStyleState ImageState
        {
            get { return imageState; }
            set
            {
                imageState = value;
            }
        }

        IxStyleState imageState;

        public bool IsStaticImage
        {
            get { return isStaticImage; }
            private set
            {
                isStaticImage = value;
            }
        }

        bool isStaticImage;

        public SetImageStateInfo(gzw.qzn context, Guid actionId)
            : base(context, actionId)
        {
            // Entries created with an action id always start in the Normal state.
            this.SetState(IxStyleState.Normal);
        }

        /// <summary>A new, empty entry for the given state of a set image action.</summary>
        public SetImageStateInfo(gzw.qzn context, IxStyleState state)
            : base(context)
        {
            this.SetState(state);
        }

        private void SetState(IxStyleState state)
        {
            this.ImageState = state;

            //set default.
            this.StaticImage = BmV.ImageAsset.Empty;
        }

        BmV.ImageAsset staticImage;
        public BmV.ImageAsset StaticImage
        {
            get { return staticImage; }
            set
            {
                // Clearing the literal and raising the flag keeps only one source active, so
                // IsEmpty and ValueText read this image.
                staticImage = value;
                imageLiteral = null;
                IsStaticImage = true;
            }
        }

        StringLiteral imageLiteral;

        public StringLiteral ImageLiteral
        {
            get { return imageLiteral; }
            set
            {
                // Assigning null still switches to the literal source, and IsEmpty then returns
                // true.
                IsStaticImage = false;
                staticImage = BmV.ImageAsset.Empty;
                imageLiteral = value;
            }
        }

        public string ImageLiteralText
        {
            get { return ImageLiteral.LiteralTextValue; }
        }

        public string ValueText
        {
            get
            {
                // A static image has no text form, so callers get an empty string rather than the
                // asset.
                if (IsStaticImage)
                    return "";
                return ImageLiteralText;
            }
        }

        private enum LegacyIxSetImageStyleState
        {
            Normal = 0,
            MouseOver = 1,
            MouseDown = 2,
            Selected = 3,
            Disabled = 4,
        }

        public bool IsEmpty()
        {
            if (IsStaticImage)
            {
                return this.StaticImage.IsEmpty();
            }

            // Checking for null here keeps ImageLiteralText from being read with no literal
            // assigned.
            if (ImageLiteral == null) return true;

            // A literal whose text is empty counts as empty, just like a missing one.
            return string.IsNullOrEmpty(this.ImageLiteralText);
        }

        public override string TypeName { get { return "SetImageStateInfo"; } }
    }
}
