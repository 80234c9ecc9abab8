/*
 * Holds the loaded translation dictionary and the list of items the editor shows, rebuilt for the
 * current source and target cultures. Changing the source language, target language, filter mode
 * or filter text reruns ApplyFilter. ApplyFilter wraps each entry in a TranslationItem, drops
 * items that fail the filter mode or the text filter, sorts what remains and raises FilterChanged.
 * Setting Comparison only re-sorts the visible items.
 */
using LanguageEditor.Data;
using LanguageEditor.IO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanguageEditor.Language
{
	public class LanguagePool
	{
		private Dictionary dictionary = new Dictionary();
		/// <summary>
		/// Source and target cultures default to de-DE and en-US until callers change them.
		/// </summary>
		private string sourceLanguage = "de-DE";
		private string targetLanguage = "en-US";
		private List<string> languages = new List<string>();
		private string filterText = string.Empty;
		private TranslationFilterMode filterMode;
		/// <summary>
		/// By default items are ordered by Id using an ordinal string comparison.
		/// </summary>
		private Comparison<TranslationItem> comparison = (a, b) => string.CompareOrdinal(a.Id, b.Id);
		/// <summary>
		/// This one list is cleared and refilled in place, so a reference taken from VisibleItems
		/// stays current.
		/// </summary>
		private List<TranslationItem> visibleTranslationItems = new List<TranslationItem>();

		public event EventHandler FilterChanged;

		internal Dictionary Dictionary
		{
			get { return dictionary; }
		}

		public string SourceLanguage
		{
			get { return sourceLanguage; }
			set
			{
				sourceLanguage = value;
				ApplyFilter();
			}
		}

		public string TargetLanguage
		{
			get { return targetLanguage; }
			set
			{
				targetLanguage = value;
				ApplyFilter();
			}
		}

		public List<string> Languages
		{
			get { return languages; }
		}

		public bool ContainsCulture(string culture)
		{
			return languages.Contains(culture);
		}

		public TranslationFilterMode FilterMode
		{
			get { return filterMode; }
			set
			{
				filterMode = value;
				ApplyFilter();
			}
		}

		public string FilterText
		{
			// The filter text has no getter. Null or empty shows all items as far as the text
			// filter is concerned.
			set
			{
				filterText = value;
				ApplyFilter();
			}
		}

		public Comparison<TranslationItem> Comparison
		{
			get { return comparison; }
			set
			{
				comparison = value;
				// Re-sorting here does not raise FilterChanged.
				SortVisibleTranslationItems();
			}
		}

		public List<TranslationItem> VisibleItems
		{
			get { return visibleTranslationItems; }
		}

		public int TotalNumberOfEntries
		{
			get { return dictionary.Entries.Length; }
		}

		public bool Modified
		{
			get { return dictionary.Modified; }
		}

		public void LoadFromFolder(string path)
		{
			// Clear resets the filter text but keeps the filter mode, comparison and both
			// cultures. Languages must be refreshed before filtering, because the filter reads the
			// new dictionary.
			Clear();
			LoadDictionary(path);
			UpdateLanguages();
			ApplyFilter();
		}

		public void SaveToFolder(string path)
		{
			DictionaryWriter writer = new DictionaryWriter(dictionary.Words);
			writer.Write(path);
			// The modified flag is cleared only after the writer returns, so a failing write
			// leaves it set.
			dictionary.Modified = false;
		}

		private void Clear()
		{
			dictionary = new Dictionary();
			languages.Clear();
			filterText = string.Empty;
			visibleTranslationItems.Clear();
		}

		private void LoadDictionary(string path)
		{
			dictionary = new Dictionary();
			DictionaryReader reader = new DictionaryReader();
			this.dictionary.AddRange(reader.Read(path));
			// Obsolete entries are removed right after loading, so the counts and filters never
			// see them.
			this.dictionary.RemoveObsoleteEntries();
		}

		private void UpdateLanguages()
		{
			// This replaces the list object, so a list obtained earlier from Languages keeps the
			// old cultures.
			this.languages = new List<string>(dictionary.Cultures);
		}

		private void ApplyFilter()
		{
			visibleTranslationItems.Clear();

			foreach (Entry entry in dictionary.Entries)
			{
				// A new item is created per entry on every filter run, so items from an earlier
				// run are not reused.
				var item = new TranslationItem(entry, sourceLanguage, targetLanguage);
				if (IsFilteredOut(item))
				{
					continue;
				}
				visibleTranslationItems.Add(item);
			}
			SortVisibleTranslationItems();
			NotifyFilterChanged();
		}

		private bool IsFilteredOut(TranslationItem item)
		{
			// An item stays visible only if it passes both the mode filter and the text filter.
			if (IsFilteredOutByFilterMode(item))
			{
				return true;
			}
			if (IsFilteredOutByFilterText(item))
			{
				return true;
			}
			return false;
		}

		private bool IsFilteredOutByFilterMode(TranslationItem item)
		{
			// Each mode hides items that lack its property. Any other mode hides nothing.
			if (filterMode == TranslationFilterMode.ShowUnprocessedOnly && item.IsUpToDate)
			{
				return true;
			}
			if (filterMode == TranslationFilterMode.ShowModifiedOnly && !item.IsModified)
			{
				return true;
			}
			if (filterMode == TranslationFilterMode.ShowEmptyOnly && !item.HasEmptyField)
			{
				return true;
			}
			return false;
		}

		private bool IsFilteredOutByFilterText(TranslationItem item)
		{
			if (string.IsNullOrEmpty(filterText))
			{
				return false;
			}
			// The text filter is a case-insensitive substring match on the id, the source text or
			// the translation. For example, "ok" matches the id "BtnOK".
			if (item.Id.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return false;
			}
			if (item.Text.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return false;
			}
			if (item.Translation.IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return false;
			}
			return true;
		}

		private void SortVisibleTranslationItems()
		{
			// With a null comparison the items keep dictionary order. List.Sort is not stable, so
			// items that compare as equal may be reordered.
			if (comparison != null)
			{
				visibleTranslationItems.Sort(comparison);
			}
		}

		private void NotifyFilterChanged()
		{
			if (FilterChanged != null)
			{
				FilterChanged(this, new EventArgs());
			}
		}
	}
}
