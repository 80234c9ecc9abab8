/*
 * Names the four filters of the translation list, maps each one to the text shown for it, and maps
 * that text back to the mode.
 */
using System;
using System.Linq;

namespace LanguageEditor.Language
{
	public enum TranslationFilterMode
	{
		ShowAll,
		ShowUnprocessedOnly,
		ShowModifiedOnly,
		ShowEmptyOnly
	}

	public static class TranslationFilterModeExtensions
	{
		public static string ToDisplayString(this TranslationFilterMode mode)
		{
			switch (mode)
			{
				case TranslationFilterMode.ShowUnprocessedOnly:
					return "Show unprocessed only";
				case TranslationFilterMode.ShowModifiedOnly:
					return "Show modified only";
				case TranslationFilterMode.ShowEmptyOnly:
					return "Show empty only";
				// ShowAll and any value outside the four named ones both give "Show all".
				default:
					return "Show all";
			}
		}

		/// <summary>
		/// The inverse of ToDisplayString, for the text shown in the filter box.
		/// </summary>
		public static TranslationFilterMode FromDisplayString(this string text)
		{
			// Tries each defined mode in turn; a text that no mode gives makes First throw
			// InvalidOperationException.
			return Enum.GetValues(typeof(TranslationFilterMode)).Cast<TranslationFilterMode>()
				.First(mode => mode.ToDisplayString() == text);
		}
	}
}
