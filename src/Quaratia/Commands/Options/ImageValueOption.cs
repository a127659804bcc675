/*
 * One list option; a struct, so each read from Items yields a copy.
 */
using BrbP;

namespace Quaratia.Commands.Options
{
    public struct ImageValueOption
    {
	    public Jrb4 Icon { get; set; }
	    public string Text { get; set; }
	    public object Value { get; set; }
    }
}
