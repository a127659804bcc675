using ColorTransforms;
using Xunit;

namespace Quaratia.Tests
{
    // Image properties, colour adjustment: saturation, contrast, brightness and hue make one colour matrix.
    public class ImageColorAdjustmentTests
    {
        // A row of the matrix gives one output channel from red, green, blue, alpha and a constant 1.
        private static double Channel(double[][] matrix, int row, double r, double g, double b)
        {
            return matrix[row][0] * r + matrix[row][1] * g + matrix[row][2] * b + matrix[row][3] + matrix[row][4];
        }

        [Fact]
        public void NoSaturationGivesGreyBrightnessAddsAfterContrastAndHueKeepsGreys()
        {
            var adjust = new ImageColorTransform { On = true, ColorSaturation = 0 };
            Assert.False(adjust.IsIdentity());
            var matrix = adjust.CreateMatrix();
            Assert.Equal(0.3086, Channel(matrix, 0, 1, 0, 0), 6);
            Assert.Equal(0.3086, Channel(matrix, 2, 1, 0, 0), 6);

            matrix = new ImageColorTransform { On = true, ColorContrast = 2, ColorBrightness = 0.1 }.CreateMatrix();
            Assert.Equal(0.6, Channel(matrix, 0, 0.5, 0, 0), 6);
            Assert.Equal(1.1, Channel(matrix, 1, 0, 0.75, 0), 6);

            matrix = new ImageColorTransform { On = true, HueRotation = 120 }.CreateMatrix();
            Assert.Equal(0.4, Channel(matrix, 0, 0.4, 0.4, 0.4), 6);
            Assert.Equal(0.4, Channel(matrix, 2, 0.4, 0.4, 0.4), 6);
            Assert.True(Channel(matrix, 1, 1, 0, 0) > Channel(matrix, 0, 1, 0, 0));

            Assert.True(new ImageColorTransform { On = false, ColorSaturation = 0 }.IsIdentity());
        }
    }
}
