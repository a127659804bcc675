/*
 * Singleton whose constructor writes client settings for callouts not yet known. Its instance
 * methods check, enable or clear the per-callout setting keyed by a callout id.
 */
using System;
using System.Collections.Generic;

namespace tAU
{
	public class EA1 : dUeF.wUeL
	{
		private static readonly EA1 instance;

		[System.Runtime.CompilerServices.SpecialName]
		private static EA1 GetInstance()
		{
			return instance;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public static EA1 HAL()
		{
			return GetInstance();
		}

		private EA1()
		{
			RecordNewCallouts();
		}

		/// <summary>
		/// A callout is skipped when JMj already finds its value. Otherwise its value is collected
		/// once, and its key-value pair is stored through QM3 unless mUHS is true and bUHX false.
		/// </summary>
		private static void RecordNewCallouts()
		{
			List<string> list = new List<string>();
			DateTime snapshotTime = DateTime.UtcNow;
			foreach (KeyValuePair<kUe9.QUes.CalloutId, tV0a.TV0l> callout in kUe9.QUes.cUeD)
			{
				string key = callout.Key.ToString();
				string value = callout.Value.ToString();
				if (Quaratia.Client.ClientSettings.JMj(value) != null)
				{
					continue;
				}
				if (!list.Contains(value))
				{
					list.Add(value);
				}
				if (!yUsD.YUs7.mUHS() || yUsD.YUs7.bUHX())
				{
					Quaratia.Client.ClientSettings.QM3(key, value);
				}
			}
			// All collected values share one timestamp taken before the loop.
			foreach (string item in list)
			{
				Quaratia.Client.ClientSettings.VMb(item, snapshotTime.ToString());
			}
		}

		/// <summary>
		/// KUeo(true) is called only when mMY finds no setting for the configs' id.
		/// </summary>
		public void HLvB(kUe9.QUes configs)
		{
			if (Quaratia.Client.ClientSettings.mMY(configs.bUe0.ToString()) != null)
			{
				return;
			}
			configs.KUeo(true);
		}

		public void fLvY(kUe9.QUes configs)
		{
			Quaratia.Client.ClientSettings.gMG(configs.bUe0.ToString());
		}

		public bool qAA(kUe9.QUes.CalloutId calloutId)
		{
			return Quaratia.Client.ClientSettings.mMY(calloutId.ToString()) != null;
		}
	}
}
