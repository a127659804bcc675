/*
 * Wraps an ICustomContent as a command with an optional keyboard shortcut, and holds display flags
 * whose setters raise ValueChanged so listeners can react; only EnableHighFrameRate changes
 * without raising it.
 */
using System;
using Quaratia.Component;
using Quaratia.Platform.Component.Commands;
using Quaratia.Themes;
using Quaratia.UIElements;
using Keys = global::System.Windows.Forms.Keys;

namespace Quaratia.Platform.Component.Commands
{
	public class CustomCommand : BasicCommand
	{
		/// <summary>
		/// The Value assignment goes through the overridden setter below, so passing a null value
		/// throws InvalidOperationException here.
		/// </summary>
		public CustomCommand(ICustomContent value, Keys? shortcut = null)
			: base(CommandType.RectangleF)
		{
			Value = value;
			Shortcut = shortcut;
		}

		public override object Value
		{
			set
			{
				// A null value also fails the is check and throws, not only content of another
				// type.
				if (!(value is ICustomContent)) { throw new InvalidOperationException(); }
				base.Value = (ICustomContent)value;
			}
		}

		public event EventHandler ValueChanged;
		/// <summary>
		/// Raised on every set of these flags, even when the new value equals the old one.
		/// </summary>
		private void OnValueChanged()
		{
			if (this.ValueChanged != null)
			{
				this.ValueChanged(this, EventArgs.Empty);
			}
		}


		bool readOnly = false;
		public bool ReadOnly
		{
			get { return readOnly; }
			set
			{
				readOnly = value;
				OnValueChanged();
			}
		}

		bool autoWidth = false;
		public bool AutoWidth
		{
			get { return autoWidth; }
			set
			{
				autoWidth = value;
				OnValueChanged();
			}
		}

		bool monospsace = false;
		public bool Monospace
		{
			get { return monospsace; }
			set
			{
				monospsace = value;
				OnValueChanged();
			}
		}

		bool resizable = false;
		public bool Resizable
		{
			get { return resizable; }
			set
			{
				resizable = value;
				OnValueChanged();
			}
		}

		bool enableHighFrameRate = false;
		public bool EnableHighFrameRate
		{
			get { return enableHighFrameRate; }
			set
			{
				enableHighFrameRate = value;
			}
		}
	}
}
