/*
 * Grid layout panel limited to zOIq-derived buttons, adding no behaviour.
 */
namespace dOUd
{
    using LUWj;
    using oOIL;

    public class ButtonPanel<TButton> : GridLayoutPanel<TButton> where TButton : zOIq
    {
        public ButtonPanel() : base()
        {
        }

    }
}
