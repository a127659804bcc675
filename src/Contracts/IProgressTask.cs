/*
 * Task that exposes a progress value, status text, Start, Continue, a completion check, and adding
 * or removing completed handlers.
 */
using System;

namespace Contracts
{
	public interface IProgressTask
	{
		double GetProgress();

		string GetStatusText();

		bool Start();

		void Continue();

		bool IsCompleted();

		void AddCompleted(EventHandler value);

		void RemoveCompleted(EventHandler value);
	}
}
