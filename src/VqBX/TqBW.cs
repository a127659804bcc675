/*
 * Pairs DirectWrite line metrics with a float top and height. Each is read through a readonly
 * getter and written through a setter method. Because it is a struct, setters called on a copy
 * leave the original unchanged, so callers must change the stored variable itself.
 */
namespace VqBX
{
    using SharpDX.DirectWrite;
    
    public struct TqBW
    {
        
        private LineMetrics lineMetrics;
        
        public readonly LineMetrics yqBZ()
        {
            return lineMetrics;
        }
        
        public void AqBS(LineMetrics metrics)
        {
            lineMetrics = metrics;
        }
        
        private float top;
        
        public readonly float NqBK()
        {
            return top;
        }
        
        public void hqBl(float value)
        {
            top = value;
        }
        
        private float height;
        
        public readonly float bqBk()
        {
            return height;
        }
        
        public void KqB7(float value)
        {
            height = value;
        }
    }
}
