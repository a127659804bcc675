namespace Quaratia.Localization {
	/// <summary>
	/// The program's named text resources, under the name the files that look here know them by. Their texts are
	/// not in the tree: each is the translation lookup of a key made from its own name, so an untranslated
	/// resource shows its key.
	/// Get and Format look up a key the caller gives.
	/// </summary>
	public static class Strings {
		/// <summary>The translation of key with args put in its placeholders.</summary>
		public static string Format(string key, params object[] args) {
			return Localizer.TranslateFormat(key, args);
		}

		/// <summary>The translation of key; an untranslated key is itself the text.</summary>
		public static string Get(string key) {
			return Localizer.Translate(key);
		}

		public static string EnterValue => Localizer.Translate(nameof(EnterValue));
		public static string Sitemap_ConfigurationPanel_AlwaysApplyToNodesRules => Localizer.Translate(nameof(Sitemap_ConfigurationPanel_AlwaysApplyToNodesRules));
		public static string Sitemap_ConfigurationPanel_DisableFrames => Localizer.Translate(nameof(Sitemap_ConfigurationPanel_DisableFrames));
		public static string Sitemap_ConfigurationPanel_DisplayTitle => Localizer.Translate(nameof(Sitemap_ConfigurationPanel_DisplayTitle));
		public static string Sitemap_ConfigurationPanel_NodeSortingLabel => Localizer.Translate(nameof(Sitemap_ConfigurationPanel_NodeSortingLabel));
		public static string Sitemap_ConfigurationPanel_SeepRulesForIndent => Localizer.Translate(nameof(Sitemap_ConfigurationPanel_SeepRulesForIndent));
		public static string Sitemap_ConfigurationPanel_ShowHiddenNodesLabel => Localizer.Translate(nameof(Sitemap_ConfigurationPanel_ShowHiddenNodesLabel));
		public static string Sitemap_ConfigurationPanel_TextRulesLabel => Localizer.Translate(nameof(Sitemap_ConfigurationPanel_TextRulesLabel));
		public static string Sitemap_GeneralSettings_CollapseWholeTreeOnSelection => Localizer.Translate(nameof(Sitemap_GeneralSettings_CollapseWholeTreeOnSelection));
		public static string ValueNote => Localizer.Translate(nameof(ValueNote));
	}
}
