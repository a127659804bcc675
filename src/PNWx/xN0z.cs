/*
 * Plain data holder for a dialog control that pairs an editable text string with a label string.
 */
namespace PNWx
{
    public class xN0z : TNOc.DialogControl
    {
        // backing field
        private string text;
        // backing field
        private string label;

        public string Text{get=>text;set=>text=value;}

        public string Label{get=>label;set=>label=value;}
    }
}
