/*
 * A single-box serial entry page limited to 8 characters, scaled by font rather than by DPI as the
 * other pages are. On Load it sets localized captions and pre-fills the box from
 * MainForm.serialNumber, so a stored serial appears for editing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalveNix.Pages
{
    public class SerialReg : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label label_Title;
        private Label label_Body;
        public TextBox tb_Serial;
        private Label label_SerialNumber;

        public SerialReg()
        {
            InitializeComponent();
        }

        private void SerialReg_Load(object sender, EventArgs e)
        {
            label_Title.Text = global::ZalveNix.Properties.Resources.SerialReg_Title;
            label_SerialNumber.Text = global::ZalveNix.Properties.Resources.SerialNumber;
            label_Body.Text = global::ZalveNix.Properties.Resources.SerialReg_Body;

            // Load fires once for the control, so later changes to MainForm.serialNumber do not
            // reach this box.
            tb_Serial.Text = MainForm.serialNumber;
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
            this.label_Body = new Label();
            this.tb_Serial = new TextBox();
            this.label_SerialNumber = new Label();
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
            this.label_Title.TabIndex = 1;
            this.label_Title.Text = "Serial Number Registration";
            // 
            // label_Body
            // 
            this.label_Body.AutoSize = true;
            this.label_Body.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_Body.Location = new Point(47, 170);
            this.label_Body.Margin = new Padding(4, 0, 4, 0);
            this.label_Body.Name = "label_Body";
            this.label_Body.Size = new Size(509, 38);
            this.label_Body.TabIndex = 6;
            this.label_Body.Text = "Please put a serial number which you got from system administrator\r\ninto above box.";
            // 
            // tb_Serial
            // 
            this.tb_Serial.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.tb_Serial.Location = new Point(188, 105);
            this.tb_Serial.Margin = new Padding(4);
            this.tb_Serial.MaxLength = 8;
            this.tb_Serial.Name = "tb_Serial";
            this.tb_Serial.Size = new Size(194, 27);
            this.tb_Serial.TabIndex = 5;
            // 
            // label_SerialNumber
            // 
            this.label_SerialNumber.AutoSize = true;
            this.label_SerialNumber.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_SerialNumber.Location = new Point(45, 108);
            this.label_SerialNumber.Margin = new Padding(4, 0, 4, 0);
            this.label_SerialNumber.Name = "label_SerialNumber";
            this.label_SerialNumber.Size = new Size(114, 19);
            this.label_SerialNumber.TabIndex = 4;
            this.label_SerialNumber.Text = "Serial Number";
            // 
            // SerialReg
            // 
            this.AutoScaleDimensions = new SizeF(9F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.label_Body);
            this.Controls.Add(this.tb_Serial);
            this.Controls.Add(this.label_SerialNumber);
            this.Controls.Add(this.label_Title);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "SerialReg";
            this.Size = new Size(625, 350);
            this.Load += new EventHandler(this.SerialReg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
