/*
 * Shows the license agreement and exposes a public agree checkbox for other code to read. On Load
 * it localizes the title and checkbox text. It then reads an RTF license file from the startup
 * folder, preferring a copy in the subfolder named for the current UI culture.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZalveNix.Pages
{
    public class EULA : UserControl
    {
        private System.ComponentModel.IContainer components;
        private RichTextBox rtb_EULA;
        private Label label_Title;
        public CheckBox cb_Agree;

        public EULA()
        {
            InitializeComponent();
        }

        private void EULA_Load(object sender, EventArgs e)
        {
            label_Title.Text = global::ZalveNix.Properties.Resources.EULA;
            cb_Agree.Text = global::ZalveNix.Properties.Resources.EULA_Accept;

            // With UI culture ja-JP, for example, this looks for <startup>\ja-JP\license.rtf
            // before falling back to <startup>\license.rtf.
            string localizedFilename = Application.StartupPath + "\\" + System.Globalization.CultureInfo.CurrentUICulture.Name + "\\license.rtf";
            if (!File.Exists(localizedFilename)) {
                localizedFilename = Application.StartupPath + "\\license.rtf";
            }

            StreamReader reader = new StreamReader(localizedFilename);
            string rtfLicense = reader.ReadToEnd();
            reader.Close();

            // The content is assigned through SelectedRtf, so the markup is inserted as formatted
            // rich text at the current selection.
            rtb_EULA.SelectedRtf = rtfLicense;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cb_Agree = new CheckBox();
            this.rtb_EULA = new RichTextBox();
            this.label_Title = new Label();
            this.SuspendLayout();
            // 
            // cb_Agree
            // 
            this.cb_Agree.AutoSize = true;
            this.cb_Agree.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cb_Agree.Location = new Point(22, 309);
            this.cb_Agree.Margin = new Padding(3, 2, 3, 2);
            this.cb_Agree.Name = "cb_Agree";
            this.cb_Agree.Size = new Size(354, 23);
            this.cb_Agree.TabIndex = 0;
            this.cb_Agree.Text = "I accept the terms in the license agreement";
            this.cb_Agree.UseVisualStyleBackColor = true;
            // 
            // rtb_EULA
            // 
            this.rtb_EULA.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.rtb_EULA.Location = new Point(22, 60);
            this.rtb_EULA.Margin = new Padding(3, 2, 3, 2);
            this.rtb_EULA.Name = "rtb_EULA";
            this.rtb_EULA.ReadOnly = true;
            this.rtb_EULA.Size = new Size(580, 245);
            this.rtb_EULA.TabIndex = 1;
            this.rtb_EULA.Text = "";
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Font = new Font("Meiryo UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label_Title.Location = new Point(20, 16);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new Size(316, 25);
            this.label_Title.TabIndex = 2;
            this.label_Title.Text = "End User License Agreement";
            // 
            // EULA
            // 
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.label_Title);
            this.Controls.Add(this.rtb_EULA);
            this.Controls.Add(this.cb_Agree);
            this.Margin = new Padding(3, 2, 3, 2);
            this.Name = "EULA";
            this.Size = new Size(625, 350);
            this.Load += new EventHandler(this.EULA_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
