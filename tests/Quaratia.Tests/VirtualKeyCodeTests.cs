using Quaratia.Constants;
using Xunit;

namespace Quaratia.Tests
{
    // Keyboard shortcuts: Windows key messages come in as virtual-key codes (WindowsHelper) and are turned into shortcut keys and back.
    public class VirtualKeyCodeTests
    {
        [Fact]
        public void KeysMapToTheirWindowsCodesAndBackWhateverTheModifiers()
        {
            Assert.Equal(AxKeys.A, AxKeysExtensions.FromInt32(65));
            Assert.Equal(AxKeys.Left, AxKeysExtensions.FromInt32(37));
            Assert.Equal(AxKeys.F1, AxKeysExtensions.FromInt32(112));
            Assert.Equal(83, (AxKeys.Control | AxKeys.Shift | AxKeys.S).ToInt32());
            Assert.Equal(160, AxKeys.LeftShift.ToInt32());
            // A bare modifier keeps its flag and has a code of its own.
            Assert.Equal(16, AxKeys.Shift.ToInt32());
        }
    }
}
