/*
 * Holds one library element: a fixed id, a raw name and a parent group, plus a library reference
 * that can be set later through PjXm. MjXA returns the name passed through DfF.nf1.i2JE, while the
 * raw name stays behind the private Name property.
 */
namespace GAx
{
	[System.Diagnostics.DebuggerDisplay("Name = {Name}, ElementId = {ElementId}")]
	public class QAb
	{
		private readonly System.Guid elementId;
		private readonly string name;
		private readonly AnR.MnY parent;
		private GAS.FAn library;
		public QAb(System.Guid elementId, string name, AnR.MnY parent = null)
		{
			Lraj.eraw.uYtZJ6();
			this.elementId = elementId;
			this.name = name;
			// A null parent is replaced by the shared AnR.MnY.gjmH value, so callers can omit the
			// group.
			this.parent = parent ?? AnR.MnY.gjmH;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public System.Guid HjX4()
		{
			return elementId;
		}
		private string Name
		{
			get
			{
				return name;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public string MjXA()
		{
			return DfF.nf1.i2JE(Name);
		}
		[System.Runtime.CompilerServices.SpecialName]
		public AnR.MnY cjXs()
		{
			return parent;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public GAS.FAn vjX9()
		{
			return library;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void PjXm(GAS.FAn value)
		{
			library = value;
		}
	}
}
