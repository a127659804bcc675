/*
 * Edits a fade-widget action. The show and hide sides each have a duration, a FadeEasingType
 * easing and an AnimationEasing animation, followed by compress settings, lightbox colour, show
 * type and fade type. The int accessors cast straight to or from the enums. C# does not check such
 * casts, so any int reaches the action unchanged.
 */
using Newtonsoft.Json;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Models.Interactions.WindowsAndPanels
{
    public class FadeWidgetActionModel : YG1.kGg<IxFadeWidgetAction>
    {
        public double Duration
        {
            get { return ntp7().GetDuration(VylF()); }
            set { ntp7().SetDuration(VylF(), value); }
        }
        /// <summary>
        /// Uses FadeEasingType, while GetAnimationShow uses AnimationEasing, so the two ints do not
        /// share a range.
        /// </summary>
        public int Easing
        {
            get { return (int)ntp7().GetEasing(VylF()); }
            set { ntp7().SetEasing(VylF(), (Quaratia.DocumentModel.Expressions.FadeEasingType)value); }
        }
        public int GetAnimationShow() => (int)ntp7().GetAnimationShow(VylF());
        public void SetAnimationShow(int value) { ntp7().SetAnimationShow(VylF(), (Quaratia.DocumentModel.Expressions.AnimationEasing)value); }

        public double DurationHide
        {
            get { return ntp7().GetDurationHide(VylF()); }
            set { ntp7().SetDurationHide(VylF(), value); }
        }
        public int EasingHide
        {
            get { return (int)ntp7().GetEasingHide(VylF()); }
            set { ntp7().SetEasingHide(VylF(), (Quaratia.DocumentModel.Expressions.FadeEasingType)value); }
        }
        public int GetAnimationHide() => (int)ntp7().GetAnimationHide(VylF());
        public void SetAnimationHide(int value) { ntp7().SetAnimationHide(VylF(), (Quaratia.DocumentModel.Expressions.AnimationEasing)value); }

        public bool BringToFront
        {
            get { return ntp7().GetBringToFront(VylF()); }
            set { ntp7().SetBringToFront(VylF(), value); }
        }
        public FadeActionType GetFadeAction() => ntp7().GetFadeAction(VylF());
        public void SetFadeAction(FadeActionType value) { ntp7().SetFadeAction(VylF(), value); }

        public ShowType GetShowType() => ntp7().GetShowType(VylF());
        public void SetShowType(ShowType value) { ntp7().SetShowType(VylF(), value); }

        public nxAg.NxAU GetLightbox() => ntp7().GetLightbox(VylF());
        /// <summary>
        /// Also writes the value to a static member of FadeWidgetInfo. That value is shared by
        /// every instance, not only this action.
        /// </summary>
        public void SetLightbox(nxAg.NxAU value)
        {
            ntp7().SetLightbox(VylF(), value);
            Quaratia.DocumentModel.Interaction.FadeWidgetInfo.DefaultLightboxColor = value;
        }

        //start compress
        public int GetCompressEasing() => (int)ntp7().GetCompressEasing(VylF());
        public void SetCompressEasing(int value) { ntp7().SetCompressEasing(VylF(), (Quaratia.DocumentModel.Expressions.AnimationEasing)value); }

        public double GetCompressDuration() => ntp7().GetCompressDuration(VylF());
        public void SetCompressDuration(double value) { ntp7().SetCompressDuration(VylF(), value); }

        public CompressDistance GetCompressDistanceType() => ntp7().GetCompressDistanceType(VylF());
        public void SetCompressDistanceType(CompressDistance value) { ntp7().SetCompressDistanceType(VylF(), value); }

        /// <summary>
        /// The custom distance is stored as text plus scope; GetCompressText and GetCompressScope
        /// read the two parts back separately.
        /// </summary>
        public void SetCustomCompressValue(string value, lFX.aFp expr)
        {
            ntp7().SetCustomCompressValue(VylF(), value, expr);
        }
        public lFX.aFp GetCompressScope() => ntp7().GetCustomCompressScope(VylF());

        public string GetCompressText() => ntp7().GetCustomCompressText(VylF());

        /// <summary>
        /// Uses double.ToString() with the current culture, so 1.5 may show as "1.5" or "1,5".
        /// </summary>
        public string GetDurationText()
        {
            return Duration.ToString();
        }
        public string GetDurationHideText()
        {
            return DurationHide.ToString();
        }

        public bool IsEasingReversed() => ntp7().EasingReversed(VylF());
    }
}
