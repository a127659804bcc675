/*
 * Extends oLVf with opening a native control handle, refreshing all controls or one, clearing the
 * selection and applying ULFu zoom.
 */
using System;
using System.Windows.Forms;
using JLVv;
using MLFK;

namespace Contracts
{
	public interface IMasterEditor : oLVf
	{
		void OpenControl(IntPtr control, bool asNestedMaster);

		void Refresh();

		void Refresh(IntPtr control);

		void ClearSelection();

		void SetZoom(ULFu zoomInfo);
	}
}
