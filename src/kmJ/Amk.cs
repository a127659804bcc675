/*
 * Extension methods on IxStyleState: single-state tests, a capability check and two string
 * mappings. Name returns a fixed FxDB.bJku string for each listed state. For the states it
 * handles, LocalizedName passes the same FxDB.bJku key through VV2.DT1g, so the two methods stay
 * paired by key. IsSupported maps each state to a CapabilitiesHelper test. Two overloads extend
 * object, cast it to jxx6 and compare its Name with a state's enum name.
 */
using System;
using wxDc;
using nxde;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Controls;
using XxxR;
using hVv;

namespace kmJ
{
    public static class Amk
    {
        /// <summary>
        /// Each predicate here tests exact equality, so it is true only for its own member and for
        /// no other state.
        /// </summary>
        public static bool Normal(this IxStyleState state)
        {
            return state == IxStyleState.Normal;
        }

        public static bool MouseOver(this IxStyleState state)
        {
            return state == IxStyleState.MouseOver;
        }

        public static bool MouseDown(this IxStyleState state)
        {
            return state == IxStyleState.MouseDown;
        }

        public static bool SelectedFocused(this IxStyleState state)
        {
            return state == IxStyleState.SelectedFocused;
        }

        public static bool HintDisabled(this IxStyleState state)
        {
            return state == IxStyleState.HintDisabled;
        }

        public static bool HintSelected(this IxStyleState state)
        {
            return state == IxStyleState.HintSelected;
        }

        public static bool Hint(this IxStyleState state)
        {
            return state == IxStyleState.Hint;
        }

        public static bool Error(this IxStyleState state)
        {
            return state == IxStyleState.Error;
        }

        /// <summary>
        /// This overload extends object, so it can be called on any value; anything that is not a
        /// jxx6 fails the cast, and a null style throws rather than returning false.
        /// </summary>
        public static bool MouseDown(this object style)
        {
            string name = ((jxx6)style).Name;
            // The enum name from ToString() and one other fixed string both count as MouseDown, so
            // a style named either way matches.
            return name == IxStyleState.MouseDown.ToString() || name == FxDB.bJku(301828);
        }

        /// <summary>
        /// Unlike MouseDown above, only the enum's own ToString() name matches here; no second name
        /// is accepted.
        /// </summary>
        public static bool Hint(this object style)
        {
            var styleState = IxStyleState.Hint;

            return ((jxx6)style).Name == styleState.ToString();
        }

        /// <summary>
        /// Normal, SelectedFocused and SelectedDisabled have no case in this switch and reach
        /// default, so they always report unsupported whatever the capabilities are.
        /// </summary>
        public static bool IsSupported(this IxStyleState state,
            Capabilities capabilities)
        {
            switch (state)
            {
                case IxStyleState.MouseOver:
                    return CapabilitiesHelper.MouseOver(capabilities);

                case IxStyleState.MouseDown:
                    return CapabilitiesHelper.MouseDown(capabilities);

                case IxStyleState.Selected:
                    return CapabilitiesHelper.Selected(capabilities);

                case IxStyleState.Disabled:
                    return CapabilitiesHelper.Disabled(capabilities);

                case IxStyleState.Focused:
                    return CapabilitiesHelper.Focused(capabilities);

                case IxStyleState.Error:
                    return CapabilitiesHelper.Error(capabilities);

                case IxStyleState.Hint:
                    return CapabilitiesHelper.Hint(capabilities);

                // All five custom states share one capability flag, so they are either all
                // supported or all unsupported together.
                case IxStyleState.Custom1:
                case IxStyleState.Custom2:
                case IxStyleState.Custom3:
                case IxStyleState.Custom4:
                case IxStyleState.Custom5:
                    return CapabilitiesHelper.CustomStyleStates(capabilities);

                default:
                    return false;
            }
        }

        /// <summary>
        /// For every state it lists, the key matches the one Name uses. For example, MouseOver
        /// passes key 348082 here and Name returns FxDB.bJku(348082), so LocalizedName(s) equals
        /// VV2.DT1g(s.Name()) for these states.
        /// </summary>
        public static string LocalizedName(this IxStyleState state)
        {
            switch (state)
            {
                case IxStyleState.MouseOver:
                    return VV2.DT1g(FxDB.bJku(348082));

                case IxStyleState.MouseDown:
                    return VV2.DT1g(FxDB.bJku(348060));

                case IxStyleState.Selected:
                    return VV2.DT1g(FxDB.bJku(85924));

                case IxStyleState.Disabled:
                    return VV2.DT1g(FxDB.bJku(85904));

                case IxStyleState.Focused:
                    return VV2.DT1g(FxDB.bJku(203328));

                case IxStyleState.Error:
                    return VV2.DT1g(FxDB.bJku(13144));

                case IxStyleState.Hint:
                    return VV2.DT1g(FxDB.bJku(86724));

                case IxStyleState.Custom1:
                    return VV2.DT1g(FxDB.bJku(405826));

                case IxStyleState.Custom2:
                    return VV2.DT1g(FxDB.bJku(405846));

                case IxStyleState.Custom3:
                    return VV2.DT1g(FxDB.bJku(405866));

                case IxStyleState.Custom4:
                    return VV2.DT1g(FxDB.bJku(405886));

                case IxStyleState.Custom5:
                    return VV2.DT1g(FxDB.bJku(405906));

                // Normal, SelectedFocused, SelectedDisabled and any unlisted value all land here
                // and get UxdK.em17 instead of a localized string.
                default:
                    return UxdK.em17;
            }
        }


        /// <summary>
        /// Unlike LocalizedName, this method has a case for Normal, SelectedFocused and
        /// SelectedDisabled, so it covers every state named in this file.
        /// </summary>
        public static string Name(this IxStyleState state)
        {
            switch (state)
            {
                case IxStyleState.Normal:
                    return FxDB.bJku(137856);

                case IxStyleState.MouseOver:
                    return FxDB.bJku(348082);

                case IxStyleState.MouseDown:
                    return FxDB.bJku(348060);

                case IxStyleState.Selected:
                    return FxDB.bJku(85924);

                case IxStyleState.Disabled:
                    return FxDB.bJku(85904);

                case IxStyleState.Focused:
                    return FxDB.bJku(203328);

                case IxStyleState.SelectedFocused:
                    return FxDB.bJku(405926);

                case IxStyleState.SelectedDisabled:
                    return FxDB.bJku(405960);

                case IxStyleState.Error:
                    return FxDB.bJku(13144);

                case IxStyleState.Hint:
                    return FxDB.bJku(86724);

                case IxStyleState.Custom1:
                    return FxDB.bJku(405826);

                case IxStyleState.Custom2:
                    return FxDB.bJku(405846);

                case IxStyleState.Custom3:
                    return FxDB.bJku(405866);

                case IxStyleState.Custom4:
                    return FxDB.bJku(405886);

                case IxStyleState.Custom5:
                    return FxDB.bJku(405906);
            }

            // Reached only by a value with no case above, such as an integer cast to IxStyleState.
            // Instead of returning a default string, the method throws here.
            throw new System.ArgumentOutOfRangeException(FxDB.bJku(36364));
        }
    }
}
