/*
 * Disposable top-level form contract with lifecycle, activation, sizing, display and command-key
 * events, plus window state, bounds, title, centering, bringing to front and closing. BeforeClose
 * carries VariableEventArgs, unlike the plain BeforeClosed and Closed events. Invoke accepts any
 * Delegate to run through the window.
 */
using System;

using Quaratia.Platform;

using h2J;
using Cvq;
using gxqi;

namespace Prototyping.Windows
{
	public interface IFormWindow : IDisposable
	{
		event EventHandler VisibleChanged;

		event EventHandler BeforeClosed;

		event EventHandler Closed;

		event EventHandler Activated;

		event EventHandler Deactivate;

		event EventHandler Load;

		event EventHandler<VariableEventArgs> BeforeClose;

		event EventHandler SizeChanged;

		event EventHandler<gv7> CommandKeyPressed;

		event EventHandler DisplayPropertiesChanged;

		double ContentScale { get; }

		AxFormWindowState AxWindowState { get; set; }

		void BringToFront();

		Qxqy Rect { get; set; }

		string Text { get; set; }

		void Close();

		void Invoke(Delegate method);

		void Center();
	}
}
