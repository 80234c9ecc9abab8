/*
 * Tests that drive the translation editor's main window through its menus, grid and dialogs. xUnit
 * builds a new instance for each test, so every test gets its own language folder and a freshly
 * shown form. The constructor writes the shared ApplicationSettings that the form is expected to
 * open with. Dialog-opening actions run inside WithDialog, whose timer answers each modal dialog
 * from within the dialog's own message loop. Dispose removes the form's handlers from the static
 * TranslationItem.Modified event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CncEditor.View;
using LanguageEditor.Configuration;
using LanguageEditor.Language;
using LanguageEditor.View;
using Xunit;

namespace LanguageEditor.Tests
{
	/// <summary>
	/// Drives the main window as a user does, through its menus and controls; needs a display
	/// (Xvfb).
	/// </summary>
	public class MainFormTests : IDisposable
	{
		private readonly string path = LanguageFolder.Create();
		private readonly MainForm form;
		private readonly DataGridView grid;

		public MainFormTests()
		{
			// The settings object is shared by every test, so each constructor sets all three
			// values again before building the form; the title and header checks below rely on
			// them.
			ApplicationSettings.Default.LanguagesPath = path;
			ApplicationSettings.Default.SourceLanguage = "de-DE";
			ApplicationSettings.Default.TargetLanguage = "en-US";
			form = new MainForm();
			form.Show();
			// Lets the shown form process its pending messages before the tests read its controls.
			Application.DoEvents();
			grid = (DataGridView)form.Controls["translationGridView"];
		}

		/// <summary>
		/// The form's handler of the static TranslationItem.Modified goes with it, so that the
		/// edits of later tests do not reach a closed window.
		/// </summary>
		public void Dispose()
		{
			// The static event's backing delegate is read through reflection, from a non-public
			// static field named after the event.
			var handlers = (Delegate)typeof(TranslationItem).GetField("Modified", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			// Only handlers bound to this test's form are removed, leaving any other subscribers
			// in place.
			foreach (Delegate handler in handlers.GetInvocationList().Where(h => h.Target == form))
			{
				TranslationItem.Modified -= (TranslationItem.ModifiedEventHandler)handler;
			}
			form.Dispose();
		}

		private ToolStripMenuItem MenuItem(string menu, string name)
		{
			var item = (ToolStripMenuItem)form.MainMenuStrip.Items[menu];
			return (ToolStripMenuItem)item.DropDownItems[name];
		}

		/// <summary>
		/// Runs the action, which opens modal dialogs one after another, and lets the answers
		/// handle them in turn. Mono's message boxes and folder dialogs are forms of internal
		/// types: T is then Form.
		/// </summary>
		private void WithDialog<T>(Action action, params Action<T>[] answers) where T : Form
		{
			// Holds the dialogs already answered, so a dialog that stays open across several ticks
			// is handed to only one answer.
			var answered = new List<T>();
			// This is the Windows Forms timer, whose Tick runs on the UI thread while action() is
			// blocked in a modal dialog's message loop.
			var timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				// With T as Form, any open form other than the main window matches, including the
				// platform's message boxes.
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f != form && !answered.Contains(f));
				// A dialog may be registered in OpenForms before it is shown, so it is answered
				// only once it is visible.
				if (dialog != null && dialog.Visible)
				{
					answered.Add(dialog);
					// The timer stops before the last answer runs. With two answers, the first
					// dialog gets answers[0] and the timer keeps ticking; the second gets
					// answers[1] and no further tick follows.
					if (answered.Count == answers.Length)
					{
						timer.Stop();
					}
					answers[answered.Count - 1](dialog);
				}
			};
			timer.Start();
			action();
			// If fewer dialogs appear than there are answers, the timer is stopped here by
			// disposing it once the action returns.
			timer.Dispose();
		}

		/// <summary>
		/// Searches the control tree depth-first and matches by caption, because the dialogs
		/// answered with it have no known control names.
		/// </summary>
		private static void ClickButton(Control parent, string text)
		{
			foreach (Control control in parent.Controls)
			{
				if (control is Button && control.Text == text)
				{
					((Button)control).PerformClick();
					return;
				}
				ClickButton(control, text);
			}
		}

		private string Cell(int row, string column)
		{
			return (string)grid.Rows[row].Cells[column].Value;
		}

		private string[] Column(string column)
		{
			// Reads the rows in their current display order, so the result reflects sorting.
			return Enumerable.Range(0, grid.Rows.Count).Select(row => Cell(row, column)).ToArray();
		}

		[Fact]
		public void StartShowsTheFolderInTheGrid()
		{
			Assert.Equal(string.Format("LanguageEditor ({0})", path), form.Text);
			Assert.Equal("4 of 4", form.Controls["labelEntryCount"].Text);
			Assert.Equal("From: German (Germany)", grid.Columns["From"].HeaderText);
			Assert.Equal("Help.About", Cell(0, "Id"));
			Assert.Equal("About", Cell(0, "To"));

			// The lowercase filter still finds the row whose source text is "Beenden", leaving one
			// of the four entries visible.
			form.Controls["textBoxFilter"].Text = "beenden";
			Assert.Equal("1 of 4", form.Controls["labelEntryCount"].Text);
			Assert.Equal("Menu.Quit", Cell(0, "Id"));
		}

		[Fact]
		public void FilterBoxValuesRoundTripToFilterModes()
		{
			var box = (ComboBox)form.Controls["filterModeComboBox"];
			var modes = new List<TranslationFilterMode>
			{
				TranslationFilterMode.ShowAll, TranslationFilterMode.ShowUnprocessedOnly,
				TranslationFilterMode.ShowModifiedOnly, TranslationFilterMode.ShowEmptyOnly
			};
			// The combo box items must appear in this order, and each display string must map back
			// to its mode.
			Assert.Equal(modes, box.Items.Cast<string>().Select(text => text.FromDisplayString()).ToList());
			Assert.Equal("Show all", box.SelectedItem);
		}

		[Fact]
		public void ReplaceChangesEachSelectedTranslationOnce()
		{
			grid.CurrentCell = grid.Rows[1].Cells["To"];
			// Row 1 now has two selected cells, yet its translation must be replaced only once.
			// Applying "e"→"e3" twice would turn "Open" into "Ope33n" instead of "Ope3n".
			grid.Rows[1].Cells["Id"].Selected = true;
			grid.Rows[3].Cells["To"].Selected = true;
			WithDialog<ReplaceDialog>(() => MenuItem("editToolStripMenuItem", "replaceMenuItem").PerformClick(), dialog =>
			{
				dialog.Controls["textBoxFind"].Text = "e";
				dialog.Controls["textBoxReplace"].Text = "e3";
				((Button)dialog.Controls["buttonOk"]).PerformClick();
			});

			Assert.Equal("Ope3n", Cell(1, "To"));
			Assert.Equal("Save3", Cell(3, "To"));
			Assert.Equal("About", Cell(0, "To"));
			// The part of the title before the path must end with the modified marker.
			Assert.EndsWith("*", form.Text.Split('(')[0].Trim());
		}

		[Fact]
		public void OtherLanguageBecomesTheTargetAndIsSavedInItsOwnFolder()
		{
			ToolStripMenuItem to = MenuItem("languageToolStripMenuItem", "toToolStripMenuItem");
			// The drop-down is shown first; its last item is the one that opens the language
			// selection.
			to.ShowDropDown();
			WithDialog<LanguageSelection>(() => to.DropDownItems.Cast<ToolStripItem>().Last().PerformClick(), dialog =>
			{
				var list = (ListBox)dialog.Controls["listBoxCultures"];
				list.SelectedIndex = list.FindStringExact("French (France)");
				((Button)dialog.Controls["buttonOk"]).PerformClick();
			});
			Assert.Equal("To: French (France)", grid.Columns["To"].HeaderText);
			Assert.Equal("fr-FR", ApplicationSettings.Default.TargetLanguage);

			grid.Rows[1].Cells["To"].Value = "Ouvrir";
			MenuItem("fileToolStripMenuItem", "saveToolStripMenuItem").PerformClick();

			Assert.Contains(">Ouvrir<", File.ReadAllText(Path.Combine(path, "fr-FR", "Menu.xml")));
			// After saving, the title no longer shows the modified marker.
			Assert.Equal(string.Format("LanguageEditor ({0})", path), form.Text);
		}

		[Fact]
		public void SaveStaysEnabledForEditsAfterTheFileMenuWasOpenedUnmodified()
		{
			ToolStripMenuItem file = (ToolStripMenuItem)form.MainMenuStrip.Items["fileToolStripMenuItem"];
			// Opening and closing the File menu while nothing is modified must not leave Save
			// disabled for a later edit.
			file.ShowDropDown();
			file.HideDropDown();
			grid.Rows[1].Cells["To"].Value = "Open file";
			MenuItem("fileToolStripMenuItem", "saveToolStripMenuItem").PerformClick();

			Assert.Contains(">Open file<", File.ReadAllText(Path.Combine(path, "en-US", "Menu.xml")));
		}

		[Fact]
		public void ClosingAsksAboutEditsThatTheFilterHides()
		{
			grid.Rows[1].Cells["To"].Value = "Open file";
			// The filter hides the edited Menu.Open row; the close prompt must still appear for
			// that edit.
			form.Controls["textBoxFilter"].Text = "beenden";
			string caption = null;
			WithDialog<Form>(() => form.Close(), dialog =>
			{
				caption = dialog.Text;
				ClickButton(dialog, "Cancel");
			});

			Assert.Equal("Unsaved Content", caption);
			// Cancel in the prompt keeps the window open.
			Assert.True(form.Visible);
		}

		[Fact]
		public void ClosingStaysOpenWhenTheEditsCannotBeSaved()
		{
			grid.Rows[1].Cells["To"].Value = "Open file";
			// A folder where the file belongs cannot be written to, not even by root.
			string menu = Path.Combine(path, "en-US", "Menu.xml");
			File.Delete(menu);
			// A directory is put where Menu.xml belongs, so the save that closing triggers fails.
			Directory.CreateDirectory(menu);
			var captions = new List<string>();
			// Dialogs are answered in order: Yes to save at the prompt, then OK on the error
			// message.
			WithDialog<Form>(() => form.Close(),
				dialog => { captions.Add(dialog.Text); ClickButton(dialog, "Yes"); },
				dialog => { captions.Add(dialog.Text); ClickButton(dialog, "OK"); });

			Assert.Equal(new[] { "Unsaved Content", "Saving Error" }, captions);
			Assert.True(form.Visible);
		}

		[Fact]
		public void AnEditInAnotherPoolLeavesTheWindowAsItIs()
		{
			// Modified is static and therefore shared by all pools, so the form must ignore edits
			// made in a pool it does not show.
			var other = new LanguagePool();
			other.LoadFromFolder(LanguageFolder.Create());
			other.VisibleItems[0].Translation = "Info";

			Assert.Equal(string.Format("LanguageEditor ({0})", path), form.Text);
			Assert.Equal("About", Cell(0, "To"));
		}

		[Fact]
		public void TakeFromCopiesTheSourceTextOfTheSelectedRow()
		{
			// Row 2 is Menu.Quit, whose source text "Beenden" becomes its translation, while other
			// rows are left unchanged.
			grid.CurrentCell = grid.Rows[2].Cells["To"];
			ToolStripMenuItem edit = (ToolStripMenuItem)form.MainMenuStrip.Items["editToolStripMenuItem"];
			edit.ShowDropDown();
			MenuItem("editToolStripMenuItem", "takeFromAsTranslationMenuItem").PerformClick();

			Assert.Equal("Beenden", Cell(2, "To"));
			Assert.Equal("Open", Cell(1, "To"));
		}

		[Fact]
		public void HeaderClickSortsByTheColumnAndASecondClickDescending()
		{
			// A row index of -1 addresses the column header; the protected handler is called
			// through reflection.
			var click = new DataGridViewCellMouseEventArgs(grid.Columns["To"].Index, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
			MethodInfo onClick = typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
			onClick.Invoke(grid, new object[] { click });
			// Ascending order puts the empty translation first.
			Assert.Equal(new[] { "", "About", "Open", "Save" }, Column("To"));

			onClick.Invoke(grid, new object[] { click });
			Assert.Equal(new[] { "Save", "Open", "About", "" }, Column("To"));
		}

		[Fact]
		public void SaveToWritesEveryCultureIntoLanguagesBesideTheCurrentFolder()
		{
			string parent = Path.Combine(Path.GetDirectoryName(path), "Game");
			Directory.CreateDirectory(parent);
			string texts = Path.Combine(parent, "Texts");
			// The current folder becomes Game/Texts, so Save To must write into the sibling
			// Game/Languages.
			Directory.Move(path, texts);
			ApplicationSettings.Default.LanguagesPath = texts;
			// The folder dialog is confirmed at its starting folder with OK.
			WithDialog<Form>(() => MenuItem("fileToolStripMenuItem", "saveToToolStripMenuItem").PerformClick(), dialog => ClickButton(dialog, "OK"));

			string languages = Path.Combine(parent, "Languages");
			Assert.True(File.Exists(Path.Combine(languages, "de-DE", "Menu.xml")));
			Assert.True(File.Exists(Path.Combine(languages, "en-US", "Help.xml")));
			Assert.Equal(string.Format("LanguageEditor ({0})", languages), form.Text);
		}

		[Fact]
		public void OpenLoadsTheFolderThatTheDialogStartsAt()
		{
			string other = LanguageFolder.Create();
			File.Delete(Path.Combine(other, "de-DE", "Help.xml"));
			// Removing Help.xml in both cultures drops Help.About, leaving 3 entries that start
			// with Menu.Open.
			File.Delete(Path.Combine(other, "en-US", "Help.xml"));
			ApplicationSettings.Default.LanguagesPath = other;
			WithDialog<Form>(() => MenuItem("fileToolStripMenuItem", "openMenuItem").PerformClick(), dialog => ClickButton(dialog, "OK"));

			Assert.Equal(string.Format("LanguageEditor ({0})", other), form.Text);
			Assert.Equal("3 of 3", form.Controls["labelEntryCount"].Text);
			Assert.Equal("Menu.Open", Cell(0, "Id"));
		}

		[Fact]
		public void CsvImportUpdatesKnownEntriesAndExportWritesSourceAndTarget()
		{
			string csv = Path.Combine(path, "..", "import.csv");
			// The CSV marker ###~SEMICOLON~### stands for a semicolon inside a translation.
			// Menu.Unknown has no matching entry.
			File.WriteAllText(csv, "Id;de-DE;en-US\nMenu.Quit;Beenden;Exit###~SEMICOLON~###now\nMenu.Unknown;X;Y\n");
			form.ImportCsv(csv);
			Assert.Equal("Exit;now", Cell(2, "To"));
			Assert.Contains("LanguageEditor * (", form.Text);

			string export = Path.Combine(path, "..", "export.csv");
			form.ExportCsv(export);
			string[] lines = File.ReadAllLines(export);
			Assert.Equal("Id;de-DE;en-US", lines[0]);
			Assert.Contains("Menu.Quit;Beenden;Exit###~SEMICOLON~###now", lines);
			// The header plus the four existing entries gives 5 lines, so the unknown import row
			// was not added.
			Assert.Equal(5, lines.Length);
		}

		[Fact]
		public void AboutShowsNameAndVersion()
		{
			string text = null;
			WithDialog<AboutDialog>(() => MenuItem("helpToolStripMenuItem", "aboutToolStripMenuItem").PerformClick(), dialog =>
			{
				text = dialog.Controls["labelProduct"].Text;
				((Button)dialog.Controls["buttonOk"]).PerformClick();
			});
			// Product name and version are separated by a newline.
			Assert.Equal("LanguageEditor\nVersion 1.0.0.0", text);
		}
	}
}
