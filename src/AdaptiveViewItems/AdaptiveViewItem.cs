/*
 * Holds one eOn7 view as a list entry and returns it through GetView.
 */
using COnD;
using HUwh;

namespace AdaptiveViewItems
{
    public class AdaptiveViewItem : IUwm
    {
        private readonly eOn7 view;

        public eOn7 GetView()
        {
            return this.view;
        }
    }
}
