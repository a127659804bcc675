/*
 * Specializes the data property for SOZy style values and compares two of them state by state,
 * producing an edit only when some state differs.
 */
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using DOZ1;

namespace Quaratia.DataModel.Properties
{
    public partial class StylesProperty : DataProperty<SOZy>
    {
        private StylesProperty()
        {
        }

        internal StylesProperty(SOZy value, PName name, bool overridden = true)
            :
            base(value, name, overridden)
        {
        }

        public override tA1v.lA1f GetEdit(tA1v.lA1f objProp, Capabilities capabilities)
        {
            // No edit is produced when the other property is missing, or when this one is not
            // overridden or is indeterminate. After these checks, objProp must be a StylesProperty
            // or the cast below throws.
            if (objProp == null) return null;
            if (!Overridden) return null;
            if (Indeterminate) return null;
            var newObjectOverride = (StylesProperty)objProp;
            var newObject = new StylesProperty(new SOZy(), Name, Overridden);
            // The non-short-circuit | makes rAUk run for all seven states, even after one has
            // returned true. Null is returned only when none of them reports a change.
            if (!(rAUk(IxStyleState.MouseOver, newObjectOverride, newObject, capabilities) | rAUk(IxStyleState.MouseDown, newObjectOverride, newObject, capabilities) | rAUk(IxStyleState.Selected, newObjectOverride, newObject, capabilities)
                | rAUk(IxStyleState.Disabled, newObjectOverride, newObject, capabilities) | rAUk(IxStyleState.Hint, newObjectOverride, newObject, capabilities)
                | rAUk(IxStyleState.Focused, newObjectOverride, newObject, capabilities) | rAUk(IxStyleState.Error, newObjectOverride, newObject, capabilities))) return null;
            return newObject;
        }

        public bool IsStateEdited(StylesProperty other, IxStyleState state, Capabilities capabilities)
        {
            // Two empty style sets count as unedited without calling rAUk. Otherwise a scratch
            // property carrying this Overridden flag receives the comparison for the one requested
            // state.
            if (Value.IsEmpty() && other.Value.IsEmpty()) return false;
            var tempObj = (StylesProperty)tA1v.lA1f.Create(PName.IX_STYLES, new SOZy(), lLQ0.ELQe.ULf1(419780));
            tempObj.Overridden = Overridden;
            return rAUk(state, other, tempObj, capabilities);
        }

        public static StylesProperty Load(PName name, object propDict, object version)
        {
            var r = new StylesProperty();
            r.NAUE(name, (qOZB.iOZi)propDict, (tV0a.TV0l)version);
            return r;
        }
    }
}
