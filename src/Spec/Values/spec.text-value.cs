/*
 * Exposes a read-only Text string on top of the fyTZ.GyTX base.
 */
namespace Spec.Values
{
    public class TextValue : fyTZ.GyTX
    {
        private readonly string _text;

        public string Text
        {
            get { return _text; }
        }
    }
}
