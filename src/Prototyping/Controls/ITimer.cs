/*
 * Disposable timer contract that raises Tick at an Interval and is controlled by Start, Stop or
 * Enabled.
 */
using System;

namespace Prototyping.Controls
{
	public interface ITimer : IDisposable
	{
		int Interval { get; set; }

		event EventHandler Tick;

		void Start();

		void Stop();

		bool Enabled { get; set; }
	}
}
