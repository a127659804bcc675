/*
 * Holds the options and results of an open-file dialog: whether several files may be picked, the
 * chosen name or names, and a FileOk event raised through OnFileOk.
 */
using Quaratia.Platform.Component.Commands;
using Quaratia.Platform;
using System.Collections.Generic;
using System;


namespace Quaratia.Platform.Component.Commands
{
	public class OpenFileDialogCommand : FileDialogCommandBase
	{
		public OpenFileDialogCommand()
			: base() { }

		private bool multiselect;
		public bool Multiselect
		{
			get { return multiselect; }
			set { multiselect = value; }
		}

		private IEnumerable<string> fileNames;
		public IEnumerable<string> FileNames
		{
			get { return fileNames; }
			set { fileNames = value; }
		}

		private string fileName;
		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		public event EventHandler<h2J.VariableEventArgs> FileOk;

		/// <summary>
		/// Public, so any caller can raise FileOk; with no handler attached it does nothing.
		/// </summary>
		public void OnFileOk(h2J.VariableEventArgs e)
		{
			if (this.FileOk != null)
			{
				this.FileOk(this, e);
			}
		}
	}
}
