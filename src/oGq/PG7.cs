/*
 * Holds one library element: an id, a raw name and a category, fixed at construction, plus an
 * owner library that can be set later through GtY6. A null category becomes zuJ.Duk.ftbv.
 */
using System;
using System.Diagnostics;

namespace oGq
{
	[DebuggerDisplay("Name = {Name}, ElementId = {ElementId}")]
	public class PG7
	{
		private readonly Guid elementId;

		private readonly string rawName;

		private readonly zuJ.Duk categoryNode;

		private FGa.TGu owner;

		public PG7(Guid ElementId, string name, zuJ.Duk catNode = null)
		{
			elementId = ElementId;
			rawName = name;
			categoryNode = catNode ?? zuJ.Duk.ftbv;
		}

		public Guid ttY5()
		{
			return elementId;
		}

		private string Name => rawName;

		public string vtYN()
		{
			return hVv.VV2.DT1g(Name);
		}

		public zuJ.Duk StYn()
		{
			return categoryNode;
		}

		public FGa.TGu HtYY()
		{
			return owner;
		}

		public void GtY6(FGa.TGu a)
		{
			owner = a;
		}
	}
}
