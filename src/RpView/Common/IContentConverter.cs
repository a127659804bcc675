/*
 * Declares two operations on XML strings: returning a string with text applied, and parsing with a
 * dimension.
 */
using System.Diagnostics.CodeAnalysis;
using Quaratia.Platform;

namespace RpView.Common
{
    public interface IContentConverter
    {
		string ApplyText(string xml, string text, Platform.Versioning.VersionNumber shape);

		P5x.t5b Parse(string xml, double dim);
    }
}
