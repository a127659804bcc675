/*
 * Records one undoable change to a QLZ. The constructor copies the object's current custom flag,
 * both image assets and text, Commit writes the new values passed in, and RollBack writes the
 * copied ones back. Because the old values are read at construction, the edit must be created
 * before the settings are changed.
 */
namespace ILo
{
    public class LL8 : CL3.EditBase
    {
        private readonly QLa.QLZ target;

        private readonly bool oldCustom;

        private readonly Yl3.ImageAsset oldPrimary;

        private readonly Yl3.ImageAsset oldSecondary;

        private readonly string oldText;

        private readonly bool newCustom;

        private readonly Yl3.ImageAsset newPrimary;

        private readonly Yl3.ImageAsset newSecondary;

        private readonly string newText;

        [System.Runtime.CompilerServices.SpecialName]
        private QLa.QLZ Target()
        {
            return target;
        }

        public LL8(QLa.QLZ settings, bool custom, Yl3.ImageAsset primary, Yl3.ImageAsset secondary, string text)
          : base(true)
        {
            Lraj.eraw.uYtZJ6();
            target = settings;
            // RollBack restores exactly these values, overwriting any later change made to the
            // settings outside this edit.
            oldCustom = settings.Custom;
            oldPrimary = settings.zg8Z();
            oldSecondary = settings.Bg8w();
            oldText = settings.jg8B;
            newCustom = custom;
            newPrimary = primary;
            newSecondary = secondary;
            newText = text;
        }

        public override void Commit()
        {
            // Commit and RollBack both set the changed flag to true first, so even an undo leaves
            // the settings marked as changed.
            Target().Lg8V(true);
            Target().Custom = newCustom;
            Target().Ug8P(newPrimary);
            Target().gg8M(newSecondary);
            Target().jg8B = newText;
            base.Commit();
        }

        public override void RollBack()
        {
            Target().Lg8V(true);
            Target().Custom = oldCustom;
            Target().Ug8P(oldPrimary);
            Target().gg8M(oldSecondary);
            Target().jg8B = oldText;
            base.RollBack();
        }
    }
}
