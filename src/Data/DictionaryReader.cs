using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace LanguageEditor.Data
{
	/// <summary>
	/// Reads a languages folder: one subfolder per culture, named by the culture, each with XML
	/// files of the form &lt;Texts&gt;&lt;Text Id="..." LastModified="..."&gt;text&lt;/Text&gt;&lt;/Texts&gt;.
	/// </summary>
	public class DictionaryReader
	{
		public IEnumerable<Word> Read(string path)
		{
			var words = new List<Word>();
			foreach (string cultureDirectory in Directory.GetDirectories(path))
			{
				string culture = Path.GetFileName(cultureDirectory);
				foreach (string file in Directory.GetFiles(cultureDirectory, "*.xml"))
				{
					words.AddRange(ReadFile(culture, file));
				}
			}
			return words;
		}

		private IEnumerable<Word> ReadFile(string culture, string file)
		{
			string filename = Path.GetFileName(file);
			return XDocument.Load(file).Root.Elements("Text")
				.Select(e => new Word(culture, filename, (string)e.Attribute("Id"), e.Value, (string)e.Attribute("LastModified") ?? string.Empty))
				.ToList();
		}
	}
}
