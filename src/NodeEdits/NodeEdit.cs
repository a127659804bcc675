/*
 * Abstract command edit whose subclasses report the node they change through GetNode.
 */
using global::MelsaVanLib.Edits;
using SJf;

namespace NodeEdits
{
	public abstract class NodeEdit : CommandEditBase
	{
		[System.Runtime.CompilerServices.SpecialName]
		public abstract NJO GetNode();
		protected NodeEdit()
			: base(true)
		{
		}
	}
}
