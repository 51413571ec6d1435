/*
 * A serial-number entry page with two public text boxes for the high and low halves, separated by
 * a dash label and each capped at 10 characters. This control never reads or joins the boxes
 * itself; holders of the public fields do that.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZalveNix.Pages
{
    public class Registration : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label label_Title;
        private Label label_SerialNumber;
        private Label label_Body;
        public TextBox tb_serialHigh;
        public TextBox tb_serialLow;
        private Label label1;

        public Registration()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Only the captions change here; the text boxes keep whatever the user typed.
        /// </summary>
        private void Registration_Load(object sender, EventArgs e)
        {
            label_Title.Text = global::ZalveNix.Properties.Resources.Registration_Title;
            label_SerialNumber.Text = global::ZalveNix.Properties.Resources.LicenseKey;
            label_Body.Text = global::ZalveNix.Properties.Resources.Registration_Body;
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
            this.label_Title = new Label();
            this.label_SerialNumber = new Label();
            this.tb_serialHigh = new TextBox();
            this.label_Body = new Label();
            this.tb_serialLow = new TextBox();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Font = new Font("Meiryo UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label_Title.Location = new Point(20, 16);
            this.label_Title.Margin = new Padding(4, 0, 4, 0);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new Size(300, 25);
            this.label_Title.TabIndex = 0;
            this.label_Title.Text = "Serial Number Registration";
            // 
            // label_SerialNumber
            // 
            this.label_SerialNumber.AutoSize = true;
            this.label_SerialNumber.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_SerialNumber.Location = new Point(39, 96);
            this.label_SerialNumber.Margin = new Padding(4, 0, 4, 0);
            this.label_SerialNumber.Name = "label_SerialNumber";
            this.label_SerialNumber.Size = new Size(114, 19);
            this.label_SerialNumber.TabIndex = 1;
            this.label_SerialNumber.Text = "Serial Number";
            // 
            // tb_serialHigh
            // 
            this.tb_serialHigh.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tb_serialHigh.Location = new Point(161, 93);
            this.tb_serialHigh.Margin = new Padding(4);
            this.tb_serialHigh.MaxLength = 10;
            this.tb_serialHigh.Name = "tb_serialHigh";
            this.tb_serialHigh.Size = new Size(138, 27);
            this.tb_serialHigh.TabIndex = 2;
            // 
            // label_Body
            // 
            this.label_Body.AutoSize = true;
            this.label_Body.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_Body.Location = new Point(41, 158);
            this.label_Body.Margin = new Padding(4, 0, 4, 0);
            this.label_Body.Name = "label_Body";
            this.label_Body.Size = new Size(533, 76);
            this.label_Body.TabIndex = 3;
            this.label_Body.Text = "Please put a serial number into above Box if you have.\r\nIf you don't have, please proceed to next. You can use OBRORO for 90 days\r\n as Trial version.\r\n(Internet connection is required)";
            // 
            // tb_serialLow
            // 
            this.tb_serialLow.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tb_serialLow.Location = new Point(330, 93);
            this.tb_serialLow.Margin = new Padding(4);
            this.tb_serialLow.MaxLength = 10;
            this.tb_serialLow.Name = "tb_serialLow";
            this.tb_serialLow.Size = new Size(141, 27);
            this.tb_serialLow.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(306, 94);
            this.label1.Name = "label1";
            this.label1.Size = new Size(17, 22);
            this.label1.TabIndex = 5;
            this.label1.Text = "-";
            // 
            // Registration
            // 
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tb_serialLow);
            this.Controls.Add(this.label_Body);
            this.Controls.Add(this.tb_serialHigh);
            this.Controls.Add(this.label_SerialNumber);
            this.Controls.Add(this.label_Title);
            this.Font = new Font("Meiryo UI", 10.2F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.Margin = new Padding(4);
            this.Name = "Registration";
            this.Size = new Size(625, 350);
            this.Load += new EventHandler(this.Registration_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
