namespace Lc1K
{
	public partial class Mc1u : WUWq.GridDefinition
	{
	}
}
