/*
 * Disposable text editor contract that exposes its content as plain, attributed and rich text,
 * selection by position and length, undo clearing, font and colour settings, scrolling, read-only
 * and opacity state, and focus and pre-change events.
 */
using System;

using Quaratia.Platform.Controls;

using VOA;
using Y2a;
using h2J;
using gxqi;
using pxAF;
using nxAg;
using vxTb;

namespace Prototyping.Controls {
	public interface ITextEditor : JOH, IDisposable, INamespaceContainer {
		event EventHandler LostFocus;

		event EventHandler GotFocus;

		event EventHandler<VariableEventArgs> BeforeTextChange;

		bool AcceptsTab { get; set; }

		I2u AttributedString { get; set; }

		string Text { get; set; }

		gxAJ Font { set; }

		void ClearUndoBuffer();

		/// <summary>
		/// Omitting length passes 0L, so Select(5) passes start 5 and length 0.
		/// </summary>
		void Select(long start, long length = 0L);

		void SelectAll();

		long SelectionStart { get; }

		long SelectionLength { get; }

		I2u RtfText { get; set; }

		string PlainTextText { get; set; }

		Qxqy TextBounds { get; }

		Capabilities Capabilities { get; set; }

		bool HasScrollBar { get; set; }

		bool VerticalContentAlignmentIsCenter { get; set; }

		void ScrollToCaret();

		bool AcceptsReturn { get; }

		/// <summary>
		/// Only value is required; omitted options pass true, false and true, in that order.
		/// </summary>
		void UpdateOptions(bool value, bool option1 = true, bool option2 = false, bool option3 = true);

		object Info { get; set; }

		void Localize(object text, string layoutOption = null);

		NxAU FontColor { get; set; }

		bool OpacityTextAppliesFontColor { get; set; }

		bool ReadOnly { get; set; }

		double Opacity { get; set; }

		void SetMouseDownPosition();

		double GetVerticalLocationOffset();

		bool IsEmpty { get; }
	}
}
