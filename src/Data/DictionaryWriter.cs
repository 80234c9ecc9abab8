/*
 * Writes words back as language files: it groups them by their full target path, saves one Texts
 * document per group, and then marks that group's words as saved so that their Modified turns
 * false.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace LanguageEditor.Data
{
	/// <summary>
	/// Writes every word into path/culture/filename in the format that DictionaryReader reads.
	/// </summary>
	public class DictionaryWriter
	{
		private IEnumerable<Word> words;

		public DictionaryWriter(IEnumerable<Word> words)
		{
			this.words = words;
		}

		public void Write(string path)
		{
			// Each file is overwritten with only the words passed in, in the order they are given;
			// ToList fixes the groups before any file is written.
			foreach (var file in words.GroupBy(w => Path.Combine(path, w.Culture, w.Filename)).ToList())
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file.Key));
				var document = new XDocument(new XElement("Texts", file.Select(w =>
					new XElement("Text", new XAttribute("Id", w.Id), new XAttribute("LastModified", w.LastModified), w.Text))));
				document.Save(file.Key);
				foreach (Word word in file)
				{
					word.MarkAsSaved();
				}
			}
		}
	}
}
