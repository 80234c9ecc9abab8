/*
 * A fixed-size about box that shows the running assembly's name and version above a single OK
 * button.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CncEditor.View
{
    public class AboutDialog : Form
    {
        #region Controls

        private IContainer components;
        private Label labelProduct;
        private Button buttonOk;

        #endregion

        #region Ctor

        public AboutDialog()
        {
            InitializeComponent();

            AssemblyName assembly = Assembly.GetExecutingAssembly().GetName();
            // Name and version are read from the executing assembly at construction, and the
            // newline puts the version on the label's second line.
            labelProduct.Text = string.Format("{0}\nVersion {1}", assembly.Name, assembly.Version);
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
        /// OK is both AcceptButton and CancelButton, so Enter and Escape each close the dialog with
        /// DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            labelProduct = new Label();
            buttonOk = new Button();
            SuspendLayout();

            // labelProduct
            labelProduct.Location = new Point(12, 12);
            labelProduct.Name = "labelProduct";
            labelProduct.Size = new Size(230, 40);

            // buttonOk
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(167, 60);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 0;
            buttonOk.Text = "OK";

            // AboutDialog
            AcceptButton = buttonOk;
            CancelButton = buttonOk;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(254, 95);
            Controls.Add(labelProduct);
            Controls.Add(buttonOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AboutDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
            ResumeLayout(false);
        }

        #endregion
    }
}
