/*
 * Presents one dictionary entry as a pair: the source text and its translation, for a given source
 * and target culture. Texts and dates are read from the first word the entry has in each culture.
 * An item counts as up to date when the source and target dates are equal strings. Setting a
 * translation stores the text, copies the source date to the target and raises the static Modified
 * event.
 */
using System;
using System.Linq;
using LanguageEditor.Data;

namespace LanguageEditor.Language
{
	public class TranslationItem
	{
		public delegate void ModifiedEventHandler(TranslationItem item);
		/// <summary>
		/// The event is static, so one handler receives changes from every item and gets that item
		/// as its argument.
		/// </summary>
		public static event ModifiedEventHandler Modified;

		private const string NOT_AVAILABLE = "N/A";

		private Entry entry;
		private string sourceCulture;
		private string targetCulture;

		public string Id
		{
			get { return entry.Id; }
		}

		public string Text
		{
			get { return entry.GetFirstTextByCulture(sourceCulture); }
		}

		public string Translation
		{
			get { return entry.GetFirstTextByCulture(targetCulture); }
			set
			{
				// Null is stored as an empty string.
				string newValue = "";
				if (value != null)
				{
					newValue = value;
				}
				// An unchanged value returns early, so the date is not touched and no event is
				// raised.
				if (newValue.Equals(this.Translation))
				{
					return;
				}
				entry.SetText(targetCulture, newValue);

				// Copying the source date makes IsUpToDate true for this item right after an edit.
				string currentDate = entry.GetFirstDateByCulture(sourceCulture);
				entry.SetDate(targetCulture, currentDate);

				if (Modified != null)
				{
					Modified(this);
				}
			}
		}

		public bool IsUpToDate
		{
			get
			{
				string sourceVersion = entry.GetFirstDateByCulture(sourceCulture);
				string targetVersion = entry.GetFirstDateByCulture(targetCulture);
				// The dates are compared as plain strings rather than parsed.
				return sourceVersion.Equals(targetVersion);
			}
		}

		public bool IsTranslated
		{
			get { return !string.IsNullOrEmpty(Translation); }
		}

		public bool IsModified
		{
			get { return entry.Modified; }
		}

		public bool HasEmptyField
		{
			// Whitespace-only text counts as empty in either culture.
			get { return string.IsNullOrWhiteSpace(Text) || string.IsNullOrWhiteSpace(Translation); }
		}

		public string TooltipText
		{
			// The tooltip shows "From" and "To" lines, each followed by an indented description
			// list, such as "de-DE\File.xml (date)".
			get { return string.Format("From{0}  {1}{0}To{0}  {2}", Environment.NewLine, GetSourceDescriptions(), GetTargetDescriptions()); }
		}

		public TranslationItem(Entry entry, string sourceCulture, string targetCulture)
		{
			this.entry = entry;
			this.sourceCulture = sourceCulture;
			this.targetCulture = targetCulture;
		}

		public bool IsModifiedIn(string culture)
		{
			if (!entry.ContainsCulture(culture))
			{
				return false;
			}
			// Returns true if any of the culture's words is modified, not only the first one.
			return entry.GetWordsByCulture(culture).Any(w => w.Modified);
		}

		public void RevertTranslation()
		{
			entry.RevertTranslation(targetCulture);
		}

		public void SetTranslationAsUpToDate()
		{
			// Marks the translation as current without changing its text, in the same way the
			// Translation setter does.
			string version = entry.GetFirstDateByCulture(sourceCulture);
			entry.SetDate(targetCulture, version);
		}

		private string GetSourceDescriptions()
		{
			if (!entry.ContainsCulture(sourceCulture))
			{
				// A culture missing from the entry is shown as "N/A" rather than an empty list.
				return NOT_AVAILABLE;
			}
			string[] sources = GetDescriptions(sourceCulture);
			return string.Join(", ", sources);
		}

		private string GetTargetDescriptions()
		{
			if (!entry.ContainsCulture(targetCulture))
			{
				return NOT_AVAILABLE;
			}
			string[] targets = GetDescriptions(targetCulture);
			return string.Join(", ", targets);
		}

		private string[] GetDescriptions(string culture)
		{
			// Each word becomes "culture\filename (last modified)", and the results are sorted
			// alphabetically.
			return entry.GetWordsByCulture(culture)
				.Select(w => string.Format(@"{0}\{1} ({2})", culture, w.Filename, w.LastModified))
				.OrderBy(text => text)
				.ToArray();
		}
	}
}
