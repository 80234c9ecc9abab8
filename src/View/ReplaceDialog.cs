/*
 * A modal form that asks for a text to find and a text to replace it with; the caller reads both
 * through FindText and ReplaceText once the dialog returns OK.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanguageEditor.View
{
    public class ReplaceDialog : Form
    {
        #region Controls

        private IContainer components;
        private Label labelFind;
        private TextBox textBoxFind;
        private Label labelReplace;
        private TextBox textBoxReplace;
        private Button buttonOk;
        private Button buttonCancel;

        #endregion

        #region Ctor

        public ReplaceDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads straight from the box, so it holds whatever was typed, or an empty string, and it
        /// must be read before the dialog is disposed.
        /// </summary>
        public string FindText
        {
            get { return textBoxFind.Text; }
        }

        public string ReplaceText
        {
            get { return textBoxReplace.Text; }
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
        /// Tab order runs from the find box to the replace box, then OK, then Cancel; Enter and
        /// Escape act as OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            labelFind = new Label();
            textBoxFind = new TextBox();
            labelReplace = new Label();
            textBoxReplace = new TextBox();
            buttonOk = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            // labelFind
            labelFind.AutoSize = true;
            labelFind.Location = new Point(12, 15);
            labelFind.Name = "labelFind";
            labelFind.Text = "Find what:";

            // textBoxFind
            textBoxFind.Location = new Point(95, 12);
            textBoxFind.Name = "textBoxFind";
            textBoxFind.Size = new Size(250, 20);
            textBoxFind.TabIndex = 0;

            // labelReplace
            labelReplace.AutoSize = true;
            labelReplace.Location = new Point(12, 41);
            labelReplace.Name = "labelReplace";
            labelReplace.Text = "Replace with:";

            // textBoxReplace
            textBoxReplace.Location = new Point(95, 38);
            textBoxReplace.Name = "textBoxReplace";
            textBoxReplace.Size = new Size(250, 20);
            textBoxReplace.TabIndex = 1;

            // buttonOk
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(189, 70);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 2;
            buttonOk.Text = "OK";

            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(270, 70);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";

            // ReplaceDialog
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(357, 105);
            Controls.Add(labelFind);
            Controls.Add(textBoxFind);
            Controls.Add(labelReplace);
            Controls.Add(textBoxReplace);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ReplaceDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Replace";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
