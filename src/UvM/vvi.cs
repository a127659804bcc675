using System;

namespace UvM
{
	/// <summary>
	/// Text input event data of build C: the text typed (one character from a key message) and
	/// whether a handler took it. A handler that sets the flag keeps the text from being inserted
	/// and from being passed on.
	/// </summary>
	public class vvi : EventArgs
	{
		private readonly string text;

		private bool handled;

		public vvi(string text)
		{
			this.text = text;
		}

		/// <summary>The text typed.</summary>
		public string Text
		{
			get { return text; }
		}

		/// <summary>Whether a handler took (or refused) the text.</summary>
		public bool Xvkg()
		{
			return handled;
		}

		public void EvkP(bool value)
		{
			handled = value;
		}
	}
}
