/*
 * Exposes the settings of a fade-widget action as bindable properties. Each getter and setter
 * forwards to the IxFadeWidgetAction supplied by the base class, together with its Path, so the
 * view model holds no state of its own. Enum-backed easing and animation settings are surfaced as
 * int for binding and cast back on write. Show and hide each have their own duration, easing and
 * animation properties, and a compress group adds easing, duration, distance type and a custom
 * expression. Only the Lightbox setter does extra work, and two string properties format the
 * durations for display.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.DocumentModel;
using Quaratia.Pro;
using System;
using static Quaratia.DocumentModel.Interaction.IxFadeWidgetAction;

namespace Quaratia.Pro.ViewModels
{
    public class AxFadeWidgetAction : ActionViewModel<IxFadeWidgetAction>
    {
        /// <summary>
        /// Duration
        /// </summary>
        public double Duration
        {
            get { return Action.GetDuration(Path); }
            set { Action.SetDuration(Path, value); }
        }

        /// <summary>
        /// Easing
        /// </summary>
        public int Easing
        {
            // The int is the numeric value of FadeEasingType. The setter's cast does not check
            // range, so an int outside the enum's defined values is passed on as an undefined
            // FadeEasingType.
            get { return (int)Action.GetEasing(Path); }
            set { Action.SetEasing(Path, (FadeEasingType)value); }
        }

        /// <summary>
        /// AnimationShow
        /// </summary>
        public int AnimationShow
        {
            // This casts to AnimationEasing rather than FadeEasingType, so a binding for this
            // property must follow AnimationEasing's numbering, not the numbering used by Easing.
            get { return (int)Action.GetAnimationShow(Path); }
            set { Action.SetAnimationShow(Path, (AnimationEasing)value); }
        }

        /// <summary>
        /// DurationHide
        /// </summary>
        public double DurationHide
        {
            get { return Action.GetDurationHide(Path); }
            set { Action.SetDurationHide(Path, value); }
        }

        /// <summary>
        /// EasingHide
        /// </summary>
        public int EasingHide
        {
            // This is the hide-phase counterpart of Easing and uses the same unchecked
            // int-to-FadeEasingType cast.
            get { return (int)Action.GetEasingHide(Path); }
            set { Action.SetEasingHide(Path, (FadeEasingType)value); }
        }

        /// <summary>
        /// AnimationHide
        /// </summary>
        public int AnimationHide
        {
            // This is the hide-phase counterpart of AnimationShow, using AnimationEasing values.
            get { return (int)Action.GetAnimationHide(Path); }
            set { Action.SetAnimationHide(Path, (AnimationEasing)value); }
        }

        /// <summary>
        /// BringToFront
        /// </summary>
        public bool BringToFront
        {
            get { return Action.GetBringToFront(Path); }
            set { Action.SetBringToFront(Path, value); }
        }

        /// <summary>
        /// FadeAction
        /// </summary>
        public FadeActionType FadeAction
        {
            get { return Action.GetFadeAction(Path); }
            set { Action.SetFadeAction(Path, value); }
        }

        /// <summary>
        /// ShowType
        /// </summary>
        public ShowType ShowType
        {
            get { return Action.GetShowType(Path); }
            set { Action.SetShowType(Path, value); }
        }

        /// <summary>
        /// Lightbox
        /// </summary>
        public LightboxType Lightbox
        {
            get { return Action.GetLightbox(Path); }
            set
            {
                // The action is updated first, and the same value is then written to
                // FadeWidgetInfo.DefaultLightboxColor. Reading Lightbox back consults only the
                // action.
                Action.SetLightbox(Path, value);
                FadeWidgetInfo.DefaultLightboxColor = value;
            }
        }

        /// <summary>
        /// CompressEasing
        /// </summary>
        public int CompressEasing
        {
            // The int maps to AnimationEasing, the same enum as AnimationShow and AnimationHide.
            get { return (int)Action.GetCompressEasing(Path); }
            set { Action.SetCompressEasing(Path, (AnimationEasing)value); }
        }

        /// <summary>
        /// CompressDuration
        /// </summary>
        public double CompressDuration
        {
            get { return Action.GetCompressDuration(Path); }
            set { Action.SetCompressDuration(Path, value); }
        }

        /// <summary>
        /// CompressDistanceType
        /// </summary>
        public CompressDistance CompressDistanceType
        {
            get { return Action.GetCompressDistanceType(Path); }
            set { Action.SetCompressDistanceType(Path, value); }
        }

        /// <summary>
        /// SetCustomCompressValue
        /// </summary>
        /// <param name="text"></param>
        /// <param name="scope"></param>
        public void SetCustomCompressValue(string text, ExpressionScope scope)
        {
            // Text and scope are written in one call. CustomCompressText and CustomCompressScope
            // have no setters, so this method is the only way to change either from here.
            Action.SetCustomCompressValue(Path, text, scope);
        }

        /// <summary>
        /// CustomCompressScope
        /// </summary>
        public ExpressionScope CustomCompressScope
        {
            get { return Action.GetCustomCompressScope(Path); }
        }

        /// <summary>
        /// CustomCompressText
        /// </summary>
        public string CustomCompressText
        {
            get { return Action.GetCustomCompressText(Path); }
        }

        /// <summary>
        /// DurationAsDuration
        /// </summary>
        public string DurationAsDuration
        {
            get
            {
                // Duration is read through its property, so the value comes from the action.
                // double.ToString() formats with the current culture, so 1.5 becomes "1.5" or
                // "1,5" depending on the thread's culture.
                double variable = Duration;
                return variable.ToString();
            }
        }

        /// <summary>
        /// DurationHideAsDuration
        /// </summary>
        public string DurationHideAsDuration
        {
            get
            {
                // This uses the same culture-dependent formatting as DurationAsDuration, applied
                // to the hide duration.
                double variable = DurationHide;
                return variable.ToString();
            }
        }

        /// <summary>
        /// EasingReversed
        /// </summary>
        public bool EasingReversed
        {
            // This value is read-only here and is asked of the action for Path.
            get { return Action.EasingReversed(Path); }
        }
    }
}
