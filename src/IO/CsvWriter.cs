/*
 * Writes entries as a semicolon-separated table with an "Id" column followed by one column per
 * culture, in the culture order given to the constructor. Each cell holds the first text the entry
 * has for that culture. Line breaks and semicolons inside that text are replaced by tokens so that
 * CsvReader can split rows and columns reliably.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LanguageEditor.Data;

namespace LanguageEditor.IO
{
	class CsvWriter
	{
		const string SEPARATOR = ";";
		const string REPLACEMENT_NEWLINE = "###~NEWLINE~###";
		const string REPLACEMENT_SEMICOLON = "###~SEMICOLON~###";
		/// <summary>
		/// These sequences are enumerated only when Write runs, not when the constructor is called.
		/// </summary>
		private IEnumerable<Entry> entries;
		private IEnumerable<string> cultures;

		public CsvWriter(IEnumerable<Entry> entries, IEnumerable<string> cultures)
		{
			this.entries = entries;
			this.cultures = cultures;
		}

		public void Write(string filename)
		{
			string csvContent = CreateCsvContent();
			// Encoding.UTF8 writes a byte order mark ahead of the text.
			File.WriteAllText(filename, csvContent, Encoding.UTF8);
		}

		private string CreateCsvContent()
		{
			StringBuilder sb = new StringBuilder();
			string csvHeader = GetCsvHeader();
			sb.AppendLine(csvHeader);
			foreach (string line in CreateCsvLines())
			{
				sb.AppendLine(line);
			}
			return sb.ToString();
		}

		string GetCsvHeader()
		{
			// With cultures de-DE and en-US the header is "Id;de-DE;en-US".
			return string.Format("Id{0}{1}", SEPARATOR, string.Join(SEPARATOR, cultures));
		}

		IEnumerable<string> CreateCsvLines()
		{
			List<string> lines = new List<string>();
			foreach (Entry entry in entries)
			{
				StringBuilder translationsLine = new StringBuilder();
				foreach (string culture in cultures)
				{
					// Each cell is preceded by a separator, so the id and two cultures give
					// "Btn;Hallo;Hello".
					translationsLine.AppendFormat("{0}{1}", SEPARATOR, GetTranslationByCulture(entry, culture));
				}
				string line = string.Format("{0}{1}", entry.Id, translationsLine.ToString());
				lines.Add(line);
			}
			return lines;
		}

		private string GetTranslationByCulture(Entry entry, string culture)
		{
			StringBuilder sb = new StringBuilder(entry.GetFirstTextByCulture(culture));
			// Removing "\r" first makes "\r\n" and a bare "\n" both become a single newline token.
			sb.Replace("\r", string.Empty);
			sb.Replace("\n", REPLACEMENT_NEWLINE);
			// Semicolons are escaped after newlines, which is safe because the newline token
			// contains no semicolon. For example, "a;b\r\nc" becomes
			// "a###~SEMICOLON~###b###~NEWLINE~###c".
			sb.Replace(SEPARATOR, REPLACEMENT_SEMICOLON);
			return sb.ToString();
		}
	}
}
