using System;
using System.Collections.Generic;
using System.Linq;

namespace LanguageEditor.Data
{
	/// <summary>
	/// All words of one id, from every culture and file.
	/// </summary>
	public class Entry
	{
		private List<Word> words = new List<Word>();

		internal event EventHandler Changed;

		public string Id { get; private set; }

		public bool Modified
		{
			get { return words.Any(w => w.Modified); }
		}

		internal IEnumerable<Word> Words
		{
			get { return words; }
		}

		public void Add(Word word)
		{
			if (Id == null)
			{
				Id = word.Id;
			}
			words.Add(word);
		}

		public bool ContainsCulture(string culture)
		{
			return words.Any(w => w.Culture == culture);
		}

		public IEnumerable<Word> GetWordsByCulture(string culture)
		{
			return words.Where(w => w.Culture == culture).ToList();
		}

		/// <summary>
		/// Gives an empty string for a culture the entry lacks.
		/// </summary>
		public string GetFirstTextByCulture(string culture)
		{
			Word word = words.FirstOrDefault(w => w.Culture == culture);
			return word == null ? string.Empty : word.Text;
		}

		/// <summary>
		/// Gives an empty string for a culture the entry lacks.
		/// </summary>
		public string GetFirstDateByCulture(string culture)
		{
			Word word = words.FirstOrDefault(w => w.Culture == culture);
			return word == null ? string.Empty : word.LastModified;
		}

		public void SetText(string culture, string text)
		{
			foreach (Word word in GetOrCreateWords(culture).Where(w => w.Text != text))
			{
				word.Text = text;
				NotifyChanged();
			}
		}

		public void SetDate(string culture, string date)
		{
			foreach (Word word in GetOrCreateWords(culture).Where(w => w.LastModified != date))
			{
				word.LastModified = date;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gives the culture's words back their text and date as last loaded or saved; a word
		/// created by an edit goes away again.
		/// </summary>
		public void RevertTranslation(string culture)
		{
			words.RemoveAll(w => w.Culture == culture && w.IsNew);
			foreach (Word word in GetWordsByCulture(culture))
			{
				word.Revert();
			}
			NotifyChanged();
		}

		/// <summary>
		/// A culture the entry lacks yet gets a word in a file of the same name as the entry's
		/// other words.
		/// </summary>
		private IEnumerable<Word> GetOrCreateWords(string culture)
		{
			if (!ContainsCulture(culture))
			{
				words.Add(Word.CreateNew(culture, words.First().Filename, Id));
			}
			return GetWordsByCulture(culture);
		}

		private void NotifyChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}
	}
}
