using System;

namespace c7p
{
    /// <summary>
    /// Build B's text input event: the text typed (or entered into a field) and whether a
    /// handler has already dealt with it. Cq5j reads that flag, Jq57 sets it.
    /// </summary>
    public class z7M : EventArgs
    {
        private readonly string text;

        private bool handled;

        public z7M(string text)
        {
            Lraj.eraw.uYtZJ6();
            this.text = text;
        }

        public string Text
        {
            get { return this.text; }
        }

        /// <summary>Whether the input has been handled.</summary>
        public bool Cq5j()
        {
            return this.handled;
        }

        /// <summary>Marks the input handled or not.</summary>
        public void Jq57(bool value)
        {
            this.handled = value;
        }
    }
}
