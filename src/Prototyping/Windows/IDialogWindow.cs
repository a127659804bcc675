/*
 * Describes a disposable dialog window that raises date-range events before closing and when
 * activation is canceled, keeps a settable close-wait start time, and reports its size.
 */
using System;

using QvH;
using VOA;
using UxuM = global::Quaratia.SizeD;

namespace Prototyping.Windows {
	public interface IDialogWindow : JOH, IDisposable {
		event EventHandler<DateRangeEventArgs> BeforeClosed;

		event EventHandler<DateRangeEventArgs> BeforeActivateCanceled;

		DateTime BeforeCloseWaitStart { get; set; }

		UxuM GetDialogSize();
	}
}
