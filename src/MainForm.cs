/*
 * Hosts the translation editor window, built around one LanguagePool loaded from the folder named
 * in ApplicationSettings. The pool feeds a virtual-mode grid whose rows are the pool's
 * VisibleItems, and each cell's value, back colour and tooltip is fetched on demand by row index.
 * Filter controls, header clicks and the language menus change the pool's filter, comparison or
 * languages and then call UpdateGridView, which recreates empty rows so the grid reads them again.
 * Edits reach TranslationItem objects through CellValuePushed and the Edit and context menu
 * actions, and the static TranslationItem.Modified event repaints rows and refreshes the caption.
 * OnLoad must attach handlers and load the pool before the first grid rebuild. Saving, CSV import
 * and export, packing and folder changes all work on that same pool and the same settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LanguageEditor.Configuration;
using LanguageEditor.Data;
using LanguageEditor.IO;
using LanguageEditor.Language;
using LanguageEditor.LangPacking;
using LanguageEditor.Properties;
using LanguageEditor.View;
using CncEditor.View;

namespace LanguageEditor
{
    /// <summary>
    /// The grid stores no data of its own, so every row index used below is an index into
    /// languagePool.VisibleItems as they stand after the current filter and sort.
    /// </summary>
    public class MainForm : Form
    {
        #region Work variables

        /// <summary>
        /// Two pairs of description and pattern, so FilterIndex 1 in both CSV dialogs selects the
        /// CSV entry.
        /// </summary>
        private const string CSV_FILTER = "Csv files (*.csv)|*.csv|All files (*.*)|*.*";

        /// <summary>
        /// Static, so GetModifiedIcon hands the same Image instance to every row; this one marks
        /// items modified in the current target language.
        /// </summary>
        private static Image modifiedIcon = Resources.ModifiedIcon;
        /// <summary>
        /// Shown instead when an item is modified, but not in the current target language.
        /// </summary>
        private static Image modifiedIconDifferent = Resources.ModifiedIconDifferent;
        /// <summary>
        /// The only source of entries for the grid, menus, CSV and saving; InitializeLanguagePool
        /// reloads it in place when the folder changes.
        /// </summary>
        private LanguagePool languagePool = new LanguagePool();
        /// <summary>
        /// Index of the column sorted last; -1 matches no column, so the first header click always
        /// sorts ascending.
        /// </summary>
        private int sortedColumn = -1;
        /// <summary>
        /// Direction of the last sort, read by SortColumn to toggle and by UpdateSortGlyph to draw
        /// the arrow.
        /// </summary>
        private bool lastSortAscending;

        /// <summary>
        /// Worked out on every read rather than stored; InitializeLanguagePool and ExportCsv use
        /// it.
        /// </summary>
        private string SourceLanguage
        {
            get
            {
                // Source language is the language the game was originally written in.
                string sourceLanguage = ApplicationSettings.Default.SourceLanguage;
                // The saved setting wins only if the loaded pool has that culture. Otherwise a
                // German UI culture gives de-DE and any other gives en-US. Example: a setting of
                // fr-FR that the pool lacks, with UI culture de-DE, returns de-DE.
                if (languagePool.ContainsCulture(sourceLanguage))
                {
                    return sourceLanguage;
                }
                if (CultureInfo.CurrentCulture.Name == "de-DE")
                {
                    return "de-DE";
                }
                return "en-US";
            }
        }

        private string TargetLanguage
        {
            get
            {
                // Target language is the language to translate.
                string targetLanguage = ApplicationSettings.Default.TargetLanguage;
                // Order of choice: the saved setting if the pool has it, then the UI culture if
                // the pool has it and it differs from SourceLanguage, else en-US. Example: no
                // usable setting, UI culture fr-FR present in the pool and source en-US gives
                // fr-FR.
                if (languagePool.ContainsCulture(targetLanguage))
                {
                    return targetLanguage;
                }
                if (languagePool.ContainsCulture(CultureInfo.CurrentCulture.Name) &&
                    CultureInfo.CurrentCulture.Name != SourceLanguage)
                {
                    return CultureInfo.CurrentCulture.Name;
                }
                return "en-US";
            }
        }

        #endregion

        #region Controls

        /// <summary>
        /// Container passed to both context menus when they are created; Dispose releases it.
        /// </summary>
        private IContainer components;
        private MenuStrip menu;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem exitToolStripMenuItem;
        private Label label;
        private TextBox textBoxFilter;
        /// <summary>
        /// One menu shared by the From and To column headers; its Tag holds the clicked column
        /// index for OnLanguageSelectionItemClicked.
        /// </summary>
        private ContextMenuStrip languageSelection;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem languageToolStripMenuItem;
        private ToolStripMenuItem fromToolStripMenuItem;
        private ToolStripMenuItem toToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem replaceMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem sendToDeveloperToolStripMenuItem;
        private TranslationGridView translationGridView;
        private Label labelEntryCount;
        /// <summary>
        /// Opened by right click and by the Apps key; its actions work on all selected cells.
        /// </summary>
        private ContextMenuStrip entryContextMenu;
        private ToolStripMenuItem revertEntriesContextMenuItem;
        private ToolStripMenuItem revertEntriesMenuItem;
        private ToolStripMenuItem takeFromAsTranslationMenuItem;
        private ToolStripMenuItem takeFromAsTranslationContextMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem setAsLatestMenuItem;
        private ToolStripMenuItem setAsLatestContextMenuItem;
        private ComboBox filterModeComboBox;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem onlineHelpMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem saveToToolStripMenuItem;
        /// <summary>
        /// The Name strings of these five columns are matched literally by the switch statements in
        /// this class, so a renamed column drops out of value lookup, colouring, sorting and the
        /// header menu.
        /// </summary>
        private DataGridViewImageColumn Modified;
        private DataGridViewTextBoxColumn Position;
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn From;
        private DataGridViewTextBoxColumn To;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem exportToCsvMenuItem;
        private ToolStripMenuItem importFromCSVToolStripMenuItem;

        #endregion

        #region Ctor

        /// <summary>
        /// Only the designer layout runs here; handlers, filter modes and data are set up in
        /// OnLoad.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Dll Import

        /// <summary>
        /// Plain Win32 SendMessage, used only by InitializeClearFilterButton to set the filter
        /// box's text margin.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);

        #endregion

        #region Event handlers

        #region MainForm event handlers

        /// <summary>
        /// The order matters: handlers are attached first so later filter changes reach the count
        /// label, the filter combo is filled before anything reads its selection, and the pool is
        /// loaded before UpdateGridView sizes the rows and names the headers from its languages.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            RegisterHandlers();

            InitializeFilterModeBox();
            InitializeClearFilterButton();
            InitializeLanguagePool();
            InitializeGridView();

            UpdateCaption();
        }

        /// <summary>
        /// Runs for every close, also the one started by Application.Exit from the File menu;
        /// HandleUnsavedChanges may set e.Cancel to keep the window open.
        /// </summary>
        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            if (HasUnsavedChanges())
            {
                HandleUnsavedChanges(e);
            }
        }

        #endregion

        #region LanguagePool event handlers

        /// <summary>
        /// Repaints only the row that shows the item, then refreshes the caption star and the Save
        /// item.
        /// </summary>
        private void OnTranslationItemModified(TranslationItem item)
        {
            // Invalidate the entry to represent it as changed.
            InvalidateGridViewRow(item);

            // Add a star beside the title to show the application contains modified content.
            UpdateCaption();
        }

        /// <summary>
        /// Keeps the "visible of total" label in step with the pool whenever its filter result
        /// changes.
        /// </summary>
        private void OnLanguagePoolFilterChanged(object sender, EventArgs e)
        {
            UpdateEntryCountLabel();
        }

        #endregion

        #region TranslationGridView Handlers

        /// <summary>
        /// A left click cycles the sort; a right click opens the language choice, which only the
        /// From and To headers fill.
        /// </summary>
        private void OnDataGridViewColumnHeaderClicked(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                HandleColumnHeaderLeftClicked(e.ColumnIndex);
            }
            else if (e.Button == MouseButtons.Right)
            {
                HandleColumnHeaderRightClicked(e.ColumnIndex);
            }
        }

        /// <summary>
        /// The cell is selected first only when it is not already selected, so an existing
        /// multi-cell selection survives and the menu actions apply to all of it.
        /// </summary>
        private void OnDataGridViewCellClicked(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Make the right mouse button act like the left.
                if (translationGridView.IsValidCell(e.RowIndex, e.ColumnIndex) &&
                    !translationGridView.IsCellSelected(e.RowIndex, e.ColumnIndex))
                {
                    translationGridView.SelectCell(e.RowIndex, e.ColumnIndex);
                }

                // The menu opens even when IsValidCell fails, at the click point measured from
                // that cell.
                OpenCellContextMenu(e);
            }
        }

        /// <summary>
        /// RowIndex is -1 for a header double click, which is ignored; any data cell starts editing
        /// the To cell of its row.
        /// </summary>
        private void OnDataGridViewCellDoubleClicked(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            StartEnterModeForCurrentCell();
        }

        /// <summary>
        /// VirtualMode is on, so the grid calls this for each cell it paints. The two guards leave
        /// the cell empty when the pool has no visible items or the row lies beyond them.
        /// </summary>
        private void OnDataGridViewCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (languagePool.VisibleItems.Count <= 0)
            {
                return;
            }
            if (e.RowIndex >= languagePool.VisibleItems.Count)
            {
                return;
            }

            // Retrieve the value behind a cell
            translationGridView.GetCell(e.RowIndex, e.ColumnIndex).Style.BackColor = GetCellBackColor(e.RowIndex, e.ColumnIndex);
            // The back colour is set on the cell style in the same pass, so the to-do tint follows
            // the current filter and sort order.
            e.Value = GetCellValue(e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Every other column is ReadOnly, so a committed edit always belongs to the To column and
        /// lands in Translation of the row's item; GetItemByRow throws for a row beyond
        /// VisibleItems.
        /// </summary>
        private void OnDataGridViewCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            // Modify the translation of the item
            GetItemByRow(e.RowIndex).Translation = (string)e.Value;
        }

        /// <summary>
        /// Unlike the value handler this also rejects negative rows, which header cells pass in.
        /// </summary>
        private void OnDataGridViewCellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= languagePool.VisibleItems.Count)
            {
                return;
            }

            TranslationItem item = GetItemByRow(e.RowIndex);
            e.ToolTipText = item.TooltipText;
        }

        /// <summary>
        /// Three separate checks, so each key is tested against all of them: Apps opens the menu at
        /// the current cell, Ctrl+R opens the replace dialog, F6 jumps to the filter box.
        /// </summary>
        private void OnDataGridViewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Apps)
            {
                OpenCellContextMenu();
            }

            if (e.Control && e.KeyCode == Keys.R)
            {
                ShowReplaceDialog();
            }

            if (e.KeyCode == Keys.F6)
            {
                textBoxFilter.Focus();
            }
        }

        #endregion

        #region ContextMenu Handlers

        /// <summary>
        /// Enabled states are worked out again from the selection each time the menu opens, using
        /// the same three checks as the Edit menu.
        /// </summary>
        private void OnContextMenuDropDownOpening(object sender, CancelEventArgs e)
        {
            revertEntriesContextMenuItem.Enabled = IsModifiedEntrySelected();
            takeFromAsTranslationContextMenuItem.Enabled = IsSomethingToTranslateFrom();
            setAsLatestContextMenuItem.Enabled = IsNotUpToDateEntrySelected();
        }

        #endregion

        #region Filter box and button Handlers

        /// <summary>
        /// SelectionChangeCommitted fires only for user choices, not for the SelectedIndex set in
        /// InitializeFilterModeBox.
        /// </summary>
        private void OnFilterModeSelectionChanged(object sender, EventArgs e)
        {
            ApplyCurrentFilterMode();
            UpdateGridView();
        }

        /// <summary>
        /// Gives focus back to the grid so keyboard navigation goes on after a mode is picked.
        /// </summary>
        private void OnFilterModeDropDownClosed(object sender, EventArgs e)
        {
            translationGridView.Focus();
        }

        /// <summary>
        /// Every keystroke filters again and rebuilds the rows.
        /// </summary>
        private void OnFilterTextChanged(object sender, EventArgs e)
        {
            languagePool.FilterText = textBoxFilter.Text;
            ApplyCurrentFilterText();
            UpdateGridView();
        }

        /// <summary>
        /// Clearing the text raises TextChanged, so OnFilterTextChanged drops the text filter;
        /// focus then returns to the box.
        /// </summary>
        private void OnFilterClearButtonClicked(object sender, EventArgs e)
        {
            textBoxFilter.Text = "";
            textBoxFilter.Focus();
        }

        #endregion

        #region File menu event handlers

        private void OnFileDropDownOpening(object sender, EventArgs e)
        {
            // Save is enabled only while the pool has unsaved changes; UpdateCaption keeps it so
            // between openings.
            saveToolStripMenuItem.Enabled = languagePool.Modified;
        }

        private void OnFileOpenClicked(object sender, EventArgs e)
        {
            ShowOpenFolderDialog();
        }

        /// <summary>
        /// Only UnauthorizedAccessException is caught and shown; any other save failure passes on
        /// to the caller.
        /// </summary>
        private void OnFileSaveClicked(object sender, EventArgs e)
        {
            try
            {
                SaveLanguages();
            }
            catch (UnauthorizedAccessException)
            {
                HandleAccessException();
            }
        }

        private void OnFileSaveAsClicked(object sender, EventArgs e)
        {
            ShowSaveToDialog();
        }

        /// <summary>
        /// Packs into a fixed zip in the temp folder, hands it to LangMailSender, then deletes it.
        /// Yes saves first, No packs without saving, Cancel returns before any file is made.
        /// </summary>
        private void OnFileSendClicked(object sender, EventArgs e)
        {
            string path = Path.Combine(Path.GetTempPath(), "CustomerLang.zip");
            try
            {
                // Check whether all changes has been saved yet.
                if (languagePool.Modified)
                {
                    DialogResult result = MessageBox.Show("Translation has been changed.\n\nSave modified entries?",
                        "Unsaved Content", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                    switch (result)
                    {
                        case DialogResult.Yes:
                            // User wants the changes to be saved.
                            SaveLanguages();
                            break;

                        case DialogResult.Cancel:
                            // User cancels the operation
                            return;
                    }
                }

                // Mail goes out only when PackTo reports success; the delete runs in either case.
                if (LangPacker.PackTo(path))
                {
                    LangMailSender.Send(path);
                }
                File.Delete(path);
            }
            catch (UnauthorizedAccessException)
            {
                HandleAccessException();
            }
        }

        private void OnFileImportClicked(object sender, EventArgs e)
        {
            HandleCsvImport();
        }

        private void OnFileExportClicked(object sender, EventArgs e)
        {
            HandleCsvExport();
        }

        private void OnFileExitClicked(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion

        #region Edit menu event handlers

        /// <summary>
        /// Worked out again from the current selection on each opening.
        /// </summary>
        private void OnEditDropDownOpening(object sender, EventArgs e)
        {
            revertEntriesMenuItem.Enabled = IsModifiedEntrySelected();
            takeFromAsTranslationMenuItem.Enabled = IsSomethingToTranslateFrom();
            setAsLatestMenuItem.Enabled = IsNotUpToDateEntrySelected();
        }

        private void OnEditReplaceClicked(object sender, EventArgs e)
        {
            ShowReplaceDialog();
        }

        /// <summary>
        /// The caption refresh follows each of these three actions so the star and the Save item
        /// match the new item state.
        /// </summary>
        private void OnEditRevertChangesClicked(object sender, EventArgs e)
        {
            RevertSelectedEntries();

            UpdateCaption();
        }

        private void OnEditTakeFromAsTranslationClicked(object sender, EventArgs e)
        {
            TransferSourceToTargetTextForSelectedEntries();

            UpdateCaption();
        }

        private void OnEditSetAsProcessedClicked(object sender, EventArgs e)
        {
            SetSelectedEntriesUpToDate();

            UpdateCaption();
        }
        
        #endregion

        #region Language selection Strip

        /// <summary>
        /// HandleColumnHeaderRightClicked stored the header's column index in Tag; the column name
        /// decides which language changes, and other names do nothing.
        /// </summary>
        private void OnLanguageSelectionItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int columnIndex = (int)languageSelection.Tag;
            string columnName = GetColumnName(columnIndex);
            switch (columnName)
            {
                case "From":
                    OnLanguageFromItemClicked(sender, e);
                    break;
                case "To":
                    OnLanguageToItemClicked(sender, e);
                    break;
            }
        }

        #endregion

        #region Menu entry selection Handlers

        /// <summary>
        /// An item whose Tag is not a pool language is ignored. The choice is written to both the
        /// pool and ApplicationSettings, so the SourceLanguage property returns it from then on as
        /// well.
        /// </summary>
        private void OnLanguageFromItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string language = e.ClickedItem.Tag as string;
            if (!languagePool.ContainsCulture(language))
            {
                return;
            }

            languagePool.SourceLanguage = language;
            ApplicationSettings.Default.SourceLanguage = language;

            UpdateColumnHeaders();
            UpdateGridView();
        }

        /// <summary>
        /// The "other..." entry has no Tag, so it goes to NewLanguage, which adds the chosen
        /// culture to the pool's Languages.
        /// </summary>
        private void OnLanguageToItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string language = e.ClickedItem.Tag as string;
            if (!languagePool.ContainsCulture(language))
            {
                // Seems to be the "other..." item.
                language = NewLanguage();
            }
            if (!languagePool.ContainsCulture(language))
            {
                // User cancelled
                return;
            }

            languagePool.TargetLanguage = language;
            ApplicationSettings.Default.TargetLanguage = language;

            UpdateColumnHeaders();
            UpdateGridView();
        }

        #endregion

        #region Language menu event handlers

        /// <summary>
        /// The items are rebuilt at every opening, which clears the designer's "..." placeholder
        /// and shows languages added through "other...".
        /// </summary>
        private void OnLanguageFromDropDownOpening(object sender, EventArgs e)
        {
            AddLanguageMenuEntries(fromToolStripMenuItem.DropDown, languagePool.SourceLanguage);
        }

        private void OnLanguageToDropDownOpening(object sender, EventArgs e)
        {
            AddToMenuEntries(toToolStripMenuItem.DropDown);
        }
        #endregion

        #region Help menu event handlers

        /// <summary>
        /// Opens the configured URL with the shell's default handler.
        /// </summary>
        private void OnHelpOnlineHelpClicked(object sender, EventArgs e)
        {
            Process.Start(ApplicationSettings.Default.OnlineHelpUrl);
        }

        private void OnHelpAboutClicked(object sender, EventArgs e)
        {
            AboutDialog aboutDialog = new AboutDialog();
            aboutDialog.ShowDialog();
        }

        #endregion

        #endregion

        #region Initialization

        private void RegisterHandlers()
        {
            languagePool.FilterChanged += OnLanguagePoolFilterChanged;
            // Modified is a static event, so this form is notified for every TranslationItem,
            // including items not currently visible. InvalidateGridViewRow finds no row for those
            // and leaves the grid alone.
            TranslationItem.Modified += OnTranslationItemModified;
        }

        /// <summary>
        /// Items are added in enum declaration order, so index 0 is the enum's first value.
        /// ApplyCurrentFilterMode turns the shown text back with FromDisplayString, so the two
        /// conversions must round-trip.
        /// </summary>
        private void InitializeFilterModeBox()
        {
            foreach (TranslationFilterMode mode in Enum.GetValues(typeof(TranslationFilterMode)))
            {
                filterModeComboBox.Items.Add(mode.ToDisplayString());
            }
            filterModeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The button is square, 2 pixels taller than the text area, placed one pixel up and to the
        /// right. Example: a client area of 474 by 16 gives an 18 by 18 button at (457, -1). Its
        /// width is then passed in the upper 16 bits of the message argument, so 18 becomes 18
        /// &lt;&lt; 16 = 1179648.
        /// </summary>
        private void InitializeClearFilterButton()
        {
            int height = textBoxFilter.ClientSize.Height + 2;

            // Create a (hopefully) transparent button
            Button clearFilterButton = new Button();
            clearFilterButton.Size = new Size(height, height);
            clearFilterButton.Location = new Point(textBoxFilter.ClientSize.Width - clearFilterButton.Width + 1, -1);
            clearFilterButton.Cursor = Cursors.Default;
            clearFilterButton.BackColor = Color.Transparent;
            clearFilterButton.FlatStyle = FlatStyle.Flat;
            clearFilterButton.FlatAppearance.BorderColor = Color.White;
            clearFilterButton.Image = Resources.RemoveFilter;
            clearFilterButton.Click += OnFilterClearButtonClicked;

            // Add the button to the textbox as not to interfere with the textbox functionality (thus child of textbox instead of parent)
            // Now the height of the button doesn't have to be equal to the height of the textbox for the button to appear inside it.
            textBoxFilter.Controls.Add(clearFilterButton);

            // Make sure the text in the filter doesn't overlap the remove-button.
            // This only works for normal textboxes (not multiline textboxes)
            SendMessage(textBoxFilter.Handle, 0xD3, (IntPtr)2, (IntPtr)(clearFilterButton.Width << 16));
        }

        /// <summary>
        /// Also called by ChangeLanguagePath. Any exception from loading is shown in a message box
        /// and the form carries on; after a failed load the two language assignments are skipped.
        /// </summary>
        private void InitializeLanguagePool()
        {
            try
            {
                languagePool.LoadFromFolder(ApplicationSettings.Default.LanguagesPath);
                languagePool.SourceLanguage = SourceLanguage;
                languagePool.TargetLanguage = TargetLanguage;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        /// <summary>
        /// Uses the same rebuild as every later refresh.
        /// </summary>
        private void InitializeGridView()
        {
            UpdateGridView();
        }

        #endregion

        #region Handle Import and Export

        private void HandleCsvImport()
        {
            // Show open-file dialog.
            var dialog = GetOpenCsvFileDialog();
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                // User cancelled import
                return;
            }

            // Do the importing operation.
            ImportCsv(dialog.FileName);
        }

        /// <summary>
        /// Returns a safely modifiable OpenFileDialog instance with properties ready to select a CSV file.
        /// </summary>
        public OpenFileDialog GetOpenCsvFileDialog()
        {
            // A new dialog per call, so callers may change its properties without affecting later
            // calls; with RestoreDirectory false the working directory follows the chosen folder.
            var result = new OpenFileDialog();
            result.Filter = CSV_FILTER;
            result.FilterIndex = 1;
            result.RestoreDirectory = false;
            return result;
        }

        /// <summary>
        /// Imports a CSV file into the LanguagePool.
        /// </summary>
        public void ImportCsv(string filename)
        {
            // Access the csv.
            var reader = new CsvReader();
            // The entries are handed to Dictionary.Update; UpdateGridView then rebuilds the rows
            // so changed items are read again, and the caption shows any resulting change.
            // Exceptions from reading or updating are not caught here.
            IEnumerable<Data.Entry> entries = reader.Read(filename);

            // Update the database with the (presumably) newer version of the entries.
            languagePool.Dictionary.Update(entries);

            // Render the result.
            UpdateGridView();
            UpdateCaption();
        }

        private void HandleCsvExport()
        {
            // Show save-file dialog.
            var dialog = GetSaveCsvFileDialog();
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                // User cancelled export
                return;
            }

            // Do the exporting operation.
            ExportCsv(dialog.FileName);
        }

        /// <summary>
        /// Returns a safely modifiable SaveFileDialog instance with properties ready to select a CSV file.
        /// </summary>
        public SaveFileDialog GetSaveCsvFileDialog()
        {
            // Same setup as the open dialog: a new instance per call with the CSV filter selected.
            var result = new SaveFileDialog();
            result.Filter = CSV_FILTER;
            result.FilterIndex = 1;
            result.RestoreDirectory = false;
            return result;
        }
        
        /// <summary>
        /// Exports the LanguagePool to a CSV file.
        /// </summary>
        public void ExportCsv(string filename)
        {
            // Create a list of languages, that will be the columns in the csv file.
            var languages = new List<string>
            {
                SourceLanguage, TargetLanguage
            };

            // Write the file.
            var writer = new CsvWriter(languagePool.Dictionary.Entries, languages);
            // Writes every dictionary entry, not only the filtered ones. The two columns come from
            // the SourceLanguage and TargetLanguage properties, which read ApplicationSettings
            // again and so follow the language menu choices.
            writer.Write(filename);
        }

        #endregion

        #region Caption Helpers

        /// <summary>
        /// Shows only the message text, not the exception type or stack.
        /// </summary>
        private void HandleException(Exception e)
        {
            MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Example: with unsaved changes and LanguagesPath "Languages" the title reads
        /// "LanguageEditor * (Languages)". Save's enabled state is set here too, so every caption
        /// refresh keeps it in step.
        /// </summary>
        private void UpdateCaption()
        {
            string modifiedSuffix = languagePool.Modified ? " *" : string.Empty;
            Text = string.Format("{0}{1} ({2})", "LanguageEditor", modifiedSuffix, ApplicationSettings.Default.LanguagesPath);
            saveToolStripMenuItem.Enabled = languagePool.Modified;
        }

        #endregion

        #region Modified Checks and Handlers

        /// <summary>
        /// Returns at the first modified entry; an empty dictionary gives false.
        /// </summary>
        private bool HasUnsavedChanges()
        {
            // Every entry is checked, also those that the active filter hides.
            foreach (Entry entry in languagePool.Dictionary.Entries)
            {
                if (entry.Modified)
                {
                    return true;
                }
            }
            return false;
        }

        private void HandleUnsavedChanges(FormClosingEventArgs e)
        {
            try
            {
                // If saving throws UnauthorizedAccessException, the message is shown and the form
                // stays open, so the edits can still be saved to another folder.
                switch (AskForSavingUnsavedChanges())
                {
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;

                    case DialogResult.Yes:
                        SaveLanguages();
                        break;

                    case DialogResult.No:
                        // Not saving, just close.
                        break;
                }
            }
            catch (UnauthorizedAccessException)
            {
                HandleAccessException();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Same wording as the send prompt: Yes saves, No closes without saving, Cancel keeps the
        /// form open.
        /// </summary>
        private DialogResult AskForSavingUnsavedChanges()
        {
            const string caption = "Unsaved Content";
            return MessageBox.Show("Translation has been changed.\n\nSave modified entries?", caption,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
        }

        #endregion

        #region GridView handling helpers

        /// <summary>
        /// Refreshes the row specified.
        /// </summary>
        /// <param name="item">The item in the row to be refreshed.</param>
        private void InvalidateGridViewRow(TranslationItem item)
        {
            // IndexOf gives -1 for an item the filter hides, and then nothing is repainted.
            int rowIndex = languagePool.VisibleItems.IndexOf(item);
            if (rowIndex >= 0)
            {
                InvalidateGridViewRow(rowIndex);
            }
        }

        /// <summary>
        /// Refreshes the row specified.
        /// </summary>
        /// <param name="rowIndex">Index of the row in the DataGridView.</param>
        private void InvalidateGridViewRow(int rowIndex)
        {
            translationGridView.InvalidateRow(rowIndex);
        }

        /// <summary>
        /// Updates the label on the top of the window indicating the number of filtered entries.
        /// </summary>
        private void UpdateEntryCountLabel()
        {
            // Example: 12 visible items out of 340 show "12 of 340".
            int visibleCount = languagePool.VisibleItems.Count;
            int totalCount = languagePool.TotalNumberOfEntries;
            labelEntryCount.Text = string.Format("{0} of {1}", visibleCount, totalCount);
        }

        /// <summary>
        /// Updates the grid view according to the filters.
        /// </summary>
        private void UpdateGridView()
        {
            // Rows are dropped and added again empty because the grid is virtual: each new row
            // pulls its values from VisibleItems by index through CellValueNeeded.
            ClearRows();
            AddEmptyRowsForFilteredItems();

            UpdateColumnHeaders();

            // Apply the filter again to force a recalculation of the visible items.
            languagePool.FilterMode = languagePool.FilterMode;
        }

        private void ClearRows()
        {
            translationGridView.Rows.Clear();
        }

        private void AddEmptyRowsForFilteredItems()
        {
            // Rows.Add(int) rejects a count below 1, hence the early return for an empty filter
            // result.
            if (languagePool.VisibleItems.Count <= 0)
            {
                return;
            }
            translationGridView.Rows.Add(languagePool.VisibleItems.Count);
        }

        private void UpdateColumnHeaders()
        {
            // CultureInfo with useUserOverride false gives the stock English name, and an unknown
            // code throws CultureNotFoundException here. Example: de-DE yields "From: German
            // (Germany)".
            translationGridView.Columns["From"].HeaderText = string.Format("From: {0}",
                new CultureInfo(languagePool.SourceLanguage, false).EnglishName);
            translationGridView.Columns["To"].HeaderText = string.Format("To: {0}",
                new CultureInfo(languagePool.TargetLanguage, false).EnglishName);
        }

        #endregion

        #region Data Grid View helpers

        private void OpenCellContextMenu()
        {
            // With no current cell, as in an empty grid, no menu opens.
            if (translationGridView.CurrentCell == null)
            {
                return;
            }

            // Get the current cell and its rectangle.
            int columnIndex = translationGridView.CurrentCell.ColumnIndex;
            int rowIndex = translationGridView.CurrentRow.Index;
            // The menu opens at the centre of the cell; a cell scrolled out of view gives an empty
            // rectangle, so the menu then appears at the grid's top-left corner.
            Rectangle cellRect = translationGridView.GetCellDisplayRectangle(columnIndex, rowIndex, false);

            // Show the context menu for the cell.
            entryContextMenu.Show(translationGridView, (cellRect.X + (cellRect.Width / 2)), (cellRect.Y + (cellRect.Height / 2)));
        }

        /// <summary>
        /// e.X and e.Y are measured from the clicked cell, so the cell's display origin is added to
        /// get grid coordinates.
        /// </summary>
        private void OpenCellContextMenu(DataGridViewCellMouseEventArgs e)
        {
            // Get the click location of cell.
            Rectangle cellRect = translationGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);

            // Show the context menu for the cell.
            entryContextMenu.Show(translationGridView, (cellRect.X + e.X), (cellRect.Y + e.Y));
        }

        /// <summary>
        /// Whatever column was double-clicked, editing moves to the To cell of that row;
        /// BeginEdit(true) selects the existing text.
        /// </summary>
        private void StartEnterModeForCurrentCell()
        {
            int rowIndex = translationGridView.CurrentRow.Index;
            translationGridView.CurrentCell = translationGridView.Rows[rowIndex].Cells["To"];

            translationGridView.BeginEdit(true);
        }

        #endregion

        #region Sorting helpers and handlers

        /// <summary>
        /// The rows are rebuilt after the comparison changes so each virtual row reads its item
        /// again in the new order.
        /// </summary>
        private void HandleColumnHeaderLeftClicked(int columnIndex)
        {
            SortColumn(columnIndex);
            UpdateSortGlyph(columnIndex);
            UpdateGridView();
        }

        /// <summary>
        /// Its items are rebuilt on each click; right-clicking a header other than From or To shows
        /// it empty.
        /// </summary>
        private void HandleColumnHeaderRightClicked(int columnIndex)
        {
            // Build the language sub-menu
            languageSelection.Items.Clear();
            languageSelection.Tag = columnIndex;
            switch (GetColumnName(columnIndex))
            {
                case "From":
                    AddLanguageMenuEntries(languageSelection, languagePool.SourceLanguage);
                    break;
                case "To":
                    AddToMenuEntries(languageSelection);
                    break;
            }

            // Show it.
            languageSelection.Show(Cursor.Position);
        }

        /// <summary>
        /// Clicking the same column flips the direction only after an ascending sort; any other
        /// column, or a descending state, starts ascending. Example on Id: first click ascending,
        /// second descending, third ascending again.
        /// </summary>
        private void SortColumn(int columnIndex)
        {
            if (columnIndex == sortedColumn && lastSortAscending)
            {
                SortColumnDescending(columnIndex);
            }
            else
            {
                SortColumnAscending(columnIndex);
            }
            sortedColumn = columnIndex;
        }

        /// <summary>
        /// Columns other than Id, From and To leave the pool's comparison as it was but still mark
        /// the state as ascending.
        /// </summary>
        private void SortColumnAscending(int columnIndex)
        {
            switch (GetColumnName(columnIndex))
            {
                case "Id":
                    languagePool.Comparison = CompareAscendingByName;
                    break;
                case "From":
                    languagePool.Comparison = CompareAscendingByText;
                    break;
                case "To":
                    languagePool.Comparison = CompareAscendingByTranslation;
                    break;
            }
            lastSortAscending = true;
        }

        private void SortColumnDescending(int columnIndex)
        {
            switch (GetColumnName(columnIndex))
            {
                case "Id":
                    languagePool.Comparison = CompareDescendingByName;
                    break;
                case "From":
                    languagePool.Comparison = CompareDescendingByText;
                    break;
                case "To":
                    languagePool.Comparison = CompareDescendingByTranslation;
                    break;
            }
            lastSortAscending = false;
        }

        /// <summary>
        /// string.Compare uses the current culture; equal Ids fall back to the source text so ties
        /// still have a set order.
        /// </summary>
        private int CompareAscendingByName(TranslationItem itemA, TranslationItem itemB)
        {
            int result = string.Compare(itemA.Id, itemB.Id);
            if (result != 0)
            {
                return result;
            }
            return string.Compare(itemA.Text, itemB.Text);
        }

        /// <summary>
        /// Ties on source text are broken by Id.
        /// </summary>
        private int CompareAscendingByText(TranslationItem itemA, TranslationItem itemB)
        {
            int result = string.Compare(itemA.Text, itemB.Text);
            if (result != 0)
            {
                return result;
            }
            return string.Compare(itemA.Id, itemB.Id);
        }

        /// <summary>
        /// Ties on translation are broken by Id.
        /// </summary>
        private int CompareAscendingByTranslation(TranslationItem itemA, TranslationItem itemB)
        {
            int result = string.Compare(itemA.Translation, itemB.Translation);
            if (result != 0)
            {
                return result;
            }
            return string.Compare(itemA.Id, itemB.Id);
        }

        /// <summary>
        /// Negating the whole ascending result reverses both keys at once.
        /// </summary>
        private int CompareDescendingByName(TranslationItem itemA, TranslationItem itemB)
        {
            //id: desc, text: desc
            return -CompareAscendingByName(itemA, itemB);
        }

        private int CompareDescendingByText(TranslationItem itemA, TranslationItem itemB)
        {
            //text: desc, id: desc
            return -CompareAscendingByText(itemA, itemB);
        }

        private int CompareDescendingByTranslation(TranslationItem itemA, TranslationItem itemB)
        {
            //translation: desc, id: desc
            return -CompareAscendingByTranslation(itemA, itemB);
        }

        /// <summary>
        /// Walks the columns in index order. A NotSortable column is skipped unless it is the
        /// clicked one, and then the method returns, so clicking Position leaves the Id, From and
        /// To arrows as they were. For a sortable click the clicked column gets the arrow for
        /// lastSortAscending and each other sortable column is cleared.
        /// </summary>
        private void UpdateSortGlyph(int columnIndex)
        {
            foreach (DataGridViewColumn column in translationGridView.Columns)
            {
                if (column.SortMode == DataGridViewColumnSortMode.NotSortable)
                {
                    if (columnIndex != column.Index)
                    {
                        continue;
                    }
                    return;
                }

                if (columnIndex == column.Index)
                {
                    column.HeaderCell.SortGlyphDirection = lastSortAscending ? SortOrder.Ascending : SortOrder.Descending;
                }
                else
                {
                    column.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
        }

        #endregion

        #region File and application settings handling

        /// <summary>
        /// Returns null on cancel; on OK the choice is added to the pool's Languages before it is
        /// returned.
        /// </summary>
        private string NewLanguage()
        {
            var selection = new LanguageSelection(languagePool.Languages);
            if (selection.ShowDialog() != DialogResult.OK)
            {
                // User cancelled
                return null;
            }
            languagePool.Languages.Add(selection.Selection);
            return selection.Selection;
        }

        /// <summary>
        /// Replacement only touches Translation, whatever columns the selected cells are in, and
        /// string.Replace matches ordinally and case-sensitively.
        /// </summary>
        private void ShowReplaceDialog()
        {
            // Check if we have a cell to work with at all
            if (translationGridView.CurrentRow == null)
            {
                return;
            }

            var dialog = new ReplaceDialog();
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                // User cancelled.
                return;
            }
            // An empty find text stops here because string.Replace throws on an empty old value.
            if (string.IsNullOrEmpty(dialog.FindText))
            {
                return;
            }

            // A row with several selected cells is replaced once.
            foreach (int rowIndex in translationGridView.SelectedCells.Cast<DataGridViewCell>().Select(cell => cell.OwningRow.Index).Distinct())
            {
                TranslationItem item = GetItemByRow(rowIndex);
                item.Translation = item.Translation.Replace(dialog.FindText, dialog.ReplaceText);
            }

            // Refresh the window.
            translationGridView.Invalidate();
        }

        /// <summary>
        /// Starts at the current LanguagesPath, or at the working directory when none is set; only
        /// OK changes the path and reloads.
        /// </summary>
        private void ShowOpenFolderDialog()
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = "Select the folder that contains the language data.";
            dialog.ShowNewFolderButton = false;
            dialog.SelectedPath = ApplicationSettings.Default.LanguagesPath;
            if (string.IsNullOrWhiteSpace(dialog.SelectedPath))
            {
                dialog.SelectedPath = Environment.CurrentDirectory;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ChangeLanguagePath(dialog.SelectedPath);
            }
        }

        /// <summary>
        /// Starts at the parent of LanguagesPath and always saves into a "Languages" subfolder of
        /// the chosen folder, so choosing "Export" saves to "Export\Languages". The path switches
        /// only after SaveLanguages returns, so a refused save leaves the current folder in use.
        /// </summary>
        private void ShowSaveToDialog()
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = "Select the folder to save the language data to.";
            dialog.SelectedPath = Path.GetDirectoryName(ApplicationSettings.Default.LanguagesPath);
            if (string.IsNullOrWhiteSpace(dialog.SelectedPath))
            {
                dialog.SelectedPath = Environment.CurrentDirectory;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string selectedPath = Path.Combine(dialog.SelectedPath, "Languages");
                try
                {
                    SaveLanguages(selectedPath);
                    ChangeLanguagePath(selectedPath);
                }
                catch (UnauthorizedAccessException)
                {
                    HandleAccessException();
                }
            }
        }

        /// <summary>
        /// The setting is written first because InitializeLanguagePool reads the folder from it.
        /// </summary>
        private void ChangeLanguagePath(string newPath)
        {
            // Change the languages path and reinitialize the language pool to load data from it.
            ApplicationSettings.Default.LanguagesPath = newPath;
            InitializeLanguagePool();

            // Update the UI to reflect what changed.
            UpdateGridView();
            UpdateCaption();
        }

        #endregion

        #region Language menu handling

        /// <summary>
        /// Add all supported languages as menu-items to the given menu strip.
        /// Also marks the current language as checked.
        /// </summary>
        private void AddLanguageMenuEntries(ToolStrip strip, string current)
        {
            // Clear all existing entries.
            strip.Items.Clear();

            // Add all languages as entries to the menu, provide the language as data to parse the data from.
            foreach (KeyValuePair<string, string> pair in GetLanguageNames())
            {
                // Append a new menu item to the source language menu, provide the culture as data.
                var item = (ToolStripMenuItem)strip.Items.Add(pair.Key);
                // Text is the English name and Tag the culture code the click handlers read, for
                // example "German (Germany)" with Tag "de-DE"; only the entry equal to current is
                // checked.
                item.Tag = pair.Value;
                item.Checked = pair.Value == current;
            }
        }

        /// <summary>
        /// Keyed by English name, so the menu is sorted alphabetically by that name; SortedList.Add
        /// throws ArgumentException if two codes share an English name.
        /// </summary>
        private SortedList<string, string> GetLanguageNames()
        {
            var result = new SortedList<string, string>();
            foreach (string language in languagePool.Languages)
            {
                result.Add(CultureInfo.GetCultureInfo(language).EnglishName, language);
            }
            return result;
        }

        /// <summary>
        /// "other..." is added without a Tag, which is how OnLanguageToItemClicked recognises it.
        /// </summary>
        private void AddToMenuEntries(ToolStrip strip)
        {
            // Add our usual entries
            AddLanguageMenuEntries(strip, languagePool.TargetLanguage);

            // Suffix the action to add a new language.
            strip.Items.Add("other...");
        }
        #endregion

        #region Direct editing helpers

        /// <summary>
        /// True if any selected row was modified in the current target language; changes made only
        /// in other languages don't count.
        /// </summary>
        private bool IsModifiedEntrySelected()
        {
            foreach (DataGridViewCell cell in translationGridView.SelectedCells)
            {
                TranslationItem item = GetItemByRow(cell.OwningRow.Index);
                if (item.IsModified && item.IsModifiedIn(languagePool.TargetLanguage))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads VisibleItems directly by the cell's row index and is true as soon as one selected
        /// row has non-empty source text.
        /// </summary>
        private bool IsSomethingToTranslateFrom()
        {
            foreach (DataGridViewCell cell in translationGridView.SelectedCells)
            {
                if (!string.IsNullOrEmpty(languagePool.VisibleItems[cell.OwningRow.Index].Text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enables "Set as processed" only when at least one selected row already has a translation
        /// that is not up to date.
        /// </summary>
        private bool IsNotUpToDateEntrySelected()
        {
            foreach (DataGridViewCell cell in translationGridView.SelectedCells)
            {
                TranslationItem item = languagePool.VisibleItems[cell.OwningRow.Index];
                if (!item.IsUpToDate && item.IsTranslated)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Works per selected cell, using the row each cell belongs to.
        /// </summary>
        private void RevertSelectedEntries()
        {
            foreach (DataGridViewCell cell in translationGridView.SelectedCells)
            {
                RevertSingleEntry(cell.OwningRow.Index);
            }
        }

        /// <summary>
        /// An item modified only in another language keeps its changes, but its row is still
        /// repainted so the icon and tooltip are current.
        /// </summary>
        private void RevertSingleEntry(int rowIndex)
        {
            TranslationItem item = GetItemByRow(rowIndex);
            if (item.IsModified)
            {
                // Only implicitly revert changes when modification was for the target language.
                if (item.IsModifiedIn(languagePool.TargetLanguage))
                {
                    item.RevertTranslation();
                }

                // Reset the hover-tooltip with information about the current entry.
                InvalidateGridViewRow(rowIndex);
            }
        }

        private void TransferSourceToTargetTextForSelectedEntries()
        {
            foreach (DataGridViewCell cell in translationGridView.SelectedCells)
            {
                TransferSourceToTargetTextForSingleEntry(cell.OwningRow.Index);
            }
        }

        /// <summary>
        /// Overwrites the translation with the source text; the menu item is enabled only when some
        /// selected row has source text.
        /// </summary>
        private void TransferSourceToTargetTextForSingleEntry(int rowIndex)
        {
            TranslationItem item = GetItemByRow(rowIndex);
            item.Translation = item.Text;

            // Reset the hover-tooltip with information about the current entry.
            InvalidateGridViewRow(rowIndex);
        }

        private void SetSelectedEntriesUpToDate()
        {
            foreach (DataGridViewCell cell in translationGridView.SelectedCells)
            {
                SetSingleEntryUpToDate(cell.OwningRow.Index);
            }
        }

        /// <summary>
        /// After marking, the row repaint drops the to-do tint if the item is also translated.
        /// </summary>
        private void SetSingleEntryUpToDate(int rowIndex)
        {
            TranslationItem item = GetItemByRow(rowIndex);
            item.SetTranslationAsUpToDate();

            // Reset the hover-tooltip with information about the current entry.
            InvalidateGridViewRow(rowIndex);
        }

        #endregion

        #region Table item getters

        /// <summary>
        /// Position is for display only: row 0 shows 1, and the number follows the current filter
        /// and sort, not the item. Unknown column names throw NotImplementedException.
        /// </summary>
        private object GetCellValue(int rowIndex, int columnIndex)
        {
            TranslationItem item = GetItemByRow(rowIndex);
            string columnName = GetColumnName(columnIndex);
            switch (columnName)
            {
                case "Modified":
                    return GetModifiedIcon(rowIndex);

                case "Position":
                    return rowIndex + 1; //not zero based

                case "Id":
                    return item.Id;

                case "From":
                    return item.Text;

                case "To":
                    return item.Translation;

                default:
                    throw new NotImplementedException(string.Format("Value for column '{0}' is not implemented.", columnName));
            }
        }

        /// <summary>
        /// Only the Modified and To cells are tinted for to-do items; every other cell, and all
        /// cells of finished items, take the rows' default back colour.
        /// </summary>
        private Color GetCellBackColor(int rowIndex, int columnIndex)
        {
            switch (GetColumnName(columnIndex))
            {
                case "Modified":
                    if (IsItemToDo(rowIndex))
                    {
                        return Color.LemonChiffon;
                    }
                    break;
                case "To":
                    if (IsItemToDo(rowIndex))
                    {
                        return Color.LemonChiffon;
                    }
                    break;
            }
            return translationGridView.RowsDefaultCellStyle.BackColor;
        }

        private bool IsItemToDo(int rowIndex)
        {
            TranslationItem item = GetItemByRow(rowIndex);
            return IsItemToDo(item);
        }

        /// <summary>
        /// To-do means either untranslated, or translated but outdated.
        /// </summary>
        private bool IsItemToDo(TranslationItem item)
        {
            return !item.IsTranslated || !item.IsUpToDate;
        }

        /// <summary>
        /// Gets the name of the column at the columnIndex specified.
        /// </summary>
        private string GetColumnName(int index)
        {
            if (index >= translationGridView.Columns.Count)
            {
                throw new ArgumentOutOfRangeException("index", "No such column available.");
            }
            return translationGridView.Columns[index].Name;
        }

        /// <summary>
        /// Gets a TranslationItem at a specific row.
        /// </summary>
        private TranslationItem GetItemByRow(int index)
        {
            // Only the upper bound is checked; the index points into VisibleItems, so its meaning
            // depends on the current filter and sort.
            if (index >= languagePool.VisibleItems.Count)
            {
                throw new ArgumentOutOfRangeException("index", "No such row available.");
            }
            return languagePool.VisibleItems[index];
        }

        /// <summary>
        /// Determines whether the entry in the row has been modified.
        /// </summary>
        private bool IsRowItemModified(int rowIndex)
        {
            TranslationItem item = GetItemByRow(rowIndex);
            return item.IsModified;
        }

        /// <summary>
        /// Forces invalidation (and therefore repainting) of a column.
        /// </summary>
        /// <param name="columnName">The name of the column to invalidate.</param>
        private void InvalidateColumn(string columnName)
        {
            // Get the index of the modified column
            int columnIndex = translationGridView.Columns[columnName].Index;
            translationGridView.InvalidateColumn(columnIndex);
        }
        #endregion

        /// <summary>
        /// Gets the icon showing whether the item in the row is modified.
        /// </summary>
        /// <returns>A image if the item is modified, null when the item is not modified.</returns>
        private Image GetModifiedIcon(int rowIndex)
        {
            // Three outcomes: null for an unmodified item (the column's NullValue is null, so
            // nothing is drawn), modifiedIcon when modified in the target language,
            // modifiedIconDifferent otherwise.
            if (!IsRowItemModified(rowIndex))
            {
                return null;
            }
            if (GetItemByRow(rowIndex).IsModifiedIn(languagePool.TargetLanguage))
            {
                return modifiedIcon;
            }
            return modifiedIconDifferent;
        }

        #region IO Helpers

        private void SaveLanguages()
        {
            SaveLanguages(ApplicationSettings.Default.LanguagesPath);
        }

        /// <summary>
        /// Exceptions from SaveToFolder, UnauthorizedAccessException among them, reach the caller
        /// before the markers or caption change.
        /// </summary>
        private void SaveLanguages(string path)
        {
            languagePool.SaveToFolder(path);

            // Refresh the modification markers.
            InvalidateColumn("Modified");
            UpdateCaption();
        }

        private void HandleAccessException()
        {
            MessageBox.Show("Cannot save data, because of insufficient rights. \n\nPlease save your data to another folder.",
                "Saving Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion

        #region Filter helpers

        /// <summary>
        /// Applies the filter set by the user.
        /// </summary>
        private void ApplyCurrentFilterMode()
        {
            // SelectedItem is one of the display strings added in InitializeFilterModeBox.
            string selectedValue = filterModeComboBox.SelectedItem.ToString();
            languagePool.FilterMode = selectedValue.FromDisplayString();
        }

        /// <summary>
        /// Applies the filter set by the user.
        /// </summary>
        private void ApplyCurrentFilterText()
        {
            languagePool.FilterText = textBoxFilter.Text;
        }

        #endregion

        #region Designer

        /// <summary>
        /// components holds the two context menus; the controls placed on the form are disposed by
        /// base.Dispose as its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus, grid and filter controls and wires every event handler used above. The
        /// grid runs in VirtualMode with five columns whose Name strings are matched by this
        /// class's switches; only To is editable and Position is NotSortable. The Modified column's
        /// NullValue is null, so items without an icon show an empty cell.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var alternatingRowStyle = new DataGridViewCellStyle();
            var columnHeaderStyle = new DataGridViewCellStyle();
            var defaultCellStyle = new DataGridViewCellStyle();
            var modifiedCellStyle = new DataGridViewCellStyle();
            var fromCellStyle = new DataGridViewCellStyle();
            var toCellStyle = new DataGridViewCellStyle();
            var resources = new ComponentResourceManager(typeof(MainForm));
            menu = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            openMenuItem = new ToolStripMenuItem();
            saveToolStripMenuItem = new ToolStripMenuItem();
            saveToToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            sendToDeveloperToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            importFromCSVToolStripMenuItem = new ToolStripMenuItem();
            exportToCsvMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            exitToolStripMenuItem = new ToolStripMenuItem();
            editToolStripMenuItem = new ToolStripMenuItem();
            replaceMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            revertEntriesMenuItem = new ToolStripMenuItem();
            takeFromAsTranslationMenuItem = new ToolStripMenuItem();
            setAsLatestMenuItem = new ToolStripMenuItem();
            languageToolStripMenuItem = new ToolStripMenuItem();
            fromToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripMenuItem();
            toToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem3 = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            onlineHelpMenuItem = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            aboutToolStripMenuItem = new ToolStripMenuItem();
            label = new Label();
            textBoxFilter = new TextBox();
            languageSelection = new ContextMenuStrip(components);
            entryContextMenu = new ContextMenuStrip(components);
            revertEntriesContextMenuItem = new ToolStripMenuItem();
            takeFromAsTranslationContextMenuItem = new ToolStripMenuItem();
            setAsLatestContextMenuItem = new ToolStripMenuItem();
            labelEntryCount = new Label();
            filterModeComboBox = new ComboBox();
            translationGridView = new TranslationGridView();
            Modified = new DataGridViewImageColumn();
            Position = new DataGridViewTextBoxColumn();
            Id = new DataGridViewTextBoxColumn();
            From = new DataGridViewTextBoxColumn();
            To = new DataGridViewTextBoxColumn();
            menu.SuspendLayout();
            entryContextMenu.SuspendLayout();
            ((ISupportInitialize)translationGridView).BeginInit();
            SuspendLayout();

            // menu
            menu.ImageScalingSize = new Size(24, 24);
            menu.Items.AddRange(new ToolStripItem[]
            {
                fileToolStripMenuItem, editToolStripMenuItem, languageToolStripMenuItem, helpToolStripMenuItem
            });
            menu.Location = new Point(0, 0);
            menu.Name = "menu";
            menu.Size = new Size(886, 24);
            menu.TabIndex = 1;
            menu.Text = "menuStrip1";

            // fileToolStripMenuItem
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                openMenuItem, saveToolStripMenuItem, saveToToolStripMenuItem, toolStripSeparator2,
                sendToDeveloperToolStripMenuItem, toolStripSeparator5, importFromCSVToolStripMenuItem,
                exportToCsvMenuItem, toolStripSeparator1, exitToolStripMenuItem
            });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new Size(37, 20);
            fileToolStripMenuItem.Text = "&File";
            fileToolStripMenuItem.DropDownOpening += OnFileDropDownOpening;

            // openMenuItem
            openMenuItem.Name = "openMenuItem";
            openMenuItem.Size = new Size(178, 22);
            openMenuItem.Text = "Open...";
            openMenuItem.Click += OnFileOpenClicked;

            // saveToolStripMenuItem
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.S;
            saveToolStripMenuItem.Size = new Size(178, 22);
            saveToolStripMenuItem.Text = "&Save";
            saveToolStripMenuItem.Click += OnFileSaveClicked;

            // saveToToolStripMenuItem
            saveToToolStripMenuItem.Name = "saveToToolStripMenuItem";
            saveToToolStripMenuItem.Size = new Size(178, 22);
            saveToToolStripMenuItem.Text = "Save to...";
            saveToToolStripMenuItem.Click += OnFileSaveAsClicked;

            // toolStripSeparator2
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(175, 6);

            // sendToDeveloperToolStripMenuItem
            sendToDeveloperToolStripMenuItem.Name = "sendToDeveloperToolStripMenuItem";
            sendToDeveloperToolStripMenuItem.Size = new Size(178, 22);
            sendToDeveloperToolStripMenuItem.Text = "Send to developer...";
            sendToDeveloperToolStripMenuItem.Click += OnFileSendClicked;

            // toolStripSeparator5
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(175, 6);

            // importFromCSVToolStripMenuItem
            importFromCSVToolStripMenuItem.Name = "importFromCSVToolStripMenuItem";
            importFromCSVToolStripMenuItem.Size = new Size(178, 22);
            importFromCSVToolStripMenuItem.Text = "Import from CSV...";
            importFromCSVToolStripMenuItem.Click += OnFileImportClicked;

            // exportToCsvMenuItem
            exportToCsvMenuItem.Name = "exportToCsvMenuItem";
            exportToCsvMenuItem.Size = new Size(178, 22);
            exportToCsvMenuItem.Text = "Export to CSV...";
            exportToCsvMenuItem.Click += OnFileExportClicked;

            // toolStripSeparator1
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(175, 6);

            // exitToolStripMenuItem
            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            exitToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.F4;
            exitToolStripMenuItem.Size = new Size(178, 22);
            exitToolStripMenuItem.Text = "E&xit";
            exitToolStripMenuItem.Click += OnFileExitClicked;

            // editToolStripMenuItem
            editToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                replaceMenuItem, toolStripSeparator3, revertEntriesMenuItem, takeFromAsTranslationMenuItem,
                setAsLatestMenuItem
            });
            editToolStripMenuItem.Name = "editToolStripMenuItem";
            editToolStripMenuItem.Size = new Size(39, 20);
            editToolStripMenuItem.Text = "Edit";
            editToolStripMenuItem.DropDownOpening += OnEditDropDownOpening;

            // replaceMenuItem
            replaceMenuItem.Name = "replaceMenuItem";
            replaceMenuItem.ShortcutKeys = Keys.Control | Keys.R;
            replaceMenuItem.Size = new Size(209, 22);
            replaceMenuItem.Text = "Replace...";
            replaceMenuItem.Click += OnEditReplaceClicked;

            // toolStripSeparator3
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(206, 6);

            // revertEntriesMenuItem
            revertEntriesMenuItem.Name = "revertEntriesMenuItem";
            revertEntriesMenuItem.Size = new Size(209, 22);
            revertEntriesMenuItem.Text = "Revert changes";
            revertEntriesMenuItem.Click += OnEditRevertChangesClicked;

            // takeFromAsTranslationMenuItem
            takeFromAsTranslationMenuItem.Name = "takeFromAsTranslationMenuItem";
            takeFromAsTranslationMenuItem.Size = new Size(209, 22);
            takeFromAsTranslationMenuItem.Text = "Take 'From' as translation";
            takeFromAsTranslationMenuItem.Click += OnEditTakeFromAsTranslationClicked;

            // setAsLatestMenuItem
            setAsLatestMenuItem.Name = "setAsLatestMenuItem";
            setAsLatestMenuItem.Size = new Size(209, 22);
            setAsLatestMenuItem.Text = "Set as processed";
            setAsLatestMenuItem.Click += OnEditSetAsProcessedClicked;

            // languageToolStripMenuItem
            languageToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                fromToolStripMenuItem, toToolStripMenuItem
            });
            languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            languageToolStripMenuItem.Size = new Size(71, 20);
            languageToolStripMenuItem.Text = "&Language";

            // fromToolStripMenuItem
            fromToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { toolStripMenuItem2 });
            fromToolStripMenuItem.Name = "fromToolStripMenuItem";
            fromToolStripMenuItem.Size = new Size(102, 22);
            fromToolStripMenuItem.Text = "&From";
            fromToolStripMenuItem.DropDownOpening += OnLanguageFromDropDownOpening;
            fromToolStripMenuItem.DropDownItemClicked += OnLanguageFromItemClicked;

            // toolStripMenuItem2
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(83, 22);
            toolStripMenuItem2.Text = "...";

            // toToolStripMenuItem
            toToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { toolStripMenuItem3 });
            toToolStripMenuItem.Name = "toToolStripMenuItem";
            toToolStripMenuItem.Size = new Size(102, 22);
            toToolStripMenuItem.Text = "&To";
            toToolStripMenuItem.DropDownOpening += OnLanguageToDropDownOpening;
            toToolStripMenuItem.DropDownItemClicked += OnLanguageToItemClicked;

            // toolStripMenuItem3
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new Size(83, 22);
            toolStripMenuItem3.Text = "...";

            // helpToolStripMenuItem
            helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                onlineHelpMenuItem, toolStripSeparator4, aboutToolStripMenuItem
            });
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            helpToolStripMenuItem.Size = new Size(44, 20);
            helpToolStripMenuItem.Text = "Help";

            // onlineHelpMenuItem
            onlineHelpMenuItem.Name = "onlineHelpMenuItem";
            onlineHelpMenuItem.ShortcutKeys = Keys.F1;
            onlineHelpMenuItem.Size = new Size(154, 22);
            onlineHelpMenuItem.Text = "Online help";
            onlineHelpMenuItem.Click += OnHelpOnlineHelpClicked;

            // toolStripSeparator4
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(151, 6);

            // aboutToolStripMenuItem
            aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            aboutToolStripMenuItem.Size = new Size(154, 22);
            aboutToolStripMenuItem.Text = "About";
            aboutToolStripMenuItem.Click += OnHelpAboutClicked;

            // label
            label.AutoSize = true;
            label.Location = new Point(179, 31);
            label.Name = "label";
            label.Size = new Size(32, 13);
            label.TabIndex = 4;
            label.Text = "Filter:";

            // textBoxFilter
            textBoxFilter.ImeMode = ImeMode.On;
            textBoxFilter.Location = new Point(217, 28);
            textBoxFilter.Name = "textBoxFilter";
            textBoxFilter.Size = new Size(478, 20);
            textBoxFilter.TabIndex = 2;
            textBoxFilter.TextChanged += OnFilterTextChanged;

            // languageSelection
            languageSelection.ImageScalingSize = new Size(24, 24);
            languageSelection.Name = "languageSelection";
            languageSelection.Size = new Size(61, 4);
            languageSelection.ItemClicked += OnLanguageSelectionItemClicked;

            // entryContextMenu
            entryContextMenu.ImageScalingSize = new Size(24, 24);
            entryContextMenu.Items.AddRange(new ToolStripItem[]
            {
                revertEntriesContextMenuItem, takeFromAsTranslationContextMenuItem, setAsLatestContextMenuItem
            });
            entryContextMenu.Name = "entryContextMenu";
            entryContextMenu.Size = new Size(210, 70);
            entryContextMenu.Opening += OnContextMenuDropDownOpening;

            // revertEntriesContextMenuItem
            revertEntriesContextMenuItem.Name = "revertEntriesContextMenuItem";
            revertEntriesContextMenuItem.Size = new Size(209, 22);
            revertEntriesContextMenuItem.Text = "Revert changes";
            revertEntriesContextMenuItem.Click += OnEditRevertChangesClicked;

            // takeFromAsTranslationContextMenuItem
            takeFromAsTranslationContextMenuItem.Name = "takeFromAsTranslationContextMenuItem";
            takeFromAsTranslationContextMenuItem.Size = new Size(209, 22);
            takeFromAsTranslationContextMenuItem.Text = "Take 'From' as translation";
            takeFromAsTranslationContextMenuItem.Click += OnEditTakeFromAsTranslationClicked;

            // setAsLatestContextMenuItem
            setAsLatestContextMenuItem.Name = "setAsLatestContextMenuItem";
            setAsLatestContextMenuItem.Size = new Size(209, 22);
            setAsLatestContextMenuItem.Text = "Set as processed";
            setAsLatestContextMenuItem.Click += OnEditSetAsProcessedClicked;

            // labelEntryCount
            labelEntryCount.AutoSize = true;
            labelEntryCount.Location = new Point(706, 32);
            labelEntryCount.Name = "labelEntryCount";
            labelEntryCount.Size = new Size(36, 13);
            labelEntryCount.TabIndex = 5;
            labelEntryCount.Text = "m of n";

            // filterModeComboBox
            filterModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            filterModeComboBox.FormattingEnabled = true;
            filterModeComboBox.Location = new Point(12, 28);
            filterModeComboBox.Name = "filterModeComboBox";
            filterModeComboBox.Size = new Size(161, 21);
            filterModeComboBox.TabIndex = 3;
            filterModeComboBox.SelectionChangeCommitted += OnFilterModeSelectionChanged;
            filterModeComboBox.DropDownClosed += OnFilterModeDropDownClosed;

            // translationGridView
            translationGridView.AllowUserToAddRows = false;
            translationGridView.AllowUserToDeleteRows = false;
            translationGridView.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = SystemColors.Control;
            translationGridView.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            translationGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            translationGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            translationGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyle.BackColor = SystemColors.Control;
            columnHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            columnHeaderStyle.ForeColor = SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            translationGridView.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            translationGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            translationGridView.Columns.AddRange(new DataGridViewColumn[] { Modified, Position, Id, From, To });
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            translationGridView.DefaultCellStyle = defaultCellStyle;
            translationGridView.Location = new Point(0, 53);
            translationGridView.Name = "translationGridView";
            translationGridView.RowHeadersVisible = false;
            translationGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            translationGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            translationGridView.Size = new Size(886, 560);
            translationGridView.TabIndex = 0;
            translationGridView.VirtualMode = true;
            translationGridView.CellDoubleClick += OnDataGridViewCellDoubleClicked;
            translationGridView.CellMouseClick += OnDataGridViewCellClicked;
            translationGridView.CellToolTipTextNeeded += OnDataGridViewCellToolTipTextNeeded;
            translationGridView.CellValueNeeded += OnDataGridViewCellValueNeeded;
            translationGridView.CellValuePushed += OnDataGridViewCellValuePushed;
            translationGridView.ColumnHeaderMouseClick += OnDataGridViewColumnHeaderClicked;
            translationGridView.KeyDown += OnDataGridViewKeyDown;

            // Modified
            Modified.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            modifiedCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            modifiedCellStyle.NullValue = null;
            Modified.DefaultCellStyle = modifiedCellStyle;
            Modified.Frozen = true;
            Modified.HeaderText = "";
            Modified.Name = "Modified";
            Modified.ReadOnly = true;
            Modified.Width = 5;

            // Position
            Position.Frozen = true;
            Position.HeaderText = "Pos.";
            Position.Name = "Position";
            Position.ReadOnly = true;
            Position.SortMode = DataGridViewColumnSortMode.NotSortable;
            Position.Width = 55;

            // Id
            Id.HeaderText = "ID";
            Id.Name = "Id";
            Id.ReadOnly = true;
            Id.SortMode = DataGridViewColumnSortMode.Programmatic;
            Id.Width = 250;

            // From
            fromCellStyle.WrapMode = DataGridViewTriState.True;
            From.DefaultCellStyle = fromCellStyle;
            From.HeaderText = "From: ";
            From.Name = "From";
            From.ReadOnly = true;
            From.SortMode = DataGridViewColumnSortMode.Programmatic;
            From.Width = 250;

            // To
            To.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            toCellStyle.WrapMode = DataGridViewTriState.True;
            To.DefaultCellStyle = toCellStyle;
            To.HeaderText = "To: ";
            To.Name = "To";
            To.SortMode = DataGridViewColumnSortMode.Programmatic;

            // MainForm
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(886, 614);
            Controls.Add(menu);
            Controls.Add(textBoxFilter);
            Controls.Add(translationGridView);
            Controls.Add(filterModeComboBox);
            Controls.Add(labelEntryCount);
            Controls.Add(label);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menu;
            MinimumSize = new Size(198, 194);
            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "LanguageEditor";
            FormClosing += OnClosing;
            Load += OnLoad;
            menu.ResumeLayout(false);
            menu.PerformLayout();
            entryContextMenu.ResumeLayout(false);
            ((ISupportInitialize)translationGridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
