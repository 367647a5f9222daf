/*
 * Maps Unity system languages to Crowdin language codes, returning an empty string for any
 * language not listed.
 */
using UnityEngine;

namespace KingWordGame.Localization {
	public static class CrowdinSystemLanguageExtensions  {
		public static string ToCrowdinCode (this SystemLanguage lang) {
			switch (lang) {
			case SystemLanguage.English:
				return "en";
			case SystemLanguage.German:
				return "de";
			case SystemLanguage.French:
				return "fr";
			case SystemLanguage.Italian:
				return "it";
			case SystemLanguage.Spanish:
				// Spanish alone gets a region-qualified code.
				return "es-ES";
			default:
				return string.Empty;
			}
		}
	}
}
