using System;

namespace j1J6
{
    /// <summary>
    /// Event data for typed text reaching a control: the text is fixed at construction, and a
    /// handler marks the input handled to keep it from going further (a filtering text box rejects
    /// characters this way).
    /// </summary>
    public class r1JR : EventArgs
    {
        private readonly string text;

        private bool handled;

        public r1JR(string text)
        {
            dLvA.DLvO.MTTr();
            this.text = text;
        }

        public string Text
        {
            get { return text; }
        }

        /// <summary>
        /// Whether a handler has dealt with the input; false until one sets it.
        /// </summary>
        public bool W1J5()
        {
            return handled;
        }

        public void I1J4(bool value)
        {
            handled = value;
        }
    }
}
