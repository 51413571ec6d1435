/*
 * Shows the wizard's opening page. Its title and body both come from resource strings chosen on
 * Load by the edition in the static MainForm.capability. The designer's "Welcome" title and empty
 * body show only until Load runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalveNix.Pages
{
    /// <summary>
    /// First page of the wizard; the texts follow the edition in MainForm.capability.
    /// </summary>
    public class Welcome : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label label_Title;
        private Label label_Body;

        public Welcome()
        {
            InitializeComponent();
        }

        private void Welcome_Load(object sender, EventArgs e)
        {
            // Biz gets the Biz pair; every other value, including an unknown one, gets the One
            // pair.
            if (MainForm.capability == MainForm.ProdType.Biz)
            {
                label_Title.Text = global::ZalveNix.Properties.Resources.Welcome_Title_Biz;
                label_Body.Text = global::ZalveNix.Properties.Resources.Welcome_Body_Biz;
            }
            else
            {
                label_Title.Text = global::ZalveNix.Properties.Resources.Welcome_Title_One;
                label_Body.Text = global::ZalveNix.Properties.Resources.Welcome_Body_One;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout matches the other pages: 625 by 350, scaled by DPI from a 120 DPI design.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Title = new Label();
            this.label_Body = new Label();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Font = new Font("Meiryo UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label_Title.Location = new Point(20, 16);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new Size(300, 25);
            this.label_Title.TabIndex = 0;
            this.label_Title.Text = "Welcome";
            // 
            // label_Body
            // 
            this.label_Body.AutoSize = true;
            this.label_Body.Location = new Point(35, 69);
            this.label_Body.Name = "label_Body";
            this.label_Body.Size = new Size(500, 57);
            this.label_Body.TabIndex = 1;
            this.label_Body.Text = "";
            // 
            // Welcome
            // 
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.label_Body);
            this.Controls.Add(this.label_Title);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "Welcome";
            this.Size = new Size(625, 350);
            this.Load += new EventHandler(this.Welcome_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
