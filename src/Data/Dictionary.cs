using System.Collections.Generic;
using System.Linq;

namespace LanguageEditor.Data
{
	/// <summary>
	/// Every entry of a languages folder.
	/// </summary>
	public class Dictionary
	{
		private List<Entry> entries = new List<Entry>();

		/// <summary>
		/// Set whenever an entry changes; cleared by the one who saves.
		/// </summary>
		public bool Modified { get; set; }

		public Entry[] Entries
		{
			get { return entries.ToArray(); }
		}

		public IEnumerable<Word> Words
		{
			get { return entries.SelectMany(e => e.Words).OrderBy(w => w.Order); }
		}

		public IEnumerable<string> Cultures
		{
			get { return Words.Select(w => w.Culture).Distinct(); }
		}

		/// <summary>
		/// Groups the words by id into entries.
		/// </summary>
		public void AddRange(IEnumerable<Word> words)
		{
			var entriesById = entries.ToDictionary(e => e.Id);
			foreach (Word word in words)
			{
				Entry entry;
				if (!entriesById.TryGetValue(word.Id, out entry))
				{
					entry = new Entry();
					entry.Changed += (sender, e) => Modified = true;
					entriesById.Add(word.Id, entry);
					entries.Add(entry);
				}
				entry.Add(word);
			}
		}

		/// <summary>
		/// An entry is obsolete when none of its words has any text.
		/// </summary>
		public void RemoveObsoleteEntries()
		{
			entries.RemoveAll(e => e.Words.All(w => string.IsNullOrEmpty(w.Text)));
		}

		/// <summary>
		/// The texts of imported entries replace those of the entries with the same id where they
		/// differ. Ids the dictionary lacks are left out: they have no file to be saved in.
		/// </summary>
		public void Update(IEnumerable<Entry> imported)
		{
			var entriesById = entries.ToDictionary(e => e.Id);
			foreach (Entry importedEntry in imported)
			{
				Entry entry;
				if (!entriesById.TryGetValue(importedEntry.Id, out entry))
				{
					continue;
				}
				foreach (Word word in importedEntry.Words)
				{
					if (entry.GetFirstTextByCulture(word.Culture) != word.Text)
					{
						entry.SetText(word.Culture, word.Text);
					}
				}
			}
		}
	}
}
