/*
 * Supplies folder paths to the k1l4 base. Executable and startup paths come from the WinForms
 * Application class, and the others from Environment special folders. FL0X makes sure the LL5S
 * folder exists, then runs the base setup.
 */
using System;
using System.IO;
using y1l8;
using aLGi;
using static Quaratia.Win32Wrapper.Kernel32;
using tLGm;
using dLvA;
using EVXj;
using lLQ0;
using yUsD;
using AIVB;

namespace zqVb
{
	public class TqVj : k1l4
	{
		/// <summary>
		/// Static, so every instance shares one handle, and EL5a opens it only while it is still
		/// zero.
		/// </summary>
		private static IntPtr fileHandle;

		public TqVj()
		{
			DLvO.MTTr();
			c1lp(System.Windows.Forms.Application.StartupPath);
		}

		public override string WL5f()
		{
			return System.Windows.Forms.Application.ExecutablePath;
		}

		protected override string dL5k()
		{
			return StringExtensions.IfEmpty(YUs7.AppTemporaryPath, Path.GetTempPath());
		}

		protected override string tL57()
		{
			return StringExtensions.IfEmpty(YUs7.AppTemporaryPath, System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + ELQe.ULf1(547194));
		}

		public override void FL0X()
		{
			// Created before base.FL0X, so the folder exists whenever the base setup runs.
			if (!Directory.Exists(LL5S()))
			{
				Directory.CreateDirectory(LL5S());
			}
			base.FL0X();
			AppTemporaryPath = XLGb.jLGw(AppTemporaryPath);
			u1ar(XLGb.jLGw(oL5e()));
		}

		public override void EL5a()
		{
			if (fileHandle == IntPtr.Zero)
			{
				// OPEN_EXISTING makes the open fail unless the hL5v() path already exists, and
				// FILE_SHARE_NONE keeps other opens out while the handle stays open.
				fileHandle = gLGd.JLEb(
					hL5v(),
					Quaratia.Win32Wrapper.Kernel32.FileAccess.GENERIC_ALL,
					FileShareMode.FILE_SHARE_NONE,
					IntPtr.Zero,
					FileCreationDisposition.OPEN_EXISTING,
					33554432u,
					IntPtr.Zero
				);
			}
		}

		public override string kL5u()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
		}

		public override string LL5S()
		{
			return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + ELQe.ULf1(547210);
		}

		public override string mL5K()
		{
			return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), sIVi.UIVh(ELQe.ULf1(547240)));
		}
	}
}
