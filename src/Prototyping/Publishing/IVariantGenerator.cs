/*
 * Publishing contract that reports async and variant flags, and creates or saves facet-specific
 * variants for a repeater across data sets, within a parent, target page and target frame.
 */
using System.Collections.Generic;

using Ppf;
using pJE;
using RY4;
using doj;
using h49;

namespace Prototyping.Publishing {
	public interface IVariantGenerator {
		bool AsyncBeforeshow { get; }

		bool AsyncRefresh { get; }

		bool CreateVariants { get; }

		void CreateFacetSpecificVariants(opO repeater, List<tJh> dataSets, WYL parent, UoC targetPage, O4E targetFrame);

		void SaveFacetSpecificVariants(opO repeater, List<tJh> dataSets, WYL parent, UoC targetPage, O4E targetFrame);
	}
}
