using Quaratia.Platform.Drawing;
using Shapes.Speech;
using Xunit;
using Vector2D = global::Geometry.Vector2D;

namespace Quaratia.Tests
{
    // Speech bubble shape: the notch hangs from the bottom edge, 20 units at most, starts past the corner radius, and mirrors to the right side.
    public class SpeechBubbleNotchTests
    {
        private static void AssertNear(Vector2D expected, Vector2D actual)
        {
            Assert.Equal(expected.X, actual.X, 6);
            Assert.Equal(expected.Y, actual.Y, 6);
        }

        [Fact]
        public void NotchSitsOnTheBottomEdgeAndMirrorsForTheRightSide()
        {
            var wide = new gxqi.Qxqy(0, 0, 200, 100);
            double radius;
            var left = SpeechBubble.GetSpeechPoints(wide, 10, true, out radius);
            Assert.Equal(10, radius, 6);
            AssertNear(new Vector2D(0.2, 0.8), left[SmartPoint.SpeechAnchor1]);
            AssertNear(new Vector2D(0.35, 0.8), left[SmartPoint.SpeechAnchor2]);
            AssertNear(new Vector2D(0.275, 1), left[SmartPoint.SpeechNotchPoint]);

            var right = SpeechBubble.GetSpeechPoints(wide, 10, false, out radius);
            AssertNear(new Vector2D(0.65, 0.8), right[SmartPoint.SpeechAnchor1]);
            AssertNear(new Vector2D(0.8, 0.8), right[SmartPoint.SpeechAnchor2]);
            AssertNear(new Vector2D(0.725, 1), right[SmartPoint.SpeechNotchPoint]);

            // A large corner radius is cut to half the shorter side of the body above the notch; the notch starts past it and, with no straight span left, has no width.
            var narrow = new gxqi.Qxqy(0, 0, 100, 200);
            var rounded = SpeechBubble.GetSpeechPoints(narrow, 80, true, out radius);
            Assert.Equal(50, radius, 6);
            AssertNear(new Vector2D(0.5, 0.9), rounded[SmartPoint.SpeechAnchor1]);
            AssertNear(new Vector2D(0.5, 0.9), rounded[SmartPoint.SpeechAnchor2]);
        }
    }
}
