using System;
using System.IO;

namespace LanguageEditor.Tests
{
	/// <summary>
	/// A languages folder in the temp folder: de-DE and en-US, each with Menu.xml and Help.xml.
	/// Menu.Save is outdated in en-US, Menu.Quit has no translation, Menu.Gone has no text at all.
	/// </summary>
	static class LanguageFolder
	{
		public static string Create()
		{
			string path = Path.Combine(Path.GetTempPath(), "LanguageEditorTests", Guid.NewGuid().ToString(), "Languages");
			Write(path, "de-DE", "Menu.xml",
				Text("Menu.Open", "2024-01-01", "Öffnen"),
				Text("Menu.Save", "2024-02-01", "Speichern"),
				Text("Menu.Quit", "2024-01-01", "Beenden"),
				Text("Menu.Gone", "2024-01-01", ""));
			Write(path, "de-DE", "Help.xml", Text("Help.About", "2024-01-01", "Über"));
			Write(path, "en-US", "Menu.xml",
				Text("Menu.Open", "2024-01-01", "Open"),
				Text("Menu.Save", "2024-01-01", "Save"),
				Text("Menu.Quit", "2024-01-01", ""),
				Text("Menu.Gone", "2024-01-01", ""));
			Write(path, "en-US", "Help.xml", Text("Help.About", "2024-01-01", "About"));
			return path;
		}

		private static string Text(string id, string date, string text)
		{
			return string.Format("  <Text Id=\"{0}\" LastModified=\"{1}\">{2}</Text>", id, date, text);
		}

		private static void Write(string path, string culture, string filename, params string[] texts)
		{
			Directory.CreateDirectory(Path.Combine(path, culture));
			File.WriteAllText(Path.Combine(path, culture, filename),
				"<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Texts>\n" + string.Join("\n", texts) + "\n</Texts>\n");
		}
	}
}
