using System.Collections.Generic;

namespace B9h
{
	/// <summary>A text made of paragraphs (build C; build A's e1ao.x1ah).</summary>
	public interface q9c
	{
		IEnumerable<C99.H9E> Paragraphs { get; }
	}
}
