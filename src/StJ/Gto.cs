/*
 * Copies one property from a source element onto a target element, unless that property is already
 * listed in assigned.
 */
using System.Collections.Generic;
namespace StJ
{
    public class Gto
    {
        private readonly Dictionary<Quaratia.Constants.PName, object> assigned;
        private Dictionary<Quaratia.Constants.PName, object> sourceParameters;
        private readonly string name;
        private grNG.KrNq toStringFuncs;
        private grNG.KrNq backupFuncs;
        private grNG.KrNq assignmentFuncs;
        private readonly TrND.prNI providerTypeNode;
        private readonly TrND.prNI typeNode;
        private readonly TrND.prNI nameNode;
        private readonly TrND.prNI parametersNode;
        private readonly orN0.xrNQ propertyTarget;

        private void ApplyProperty(Quaratia.Constants.PName property, Vrr4.GroupElement target, Vrr4.GroupElement source)
        {
            if (this.assigned.ContainsKey(property))
            {
                return;
            }

            // A non-null entry in sourceParameters takes priority; a missing key or a stored null
            // falls through to source[property].fF50().
            var value = (this.sourceParameters.TryGetValue(property, out var found28) ? found28 : null) ?? source[property].fF50();
            target.rnn2(property, value, false);

        }
    }
}
