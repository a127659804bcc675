/*
 * Keeps one shared instance, created by the static constructor, that remembers the form being run
 * and starts the Windows Forms message loop on it.
 */
namespace arTr
{
    using System.Windows.Forms;

	public class FormRunner
	{
		static FormRunner()
		{
			current = new FormRunner();
		}

		private static readonly FormRunner current;
		public static FormRunner Current
		{
			get
			{
				return current;
			}
		}
						
		private Form executableForm;

		public Form getCurrentForm()
		{
			return executableForm;
		}

		public void setCurrentForm(Form value)
		{
			executableForm = value;
		}

		public void run(Form form)
		{
			// The form is recorded before Application.Run blocks, so getCurrentForm returns it
			// while the loop runs.
			setCurrentForm(form);
			Application.AddMessageFilter(new Axi3.WxiV());
			Application.Run(form);
		}
		
	}
}
