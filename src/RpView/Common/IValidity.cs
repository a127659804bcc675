/*
 * A contract for a validity flag, an indent level and expand/collapse sequences.
 */
using System.Collections.Generic;

namespace RpView.Common
{
    public interface IValidity
    {
		bool IsValid { get; }

		int Indent { get; set; }

		IEnumerable<Qw3.kwG> Expand();

		IEnumerable<Qw3.kwG> Collapse();
    }
}
