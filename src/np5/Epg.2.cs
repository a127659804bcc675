namespace np5
{
	// The bodies of three dialogs of Epg; the first two wait on lost parts, so this half stays out
	// of the build until they exist:
	// - ShowStyleDialog (bCs2): QLz.gLm has lost its constructor from the client;
	// - ShowPreferences (dCsD): the preferences dialog mLS.RLM is missing, and its page names
	//   (ghVj, lhVL, whVz, oh2w, QhVA) are hidden strings;
	// - ShowSingleKeyPrompt (HCs6): the single-key prompt G4x.o4s (port of build B's GEr.fEy,
	//   without its texts, which are hidden strings).
	public partial class Epg
	{
		partial void ShowStyleDialog(Ppf.opO client)
		{
			QLz.gLm content = FindOpenDialogContent<QLz.gLm>();
			if (content == null)
			{
				content = new QLz.gLm(client);
			}
			content.Khp2();
		}

		partial void ShowPreferences(string text)
		{
			string value;
			// When the given text fails this check, the dialog falls back to its default text.
			if (global::MelsaVan.StringExtensions.IsEmpty(text))
			{
				value = mLS.RLM.ghVj;
			}
			else
			{
				value = text;
			}
			new mLS.RLM(value).Khp2();
		}

		partial void ShowSingleKeyPrompt()
		{
			if (a3j.f3C.fTGa())
			{
				return;
			}
			if (ets.AppSettings.HasShownSingleKeyPref)
			{
				return;
			}
			// The flag is set before the remaining checks, so this prompt is tried at most once
			// even when those checks fail.
			ets.AppSettings.HasShownSingleKeyPref = true;
			if (!ets.AppSettings.mv2q())
			{
				return;
			}
			if (!ets.AppSettings.fv2O())
			{
				return;
			}
			new G4x.o4s().Khp2();
		}
	}
}
