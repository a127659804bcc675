/*
 * Adds constructors that pass a TAF.fA1, a string used twice, a null string and widget props to
 * the base constructor.
 */
namespace SAc
{
	public class JAL : TAF.fA1
	{
		/// <summary>
		/// The cast selects the IEnumerable overload, so this constructor chains there instead of
		/// calling itself.
		/// </summary>
		public JAL(TAF.fA1 a, string b, params Quaratia.Platform.Controls.WidgetSpecificProps[] props)
		:this(a, b, (System.Collections.Generic.IEnumerable<Quaratia.Platform.Controls.
		WidgetSpecificProps>)props)
		{
			Lraj.eraw.uYtZJ6();
		}
		public JAL(TAF.fA1 a, string b, System.Collections.Generic.IEnumerable
		<Quaratia.Platform.Controls.WidgetSpecificProps> c)
		: base (a, (string)null, b, b, c)
		{
			Lraj.eraw.uYtZJ6();
		}
	}
}
