namespace LanguageEditor.Data
{
	/// <summary>
	/// One text of one culture, as it stands in one language file.
	/// </summary>
	public class Word
	{
		private static long count;

		private string savedText;
		private string savedDate;

		public string Culture { get; private set; }
		public string Filename { get; private set; }
		public string Id { get; private set; }
		public string Text { get; set; }
		public string LastModified { get; set; }

		/// <summary>
		/// Words keep the order in which they were made, so that a saved file keeps the order of
		/// its entries.
		/// </summary>
		internal long Order { get; private set; }

		/// <summary>
		/// True when text or date differ from the last load or save, and for a word created by an
		/// edit until it is saved.
		/// </summary>
		public bool Modified
		{
			get { return IsNew || Text != savedText || LastModified != savedDate; }
		}

		internal bool IsNew
		{
			get { return savedText == null; }
		}

		public Word(string culture, string filename, string id, string text, string date)
		{
			Culture = culture;
			Filename = filename;
			Id = id;
			Text = text;
			LastModified = date;
			Order = count++;
			MarkAsSaved();
		}

		/// <summary>
		/// A word that an edit creates; it is not in any file yet.
		/// </summary>
		internal static Word CreateNew(string culture, string filename, string id)
		{
			Word word = new Word(culture, filename, id, string.Empty, string.Empty);
			word.savedText = null;
			return word;
		}

		internal void MarkAsSaved()
		{
			savedText = Text;
			savedDate = LastModified;
		}

		internal void Revert()
		{
			Text = savedText;
			LastModified = savedDate;
		}
	}
}
