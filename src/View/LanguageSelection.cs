/*
 * A modal picker for adding a language. It lists every specific culture whose name is not among
 * the given languages, sorted by English name, and gives the chosen culture's name back through
 * Selection once the dialog returns OK.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace LanguageEditor.View
{
    public class LanguageSelection : Form
    {
        #region Controls

        private IContainer components;
        private ListBox listBoxCultures;
        private Button buttonOk;
        private Button buttonCancel;

        #endregion

        #region Ctor

        /// <summary>
        /// Lists the specific cultures that are not among the given languages, by English name.
        /// </summary>
        public LanguageSelection(IEnumerable<string> languages)
        {
            InitializeComponent();

            // The items are CultureInfo objects, and DisplayMember shows their EnglishName;
            // Contains compares the exact Name, so "fr-fr" would not exclude fr-FR.
            listBoxCultures.Items.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Where(culture => !languages.Contains(culture.Name))
                .OrderBy(culture => culture.EnglishName)
                .ToArray());
            // OK must never hand back nothing, so the first culture is selected from the start.
            listBoxCultures.SelectedIndex = 0;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The name of the chosen culture, e.g. fr-FR.
        /// </summary>
        public string Selection
        {
            // Casts the selected item back to CultureInfo to read its name, so the list must hold
            // only CultureInfo items.
            get { return ((CultureInfo)listBoxCultures.SelectedItem).Name; }
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The dialog has only the list, OK and Cancel; Enter acts as OK and Escape as Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            listBoxCultures = new ListBox();
            buttonOk = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            // listBoxCultures
            listBoxCultures.DisplayMember = "EnglishName";
            listBoxCultures.Location = new Point(12, 12);
            listBoxCultures.Name = "listBoxCultures";
            listBoxCultures.Size = new Size(260, 264);
            listBoxCultures.TabIndex = 0;

            // buttonOk
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(116, 284);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 1;
            buttonOk.Text = "OK";

            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(197, 284);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";

            // LanguageSelection
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(284, 319);
            Controls.Add(listBoxCultures);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LanguageSelection";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select a language";
            ResumeLayout(false);
        }

        #endregion
    }
}
