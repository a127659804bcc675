/*
 * Exposes a generation flag, two tAhV typefaces (one of them for rendering) and a PName-keyed
 * value lookup returned as object.
 */
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using eAhI;

namespace Contracts
{
	public interface ITypefaceSource
	{
		bool MustGenerateTypeface
		{
			get;
		}

		tAhV Typeface
		{
			get;
		}

		tAhV TypefaceForRender
		{
			get;
		}

		object ValueAsObject(PName name);
	}
}
