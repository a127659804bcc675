/*
 * Rich text stored as an array of Paragraph objects.
 */
namespace Quaratia.Axvg.Graphics
{
    public class AttributedString
    {

        public Paragraph[] Paragraphs { get; set; }
    }
}
