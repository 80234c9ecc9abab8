/*
 * Tests LanguagePool on the fixture folder, with de-DE as source and en-US as target: loading,
 * editing and saving, marking as processed, reverting and filtering. Each test instance works on
 * its own fresh folder, so a save in one test never reaches another.
 */
using System.IO;
using System.Linq;
using LanguageEditor.Language;
using Xunit;

namespace LanguageEditor.Tests
{
	public class LanguagePoolTests
	{
		private readonly string path = LanguageFolder.Create();

		private LanguagePool Load()
		{
			var pool = new LanguagePool();
			pool.LoadFromFolder(path);
			pool.SourceLanguage = "de-DE";
			pool.TargetLanguage = "en-US";
			return pool;
		}

		/// <summary>
		/// Single throws when the id is not visible or is listed twice, so it also checks the
		/// current filter.
		/// </summary>
		private static TranslationItem Item(LanguagePool pool, string id)
		{
			return pool.VisibleItems.Single(item => item.Id == id);
		}

		[Fact]
		public void LoadDropsObsoleteEntriesAndListsCultures()
		{
			LanguagePool pool = Load();

			// The fixture has five ids. Menu.Gone has empty text in both cultures and is dropped
			// as obsolete, which leaves four, listed in id order; Text is the de-DE source text.
			Assert.Equal(4, pool.TotalNumberOfEntries);
			Assert.Equal(new[] { "Help.About", "Menu.Open", "Menu.Quit", "Menu.Save" }, pool.VisibleItems.Select(item => item.Id));
			Assert.Equal(new[] { "de-DE", "en-US" }, pool.Languages.OrderBy(l => l));
			Assert.Equal("Öffnen", Item(pool, "Menu.Open").Text);
			Assert.False(pool.Modified);
		}

		[Fact]
		public void EditedTranslationIsSavedAndTheRestOfTheFileKept()
		{
			LanguagePool pool = Load();
			TranslationItem item = Item(pool, "Menu.Quit");

			// The en-US Menu.Quit held an empty text. Editing it marks both the item and the pool
			// modified, and saving clears both.
			item.Translation = "Quit";
			Assert.True(item.IsModified);
			Assert.True(item.IsUpToDate);
			Assert.True(pool.Modified);
			pool.SaveToFolder(path);

			Assert.False(item.IsModified);
			Assert.False(pool.Modified);
			LanguagePool reloaded = Load();
			Assert.Equal("Quit", Item(reloaded, "Menu.Quit").Translation);
			Assert.Equal("Save", Item(reloaded, "Menu.Save").Translation);
			Assert.Equal("About", Item(reloaded, "Help.About").Translation);
			// The saved en-US Menu.xml keeps three ids in their loaded order (Open, Save, Quit);
			// the dropped Menu.Gone is no longer written.
			string[] ids = File.ReadAllLines(Path.Combine(path, "en-US", "Menu.xml")).Where(l => l.Contains("Id=")).ToArray();
			Assert.Equal(3, ids.Length);
			Assert.Contains("Menu.Open", ids[0]);
			Assert.Contains("Menu.Save", ids[1]);
			Assert.Contains("Menu.Quit", ids[2]);
		}

		[Fact]
		public void SetAsProcessedLeavesUnprocessedFilterAndSurvivesSave()
		{
			LanguagePool pool = Load();
			pool.FilterMode = TranslationFilterMode.ShowUnprocessedOnly;
			// Only Menu.Save is unprocessed, because its source date is later than its target
			// date.
			Assert.Equal(new[] { "Menu.Save" }, pool.VisibleItems.Select(item => item.Id));

			pool.VisibleItems[0].SetTranslationAsUpToDate();
			// Assigning the same mode again refreshes VisibleItems, and the item just marked as
			// processed drops out.
			pool.FilterMode = pool.FilterMode;
			Assert.Empty(pool.VisibleItems);
			Assert.True(pool.Modified);

			pool.SaveToFolder(path);
			LanguagePool reloaded = Load();
			reloaded.FilterMode = TranslationFilterMode.ShowUnprocessedOnly;
			Assert.Empty(reloaded.VisibleItems);
		}

		[Fact]
		public void RevertGivesLoadedTextBackAndDropsAWordCreatedByAnEdit()
		{
			LanguagePool pool = Load();
			TranslationItem item = Item(pool, "Menu.Save");
			item.Translation = "Save as";
			item.RevertTranslation();
			Assert.Equal("Save", item.Translation);
			// The reverted Menu.Save is back to its loaded state, so it is unmodified but still
			// outdated.
			Assert.False(item.IsUpToDate);
			Assert.False(item.IsModified);

			pool.Languages.Add("fr-FR");
			pool.TargetLanguage = "fr-FR";
			item = Item(pool, "Menu.Save");
			// fr-FR has no words yet, so the edit creates one; the revert removes it again, which
			// leaves an empty translation and "N/A" as the tooltip's target.
			item.Translation = "Enregistrer";
			Assert.True(item.IsModifiedIn("fr-FR"));
			item.RevertTranslation();
			Assert.Equal("", item.Translation);
			Assert.False(item.IsModified);
			// Newlines are swapped for Environment.NewLine so that the expected tooltip matches on
			// any platform.
			Assert.Equal("From\r\n  de-DE\\Menu.xml (2024-02-01)\r\nTo\r\n  N/A".Replace("\r\n", System.Environment.NewLine), item.TooltipText);
		}

		[Fact]
		public void FiltersOnModeAndText()
		{
			LanguagePool pool = Load();
			pool.FilterMode = TranslationFilterMode.ShowEmptyOnly;
			Assert.Equal(new[] { "Menu.Quit" }, pool.VisibleItems.Select(item => item.Id));

			pool.FilterMode = TranslationFilterMode.ShowAll;
			Item(pool, "Menu.Open").Translation = "Open...";
			pool.FilterMode = TranslationFilterMode.ShowModifiedOnly;
			Assert.Equal(new[] { "Menu.Open" }, pool.VisibleItems.Select(item => item.Id));

			pool.FilterMode = TranslationFilterMode.ShowAll;
			// The filter text matches case-insensitively: "ÜBER" finds the text Über, and "menu.s"
			// finds only the id Menu.Save.
			pool.FilterText = "ÜBER";
			Assert.Equal(new[] { "Help.About" }, pool.VisibleItems.Select(item => item.Id));
			pool.FilterText = "menu.s";
			Assert.Equal(new[] { "Menu.Save" }, pool.VisibleItems.Select(item => item.Id));
		}
	}
}
