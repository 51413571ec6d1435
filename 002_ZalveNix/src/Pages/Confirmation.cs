/*
 * A confirmation page that fills its captions from resource strings on Load and shows
 * MainForm.emailAddress in bold. label_MailAddress and label_LicenseKey are public, and Load sets
 * only the mail address, so the key label shows whatever other code writes to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalveNix.Pages
{
    public class Confirmation : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label label_Title;
        private Label label_Body;
        private Label label_email;
        private Label label_SerialNumber;
        public Label label_MailAddress;
        public Label label_LicenseKey;

        public Confirmation()
        {
            InitializeComponent();
        }

        private void Confirmation_Load(object sender, EventArgs e)
        {
            label_Title.Text = global::ZalveNix.Properties.Resources.Confirmation;
            label_Body.Text = global::ZalveNix.Properties.Resources.Confirmation_Body;
            label_email.Text = global::ZalveNix.Properties.Resources.email1;
            label_SerialNumber.Text = global::ZalveNix.Properties.Resources.LicenseKey;

            // This is read when Load fires, so the address must be stored in MainForm before the
            // control is first shown.
            label_MailAddress.Text = MainForm.emailAddress;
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
            this.label_email = new Label();
            this.label_SerialNumber = new Label();
            this.label_MailAddress = new Label();
            this.label_LicenseKey = new Label();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Font = new Font("Meiryo UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label_Title.Location = new Point(20, 16);
            this.label_Title.Margin = new Padding(4, 0, 4, 0);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new Size(152, 25);
            this.label_Title.TabIndex = 1;
            this.label_Title.Text = "Confirmation";
            // 
            // label_Body
            // 
            this.label_Body.AutoSize = true;
            this.label_Body.Location = new Point(35, 69);
            this.label_Body.Name = "label_Body";
            this.label_Body.Size = new Size(495, 57);
            this.label_Body.TabIndex = 2;
            this.label_Body.Text = "Are you sure you want to submit your registration?\r\nPlease ensure your email address is correct, otherwise you will be \r\nunable to receive confirmation email.";
            // 
            // label_email
            // 
            this.label_email.AutoSize = true;
            this.label_email.Location = new Point(35, 158);
            this.label_email.Name = "label_email";
            this.label_email.Size = new Size(70, 19);
            this.label_email.TabIndex = 3;
            this.label_email.Text = "e-Mail : ";
            // 
            // label_SerialNumber
            // 
            this.label_SerialNumber.AutoSize = true;
            this.label_SerialNumber.Location = new Point(35, 212);
            this.label_SerialNumber.Name = "label_SerialNumber";
            this.label_SerialNumber.Size = new Size(130, 19);
            this.label_SerialNumber.TabIndex = 4;
            this.label_SerialNumber.Text = "Serial Number : ";
            // 
            // label_MailAddress
            // 
            this.label_MailAddress.Font = new Font("Meiryo UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 128);
            this.label_MailAddress.Location = new Point(145, 158);
            this.label_MailAddress.Name = "label_MailAddress";
            this.label_MailAddress.Size = new Size(450, 40);
            this.label_MailAddress.TabIndex = 5;
            this.label_MailAddress.Text = "1234567890123456789012345678901234567890123456789012345678901234";
            // 
            // label_LicenseKey
            // 
            this.label_LicenseKey.AutoSize = true;
            this.label_LicenseKey.Font = new Font("Meiryo UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 128);
            this.label_LicenseKey.Location = new Point(145, 212);
            this.label_LicenseKey.Name = "label_LicenseKey";
            this.label_LicenseKey.Size = new Size(57, 19);
            this.label_LicenseKey.TabIndex = 6;
            this.label_LicenseKey.Text = "label6";
            // 
            // Confirmation
            // 
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.label_LicenseKey);
            this.Controls.Add(this.label_MailAddress);
            this.Controls.Add(this.label_SerialNumber);
            this.Controls.Add(this.label_email);
            this.Controls.Add(this.label_Body);
            this.Controls.Add(this.label_Title);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "Confirmation";
            this.Size = new Size(625, 350);
            this.Load += new EventHandler(this.Confirmation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
