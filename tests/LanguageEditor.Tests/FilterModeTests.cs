using System;
using LanguageEditor.Language;
using Xunit;

namespace LanguageEditor.Tests
{
	public class FilterModeTests
	{
		[Fact]
		public void DisplayStringsRoundTripThroughFilterBoxValues()
		{
			foreach (TranslationFilterMode mode in Enum.GetValues(typeof(TranslationFilterMode)))
			{
				Assert.Equal(mode, mode.ToDisplayString().FromDisplayString());
			}
			Assert.Equal(TranslationFilterMode.ShowAll, (TranslationFilterMode)0);
		}
	}
}
