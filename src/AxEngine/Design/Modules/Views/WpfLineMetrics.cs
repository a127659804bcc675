/*
 * Stores one DirectWrite line's metrics with a width and a top value, each read and written
 * through a get and set method pair.
 */
using SharpDX.DirectWrite;
using Wintellect.PowerCollections;

namespace AxEngine.Design.Modules.Views
{
    /// <summary>
    /// Holds text line metrics together with two extra layout values.
    /// </summary>
    public struct WpfLineMetrics
    {
        private LineMetrics lineMetrics;

        public readonly LineMetrics GetLineMetrics()
        {
            return lineMetrics;
        }

        /// <summary>
        /// Setters change only this struct instance, so calling one on a copy, such as an indexer's
        /// result, leaves the stored value unchanged.
        /// </summary>
        public void SetLineMetrics(LineMetrics value)
        {
            lineMetrics = value;
        }

        private float width;

        public readonly float GetWidth()
        {
            return width;
        }

        public void SetWidth(float value)
        {
            width = value;
        }

        private float top;

        public readonly float GetTop()
        {
            return top;
        }

        public void SetTop(float value)
        {
            top = value;
        }
    }
}
