/*
 * Reads a semicolon-separated translation table into entries. The header row names the cultures
 * after its first column, and each later row holds an id followed by one text per culture. Read
 * gets the culture list from the header first and passes it to GetEntry for every row, which
 * checks the column count, builds one Word per culture and restores the escape tokens that
 * CsvWriter puts in place of line breaks and semicolons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LanguageEditor.Data;

namespace LanguageEditor.IO
{
	class CsvReader
	{
		const string SEPARATOR = ";";
		/// <summary>
		/// These tokens must match the ones in CsvWriter exactly, or escaped text would come back
		/// unrestored.
		/// </summary>
		const string REPLACEMENT_NEWLINE = "###~NEWLINE~###";
		const string REPLACEMENT_SEMICOLON = "###~SEMICOLON~###";

		public CsvReader()
		{
		}

		public IEnumerable<Entry> Read(string filename)
		{
			// The header gives the culture order, and every row's columns are matched to it by
			// position.
			IEnumerable<string> cultures = ReadCultures(filename);
			var entries = new List<Entry>();
			foreach (var line in GetTranslationLines(filename))
			{
				entries.Add(GetEntry(line, cultures));
			}
			return entries;
		}

		private IEnumerable<string> ReadCultures(string filename)
		{
			// Skip(1) drops the id column, so a header "Id;de-DE;en-US" yields de-DE and en-US.
			return File.ReadLines(filename).First().Split(Convert.ToChar(SEPARATOR)).Skip(1);
		}

		private IEnumerable<string> GetTranslationLines(string filename)
		{
			// This reads the whole file a second time, skipping the header that ReadCultures
			// consumed.
			return File.ReadAllLines(filename).Skip(1);
		}

		private Entry GetEntry(string line, IEnumerable<string> cultures)
		{
			string[] items = line.Split(Convert.ToChar(SEPARATOR));
			// Each row needs exactly one more column than there are cultures. A blank line splits
			// into a single column and fails this check.
			if (items.Length != cultures.Count() + 1)
			{
				throw new ArgumentException(string.Format("Invalid csv line '{0}'. Too many or too few column count.", line));
			}
			string id = ReadId(items);
			if (string.IsNullOrWhiteSpace(id))
			{
				throw new ArgumentException("Id cannot be null or empty.");
			}
			Entry entry = new Entry();
			for (int column = 0; column < cultures.Count(); column++)
			{
				string culture = ReadCulture(cultures, column);
				// Words read from a table carry no source filename and no date, so both are left
				// empty.
				string filename = "";
				string text = ReadText(items, column);
				string date = "";
				Word word = new Word(culture, filename, id, text, date);
				entry.Add(word);
			}
			return entry;
		}

		private string ReadCulture(IEnumerable<string> cultures, int index)
		{
			return cultures.ToList()[index];
		}

		private string ReadId(IEnumerable<string> items)
		{
			return items.First();
		}

		private string ReadText(IEnumerable<string> items, int index)
		{
			// The offset of one skips the id column. Newline tokens come back as "\r\n" even when
			// the original text held a bare "\n".
			StringBuilder sb = new StringBuilder(items.ToArray()[1 + index]);
			sb.Replace(REPLACEMENT_NEWLINE, "\r\n");
			sb.Replace(REPLACEMENT_SEMICOLON, ";");
			return sb.ToString();
		}
	}
}
