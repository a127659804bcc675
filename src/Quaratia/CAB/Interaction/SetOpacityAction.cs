/*
 * Exposes a set-opacity action's settings through Accessor on Model, converting easing to and from
 * int and duration to text at the boundary.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.CAB.Interaction
{
    public class SetOpacityAction : CabObject<IxSetOpacityAction>
    {
        public string Target => Accessor.GetTarget(Model);

        public StringLiteral Opacity => Accessor.GetOpacity(Model);

        public Scope Scope => Accessor.GetScope(Model);

        public int Easing => (int)Accessor.GetEasing(Model);

        public string Duration => Accessor.GetDuration(Model).ToString();

        public void SetScope(string key, Scope scope)
        {
            Accessor.SetScope(Model, key, scope);
        }

        /// <summary>
        /// Casts without a range check, so an int outside AnimationEasing's defined values is
        /// passed to the accessor as is.
        /// </summary>
        public void SetEasing(int easing)
        {
            Accessor.SetEasing(Model, (AnimationEasing)easing);
        }

        public void SetDuration(double duration)
        {
            Accessor.SetDuration(Model, duration);
        }
    }
}
