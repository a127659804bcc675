/*
 * Three diagram kinds: None (0, the default), Wireframe and Flow.
 */
namespace Quaratia.Platform
{
    public enum DiagramType
	{
		None, Wireframe, Flow
	}
    
}
