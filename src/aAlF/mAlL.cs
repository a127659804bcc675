/*
 * An SVG element that holds a list of child SVG elements, created empty.
 */
using System.Collections.Generic;

namespace aAlF
{
    public class mAlL : SvgElements.SvgElement
    {

        public mAlL()
        {
            this.XAls = new List<SvgElements.SvgElement>();
        }

        public readonly List<SvgElements.SvgElement> XAls;
    }
}
