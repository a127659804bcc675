/*
 * Declares conversion of text by format and buffer type, and creation of an attributed string at a
 * given font size.
 */
using System;

namespace AppServices {
    public interface ITextServices
    {
        String Convert(string text, string format, tV0a.TV0l bufferType);
        c17M.P17A CreateAttributedString(string text, double fontSize);
    }
}
