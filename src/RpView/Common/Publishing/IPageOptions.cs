/*
 * Page options covering inclusion, order and a write-only expanded flag, with a Changed event.
 */
using System;

namespace RpView.Common.Publishing
{
    public interface IPageOptions
    {
		bool IsIncluded { get; set; }

		bool IsExpanded { set; }

		event EventHandler Changed;

		int Order { get; }
    }
}
