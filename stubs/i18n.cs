// Replaces i18n, the translation library: the texts of a locale are read from the flat JSON file
// Resources/i18n/<locale>.json that the build copies beside the program from src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public enum i18nLocale { ja_JP, en_US, de_DE, fr_FR, ko_KR, zh_CN, zh_TW }

public static class i18n {
	public static string locale = "en_US";

	// A missing file or key throws.
	public static T t<T> (string key) {
		string path = Path.Combine (AppContext.BaseDirectory, "Resources", "i18n", locale + ".json");
		return JsonSerializer.Deserialize<Dictionary<string, T>> (File.ReadAllText (path))[key];
	}
}
