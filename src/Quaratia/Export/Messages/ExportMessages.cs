/*
 * Builds the user-facing texts for export by passing fixed keys through Localizer, which returns
 * the translated text when one is loaded and otherwise the key itself. The static constructor
 * resolves twenty-two messages once, on first use of the class. The methods instead pick a key on
 * every call, from an error enum value, a flag or a name count. They then fill the pattern's
 * placeholders through Localizer.TranslateFormat, which applies string.Format to the translated
 * pattern.
 */
using System;
using System.Collections.Generic;
using Quaratia.International;
using Quaratia.Localization;
using Localizer = Quaratia.Localization.Localizer;
using iNq;
namespace Quaratia.Export.Messages {
	public abstract class ExportMessages {
		public static readonly string Message01;
		public static readonly string Message02;
		public static readonly string Message03;
		public static readonly string Message04;
		public static readonly string Message05;
		public static readonly string Message06;
		public static readonly string Message07;
		public static readonly string Message08;
		public static readonly string Message09;
		public static readonly string Message10;
		public static readonly string Message11;
		public static readonly string Message12;
		public static readonly string Message13;
		public static readonly string Message14;
		public static readonly string Message15;
		public static readonly string Message16;
		public static readonly string Message17;
		public static readonly string Message18;
		public static readonly string Message19;
		public static readonly string Message20;
		public static readonly string Message21;
		public static readonly string Message22;
		/// <summary>
		/// Each field is fixed from the translation table as it stands when this constructor first
		/// runs, so a later LoadTranslations or Reset leaves these texts unchanged, while the
		/// methods below look up their keys again on every call.
		/// </summary>
		static ExportMessages()
		{
			VxDz.txDm.oWct5B();
			Message01 = Localizer.Translate(wxDc.FxDB.bJku(233736));
			Message02 = Localizer.Translate(wxDc.FxDB.bJku(233782));
			Message03 = Localizer.Translate(wxDc.FxDB.bJku(233824));
			Message04 = Localizer.Translate(wxDc.FxDB.bJku(233864));
			Message05 = Localizer.Translate(wxDc.FxDB.bJku(233912));
			Message06 = Localizer.Translate(wxDc.FxDB.bJku(234026));
			// Uses the same key as Message05, so the two fields always hold identical text.
			Message07 = Localizer.Translate(wxDc.FxDB.bJku(233912));
			Message08 = Localizer.Translate(wxDc.FxDB.bJku(234080));
			Message09 = Localizer.Translate(wxDc.FxDB.bJku(234254));
			Message10 = Localizer.Translate(wxDc.FxDB.bJku(234356));
			Message11 = Localizer.Translate(wxDc.FxDB.bJku(234472));
			Message12 = Localizer.Translate(wxDc.FxDB.bJku(234624));
			Message13 = Localizer.Translate(wxDc.FxDB.bJku(234772));
			Message14 = Localizer.Translate(wxDc.FxDB.bJku(234902));
			Message15 = Localizer.Translate(wxDc.FxDB.bJku(235062));
			Message16 = Localizer.Translate(wxDc.FxDB.bJku(235268));
			Message17 = Localizer.Translate(wxDc.FxDB.bJku(235436));
			Message18 = Localizer.Translate(wxDc.FxDB.bJku(235528));
			// The second key goes in as a format argument without being translated, so only the
			// pattern is localized; Message21 passes two such arguments, the last shared with
			// Message19.
			Message19 = Localizer.TranslateFormat(wxDc.FxDB.bJku(235586), wxDc.FxDB.bJku(235700));
			Message20 = Localizer.Translate(wxDc.FxDB.bJku(235738));
			Message21 = Localizer.TranslateFormat(wxDc.FxDB.bJku(235858), wxDc.FxDB.bJku(236094), wxDc.FxDB.bJku(235700));
			Message22 = Localizer.Translate(wxDc.FxDB.bJku(236128));
		}
		public static string FormatNameList(IEnumerable<string> names, bool alternate)
		{
			// With exactly two names the heading is a fixed text without placeholders; for any
			// other count the pattern gets the first name and a value from the count minus two,
			// clamped by Math.Max so one name gives 0 rather than -1.
			string message = (!alternate)
				?  (Wgh.zgc.Count(names) != 2) ?  Localizer.TranslateFormat(wxDc.FxDB.bJku(225082), Wgh.zgc.First(names), Wgh.zgc.uT4I(names, Math.Max(Wgh.zgc.Count(names) - 2, 0))) :  Localizer.Translate(wxDc.FxDB.bJku(225262))
				: (Wgh.zgc.Count(names) != 2) ?  Localizer.TranslateFormat(wxDc.FxDB.bJku(224744), Wgh.zgc.First(names), Wgh.zgc.uT4I(names, Math.Max(Wgh.zgc.Count(names) - 2, 0))) :  Localizer.Translate(wxDc.FxDB.bJku(224940));
			// Each name goes through the per-name pattern before joining, and TrimEnd then strips
			// any trailing run of '=', '>', line feed and space characters, so the result never
			// ends in them.
			return  message + Wgh.zgc.iT4y(names, name =>  Localizer.TranslateFormat(wxDc.FxDB.bJku(261812), name)).TrimEnd(new char[] {
				'\x003D', '\x003E', '\x000A', '\x0020'
			});
		}
		/// <summary>
		/// The switch runs on the enum's numeric value minus one, so each case label is one below
		/// the enum value it handles. Reordering or renumbering ValderoErrorType silently changes
		/// which text each error gets.
		/// </summary>
		public static string GetValderoErrorMessage(ValderoErrorType errorType, string message = "", string detail = "")
		{
			// Every label from 0 through 47 is handled, so only enum values below 1 or above 48
			// reach the checks after the switch; for example, an enum value of 8 gives 7 and
			// returns the pattern filled with detail.
			switch ((int)errorType - 1)
			{
			// When global::MelsaVan.StringExtensions.IsEmpty(message) holds, a translated default replaces message as the
			// format argument.
			case 6:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(230536), new object[]
				{
					global::MelsaVan.StringExtensions.IsEmpty(message) ? Localizer.Translate(wxDc.FxDB.bJku(230778)) : message
				});
			case 7:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(226416), detail);
			case 8:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(228826), message);
			case 9:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(226706), detail);
			case 10:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(226792), detail);
			case 11:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(226884), detail);
			case 14:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(226276), message);
			case 15:
				return Localizer.Translate(wxDc.FxDB.bJku(225862));
			case 16:
				return Localizer.Translate(wxDc.FxDB.bJku(228752));
			case 17:
			case 18:
				return Localizer.Translate(wxDc.FxDB.bJku(225992));
			case 19:
				return Localizer.Translate(wxDc.FxDB.bJku(226064));
			case 20:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(227820), message);
			case 21:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(227952), message);
			case 22:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(228268), message);
			case 25:
				return Localizer.Translate(wxDc.FxDB.bJku(226970));
			case 26:
				// An empty message selects a separate key with no placeholder instead of
				// formatting an empty string into the pattern.
				return global::MelsaVan.StringExtensions.IsEmpty(message) ? Localizer.Translate(wxDc.FxDB.bJku(227294)) : Localizer.TranslateFormat(wxDc.FxDB.bJku(227138), message);
			case 27:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(227458), message);
			case 29:
				// The pattern receives message as {0} and, as {1}, the result of yV0.hVt.IT1l over
				// two translated texts.
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(229888), message, yV0.hVt.IT1l(new string[] { Localizer.Translate(wxDc.FxDB.bJku(21882)), Localizer.Translate(wxDc.FxDB.bJku(230388)) }));
			case 0:
			case 2:
			case 28:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(225368), message);
			// These labels return message exactly as passed in, untranslated, so the default empty
			// message gives an empty result.
			case 1:
			case 12:
			case 13:
			case 40:
				return message;
			case 3:
			case 4:
				return Localizer.Translate(wxDc.FxDB.bJku(225634));
			case 5:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(225734), message);
			case 23:
				return Localizer.Translate(wxDc.FxDB.bJku(228934));
			case 24:
				return Localizer.Translate(wxDc.FxDB.bJku(230430));
			case 30:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(229060), message);
			case 31:
				return Localizer.Translate(wxDc.FxDB.bJku(229324));
			case 32:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(229460), message);
			case 33:
				return Localizer.Translate(wxDc.FxDB.bJku(228876));
			case 34:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(230878), message);
			case 36:
				// Argument order differs from the other cases: detail fills {0} and message fills
				// {1}.
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(231294), detail, message);
			case 35:
				return Localizer.Translate(wxDc.FxDB.bJku(231108));
			case 37:
			case 38:
				return Localizer.Translate(wxDc.FxDB.bJku(231156));
			case 39:
				return Localizer.Translate(wxDc.FxDB.bJku(231368));
			case 41:
				return Localizer.Translate(wxDc.FxDB.bJku(231586));
			case 42:
				return Localizer.Translate(wxDc.FxDB.bJku(231712));
			case 43:
				return Localizer.Translate(wxDc.FxDB.bJku(231832));
			case 44:
				return Localizer.Translate(wxDc.FxDB.bJku(231942));
			case 45:
				return Localizer.Translate(wxDc.FxDB.bJku(232068));
			case 46:
				return Localizer.Translate(wxDc.FxDB.bJku(232120));
			case 47:
				return Localizer.Translate(wxDc.FxDB.bJku(232186));
			}
			// Reached only when no label matched, so these two comparisons apply only if those
			// members have values outside 1 to 48; any other unmatched value returns message
			// unchanged.
			return (errorType == ValderoErrorType.ShouldNotPublishToTeam) ?  Localizer.TranslateFormat(wxDc.FxDB.bJku(232246), detail) : (errorType == ValderoErrorType.SamlCannotResetPassword) ?  Localizer.Translate(wxDc.FxDB.bJku(232534)) : message;
		}
		public static string FormatMessageOne(object value)
		{
			// The pattern is looked up on each call, so unlike the static fields it follows the
			// current translation table.
			return Localizer.TranslateFormat(wxDc.FxDB.bJku(232676), value);
		}
		public static string FormatMessageTwo(object value)
		{
			return Localizer.TranslateFormat(wxDc.FxDB.bJku(232776), value);
		}
		/// <summary>
		/// Like the Valdero switch, the labels are the enum value minus one. Any value outside 1–5,
		/// including 0, yields an empty string.
		/// </summary>
		public static string GetLicenseErrorMessage(LicenseErrorType errorType, string detail = "")
		{
			switch ((int)errorType - 1)
			{
			case 0:
				return Localizer.Translate(wxDc.FxDB.bJku(232928));
			// Only this case uses detail; an enum value of 2 maps here.
			case 1:
				return Localizer.TranslateFormat(wxDc.FxDB.bJku(233060), detail);
			case 2:
				return Localizer.Translate(wxDc.FxDB.bJku(233250));
			case 3:
				return Localizer.Translate(wxDc.FxDB.bJku(232858));
			case 4:
				return Localizer.Translate(wxDc.FxDB.bJku(233312));
			default:
				return "";
			}
		}
		public static string FormatComparison(object value, bool alternate = false)
		{
			// value must be an fXY.SXF or the cast throws InvalidCastException; num is computed by
			// KTvH from value and lN7.TTb0(), and the same num goes to iTvd for both sides below.
			var num = ((fXY.SXF)value).KTvH(lN7.TTb0());
			// alternate only switches the third format argument between two yV0.hVt members.
			return  Localizer.TranslateFormat(wxDc.FxDB.bJku(233404), ((fXY.SXF)value).iTvd(num), lN7.TTb0().iTvd(num), !alternate ? yV0.hVt.aT16 : yV0.hVt.aT1r);
		}
	}
}
