using System.Collections.Generic;

namespace StyleEditing
{
    public partial class StyleSelectorUpdater : hOM0.wOMe
    {
        public readonly oOIL.zOIq StyleLabel;

        /// <summary>
        /// Gives the select list's MaskText and its label's enabled state the same value; it is
        /// true only with named-style capability and a non-null custom style.
        /// </summary>
        public void Update(Quaratia.Components.ComboBox selectList, CO4U.gO41 customStyle, Quaratia.Platform.Controls.Capabilities capabilities, System.Func<List<tA1v.lA1f>> newProps)
        {
            bool enabled;
            if (!StyleSupport.CapabilityExtensions.StyleName(capabilities) || customStyle == null)
            {
                enabled = false;
            }
            else if (VOPp.oOP2.wO5b(customStyle))
            {
                enabled = CO95();
            }
            else
            {
                // This branch also needs the props from newProps to pass the check.
                enabled = CO95() && eVaz.mVap.yV7Q<tA1v.lA1f>(newProps.Invoke());
            }

            // The same value goes to both controls.
            selectList.MaskText = enabled;
            StyleLabel.nO94(enabled);
        }
    }
}
