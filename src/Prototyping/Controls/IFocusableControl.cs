/*
 * Focusable control contract exposing capabilities, a write-only controller, focus state and a
 * GotFocus event, plus reading and adding localize values.
 */
using System;

using Quaratia.Platform.Controls;

using HxxX;
using kxTi;

namespace Prototyping.Controls
{
	public interface IFocusableControl
	{
		Capabilities Capabilities { get; }

		KxTy Controller { set; }

		void Focus();

		void AddLocalizeCommon(lxxp localize);

		event EventHandler GotFocus;

		lxxp Localize { get; }

		bool Focused { get; }
	}
}
