/*
 * Gathers client, update and license state into a PingInfo and posts it in the background to the
 * address from Rws.ns5J. Create fills the client and update fields from AppSettings,
 * AppHost.Options and IxAq. Build adds the sign-in token and, on request, the license fields. Each
 * Send method then sets EventType and hands the object to Post on a pool thread. Post lets
 * WebRequestHelper.Send drive an HttpWebRequest that WriteRequest fills with the text from
 * Serialize, which flattens every property into string pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using a3j;
using dxAu;
using ets;
using Ewx;
using hVv;
using iNq;
using mw7;
using AppRuntime;
using uUy = global::MelsaVan.StringExtensions;
using rnw;
using UVR;
using Wgh;
using wxDc;

namespace ft5 {

public class PingInfo
{
	/// <summary>
	/// Create and Build leave this null; each Send method assigns it afterward, so an object from
	/// Build alone serializes it through the null replacement in Serialize.
	/// </summary>
	public string EventType { get; set; }

	public Guid InstanceGuid { get; set; }

	public string ClientVersion { get; set; }

	public string ClientEdition { get; set; }

	public string ClientOS { get; set; }

	public string ClientLangFile { get; set; }

	public string DotNetRelease { get; set; }

	public long FirstRunTicks { get; set; }

	public long LastUpdateCheckTicks { get; set; }

	public string VersionAtLastPing { get; set; }

	public string LicenseState { get; set; }

	public long TrialStartTicks { get; set; }

	/// <summary>
	/// Holds the Ticks of the DateTime from IxAq.Lmbh(), in 100-nanosecond units since 0001-01-01,
	/// while the other tick-named fields are copied from AppSettings as stored.
	/// </summary>
	public long TrialExpirationTicks { get; set; }

	public int LastUpdateShown { get; set; }

	public long LastUpdateShownTicks { get; set; }

	public int LastUpdateSkipped { get; set; }

	public long LastUpdateSkippedTicks { get; set; }

	public long LastUpdateDownloadTicks { get; set; }

	public bool IncludeBeta { get; set; }

	public bool ManualCheck { get; set; }

	public bool ForDebug { get; set; }

	public bool DoSignInActivate { get; set; }

	public bool DoSignInCreate { get; set; }

	public bool IgnoreSignInTrial { get; set; }

	public string Licensee { get; set; }

	public string Key { get; set; }

	public string Token { get; set; }

	public string Email { get; set; }

	public bool IsSubscription { get; set; }

	/// <summary>
	/// Build sets this and IsSubscription, Licensee and Key only when includeLicense is true;
	/// otherwise they keep 0, false or null.
	/// </summary>
	public long AppliedKeyDate { get; set; }

	public static PingInfo Create(bool manualCheck = false, bool includeBeta = false)
	{
		PingInfo info = new PingInfo();
		info.InstanceGuid = AppSettings.InstanceGuid;
		info.ClientVersion = lN7.PTbY.ToString();
		RpEdition edition = Configurations.Active.Edition;
		info.ClientEdition = edition.ToString();
		info.ClientOS = uUy.OrIfEmpty(AppHost.Options.BCnS(), FxDB.bJku(51748));
		info.ClientLangFile = VV2.iT1E;
		int dotNetRelease = AppHost.Options.DotNetRelease;
		info.DotNetRelease = dotNetRelease.ToString();
		info.FirstRunTicks = AppSettings.FirstRunDate;
		info.LastUpdateCheckTicks = AppSettings.LastUpdateCheckTime;
		info.VersionAtLastPing = AppSettings.VersionAtLastPing;
		LicenseExpirationState licenseExpirationState = IxAq.ymb4();
		info.LicenseState = licenseExpirationState.ToString();
		info.TrialStartTicks = AppSettings.TrialStartDate;
		DateTime trialExpirationDate = IxAq.Lmbh();
		info.TrialExpirationTicks = trialExpirationDate.Ticks;
		info.LastUpdateShown = AppSettings.LastUpdateShown;
		info.LastUpdateShownTicks = AppSettings.LastUpdateShownTime;
		info.LastUpdateSkipped = AppSettings.LastUpdateSkipped;
		info.LastUpdateSkippedTicks = AppSettings.LastUpdateSkippedTime;
		info.LastUpdateDownloadTicks = AppSettings.DownloadUpdateTime;
		info.IncludeBeta = includeBeta;
		info.ManualCheck = manualCheck;
		// True whenever f3C.RTEg is neither null nor empty.
		info.ForDebug = !string.IsNullOrEmpty(f3C.RTEg);
		return info;
	}

	public static void SendLicensePing()
	{
		// License pings go out only when IxAq.bmbB() is true; otherwise nothing is built or sent.
		if (!IxAq.bmbB())
		{
			return;
		}
		try
		{
			PingInfo info = Build(false, false, true);
			info.EventType = FxDB.bJku(385402);
			// The catch below covers only building the info, because Post runs on a pool thread
			// after this method has returned, so errors raised while posting never reach EV6.RTi4.
			Task.Run(() => Post(info));
		}
		catch (Exception ex)
		{
			EV6.RTi4(ex);
		}
	}

	public static PingInfo Build(bool manualCheck = false, bool includeBeta = false, bool includeLicense = false)
	{
		PingInfo result = Create(manualCheck, includeBeta);
		var token = AppSettings.Tv2y();
		// Token and Email are copied only when HvQv on the stored token is true; otherwise they
		// stay null.
		if (token.HvQv())
		{
			result.Token = token.Token;
			result.Email = token.Email;
		}
		if (includeLicense)
		{
			result.DoSignInActivate = true;
			// smbG is called once per field, with Licensee taken from First and Key from Second.
			result.Licensee = IxAq.smbG().First;
			result.Key = IxAq.smbG().Second;
			result.AppliedKeyDate = AppSettings.AppliedKeyDate;
			result.IsSubscription = IxAq.zmbm();
		}
		return result;
	}

	private static void Post(PingInfo info)
	{
		// WriteRequest is passed as a callback, so it runs against the request that
		// WebRequestHelper.Send creates for the Rws.ns5J address.
		WebRequestHelper.Send(Rws.ns5J(), request => WriteRequest(request, info), false);
	}

	private static void WriteRequest(HttpWebRequest httpWebRequest, PingInfo info)
	{
		// Method and ContentType must be set before GetRequestStream, since HttpWebRequest rejects
		// these changes once the body stream is open.
		httpWebRequest.Method = FxDB.bJku(69484);
		httpWebRequest.ContentType = FxDB.bJku(202750);
		StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream());
		// The serialized text is the single argument of the format string from FxDB.bJku(202820),
		// so it lands wherever that format places {0}.
		streamWriter.Write(FxDB.bJku(202820), (object)info.Serialize());
		streamWriter.Flush();
		streamWriter.Close();
		// The writer is flushed and closed first so the whole body is written; GetResponse then
		// completes the request, and the reply is not read.
		httpWebRequest.GetResponse();
	}

	public static void SendPing(bool alternateEvent = false)
	{
		try
		{
			PingInfo info = Build(false, false, false);
			string eventType;
			if (!alternateEvent)
			{
				eventType = FxDB.bJku(385422);
			}
			else
			{
				eventType = FxDB.bJku(385446);
			}
			info.EventType = eventType;
			// As in SendLicensePing, only the building above is guarded by the catch.
			Task.Run(() => Post(info));
		}
		catch (Exception ex)
		{
			EV6.RTi4(ex);
		}
	}

	public static void SendAlternatePing()
	{
		SendPing(true);
	}

	public static void SendSignInPing(bool ignoreSignInTrial, bool doSignInCreate)
	{
		if (!AppSettings.Tv2y().HvQv())
		{
			return;
		}
		try
		{
			// For example, bmbB true and zmbm true gives false, so no license fields are sent;
			// with zmbm false they are sent, and the IsSubscription that Build copies from zmbm is
			// then always false.
			bool includeLicense = IxAq.bmbB() && !IxAq.zmbm();
			PingInfo info = Build(false, false, includeLicense);
			info.EventType = FxDB.bJku(385472);
			info.IgnoreSignInTrial = ignoreSignInTrial;
			info.DoSignInCreate = doSignInCreate;
			// The two sign-in flags are set after Build because Build takes no parameters for
			// them, and the task starts only after they are in place.
			Task.Run(() => Post(info));
		}
		catch (Exception ex)
		{
			EV6.RTi4(ex);
		}
	}

	/// <summary>
	/// Tick values go through uUy.ToCultureString, ints through uUy.ToCultureString and bools through uUy.ToCultureString, so each
	/// field reaches Hnn.osfI as a string.
	/// </summary>
	public string Serialize()
	{
		// The collection initializer calls Add, so two FxDB keys with equal text would throw
		// ArgumentException here.
		Dictionary<string, string> dictionary = new Dictionary<string, string>
		{
			{
				FxDB.bJku(385488),
				this.EventType
			},

			{
				FxDB.bJku(384716),
				this.InstanceGuid.ToString()
			},

			{
				FxDB.bJku(385510),
				this.ClientVersion
			},

			{
				FxDB.bJku(385540),
				this.ClientEdition
			},

			{
				FxDB.bJku(385570),
				this.ClientOS
			},

			{
				FxDB.bJku(385590),
				this.ClientLangFile
			},

			{
				FxDB.bJku(385622),
				this.DotNetRelease
			},

			{
				FxDB.bJku(385652),
				uUy.ToCultureString(this.FirstRunTicks)
			},

			{
				FxDB.bJku(385682),
				uUy.ToCultureString(this.LastUpdateCheckTicks)
			},

			{
				FxDB.bJku(384744),
				this.VersionAtLastPing
			},

			{
				FxDB.bJku(385726),
				this.LicenseState
			},

			{
				FxDB.bJku(385754),
				uUy.ToCultureString(this.TrialStartTicks)
			},

			{
				FxDB.bJku(385788),
				uUy.ToCultureString(this.TrialExpirationTicks)
			},

			{
				FxDB.bJku(384960),
				uUy.ToCultureString(this.LastUpdateShown)
			},

			{
				FxDB.bJku(385832),
				uUy.ToCultureString(this.LastUpdateShownTicks)
			},

			{
				FxDB.bJku(385036),
				uUy.ToCultureString(this.LastUpdateSkipped)
			},

			{
				FxDB.bJku(385876),
				uUy.ToCultureString(this.LastUpdateSkippedTicks)
			},

			{
				FxDB.bJku(385924),
				uUy.ToCultureString(this.LastUpdateDownloadTicks)
			},

			{
				FxDB.bJku(385974),
				uUy.ToCultureString(this.IncludeBeta)
			},

			{
				FxDB.bJku(386000),
				uUy.ToCultureString(this.ManualCheck)
			},

			{
				FxDB.bJku(386026),
				uUy.ToCultureString(this.ForDebug)
			},

			{
				FxDB.bJku(386046),
				uUy.ToCultureString(this.DoSignInActivate)
			},

			{
				FxDB.bJku(386082),
				uUy.ToCultureString(this.DoSignInCreate)
			},

			{
				FxDB.bJku(386114),
				uUy.ToCultureString(this.IgnoreSignInTrial)
			},

			{
				FxDB.bJku(118326),
				this.Licensee
			},

			{
				FxDB.bJku(118346),
				this.Key
			},

			{
				FxDB.bJku(386152),
				this.Token
			},

			{
				FxDB.bJku(74350),
				this.Email
			},

			{
				FxDB.bJku(386166),
				uUy.ToCultureString(this.IsSubscription)
			},

			{
				FxDB.bJku(383304),
				uUy.ToCultureString(this.AppliedKeyDate)
			}
		};
		foreach (string text in zgc.ITqD<string>(dictionary.Keys))
		{
			// Null values, such as Token and Email when no token passed HvQv, are replaced with
			// the FxDB.bJku(2802) text so Hnn.osfI receives no null values.
			if (dictionary[text] == null)
			{
				dictionary[text] = FxDB.bJku(2802);
			}
		}
		return Hnn.osfI(dictionary);
	}
}
}
