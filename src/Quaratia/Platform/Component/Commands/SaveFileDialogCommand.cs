/*
 * Adds save-dialog settings to the base class: default extension, file name and starting
 * directory, each stored as given.
 */
using Quaratia.Platform.Component.Commands;
using Quaratia.Platform;

namespace Quaratia.Platform.Component.Commands
{
	public class SaveFileDialogCommand : FileDialogCommandBase
	{
		public SaveFileDialogCommand()
			: base() { }

		private string defaultExtension;
		public string DefaultExtension
		{
			get { return defaultExtension; }
			set { defaultExtension = value; }
		}

		private string fileName;
		public string FileName
		{
			get { return fileName; }
			set
			{
				fileName = value;
			}
		}

		private string initialDirectory;
		public string InitialDirectory
		{
			get { return initialDirectory; }
			set { initialDirectory = value; }
		}
	}
}
