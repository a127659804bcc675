using Quaratia.Constants;
using Xunit;

namespace Quaratia.Tests
{
    // Keyboard shortcuts and key triggers: a shortcut packs its modifiers with its key. "Has" tests allow other
    // modifiers (Ctrl held constrains a drag even with Shift), "is" tests need exactly those modifiers, a modifier
    // alone is not yet a shortcut, and modifiers are added to or taken off a key without touching the key.
    public class ShortcutModifierKeysTests
    {
        [Fact]
        public void ModifiersAreTestedAddedAndRemovedApartFromTheKey()
        {
            AxKeys save = AxKeys.Control | AxKeys.S;
            AxKeys saveAs = AxKeys.Control | AxKeys.Shift | AxKeys.S;

            Assert.True(save.HasControlKey());
            Assert.True(saveAs.HasControlKey());
            Assert.True(save.IsControlKey());
            Assert.False(saveAs.IsControlKey());
            Assert.True(saveAs.IsControlShiftKey());
            Assert.False(save.HasShiftKey());
            Assert.False((AxKeys.Alt | AxKeys.S).HasControlKey());
            Assert.True((AxKeys.MacControl | AxKeys.S).HasMacControlKeys());
            Assert.False(save.HasMacControlKeys());

            Assert.Equal(AxKeys.S, saveAs.Code());
            Assert.Equal(AxKeys.ControlShift, saveAs.Modifier());
            Assert.True(AxKeys.Shift.IsModifier());
            Assert.False(save.IsModifier());
            Assert.False(AxKeys.None.IsModifier());

            Assert.Equal(saveAs, save.Set(AxKeys.Shift));
            Assert.Equal(save, saveAs.Set(AxKeys.Shift, false));
            Assert.Equal(save, save.Set(AxKeys.Alt, false));

            Assert.True((AxKeys.Control | AxKeys.LeftShift).SpecialShortcut());
            Assert.True(AxKeys.Control.SpecialShortcut());
            Assert.False(save.SpecialShortcut());
        }
    }
}
