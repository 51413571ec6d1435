/*
 * Collects an e-mail address and a password, each typed twice, for the wizard to check. Load
 * replaces the designer's English label texts with resource strings, and the four text boxes are
 * public so the caller can read them directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalveNix.Pages
{
    /// <summary>
    /// User registration page. The caller reads the public boxes: e-mail, e-mail again, password
    /// and password again.
    /// </summary>
    public class UserReg : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Label label_Title;
        private Label label_Body;
        private Label label_email1;
        private Label label_email2;
        private Label label_password1;
        private Label label_password2;
        /// <summary>
        /// The boxes pair up by position, not by their numbers: textBox1 and textBox4 hold the
        /// e-mail and its repeat, and textBox2 and textBox3 hold the password and its repeat.
        /// </summary>
        public TextBox textBox1;
        public TextBox textBox4;
        public TextBox textBox2;
        public TextBox textBox3;

        public UserReg()
        {
            InitializeComponent();
        }

        private void UserReg_Load(object sender, EventArgs e)
        {
            label_Title.Text = global::ZalveNix.Properties.Resources.UserReg_Title;
            label_Body.Text = global::ZalveNix.Properties.Resources.UserReg_Body;
            label_email1.Text = global::ZalveNix.Properties.Resources.email1;
            label_email2.Text = global::ZalveNix.Properties.Resources.email2;
            label_password1.Text = global::ZalveNix.Properties.Resources.password1;
            label_password2.Text = global::ZalveNix.Properties.Resources.password2;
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
        /// Only the two password boxes mask what is typed.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_Title = new Label();
            this.label_Body = new Label();
            this.label_email1 = new Label();
            this.label_email2 = new Label();
            this.label_password1 = new Label();
            this.label_password2 = new Label();
            this.textBox1 = new TextBox();
            this.textBox4 = new TextBox();
            this.textBox2 = new TextBox();
            this.textBox3 = new TextBox();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Font = new Font("Meiryo UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label_Title.Location = new Point(20, 16);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new Size(200, 25);
            this.label_Title.TabIndex = 0;
            this.label_Title.Text = "User Registration";
            // 
            // label_Body
            // 
            this.label_Body.AutoSize = true;
            this.label_Body.Location = new Point(35, 55);
            this.label_Body.Name = "label_Body";
            this.label_Body.Size = new Size(500, 38);
            this.label_Body.TabIndex = 1;
            this.label_Body.Text = "";
            // 
            // label_email1
            // 
            this.label_email1.AutoSize = true;
            this.label_email1.Location = new Point(35, 123);
            this.label_email1.Name = "label_email1";
            this.label_email1.Size = new Size(70, 19);
            this.label_email1.TabIndex = 2;
            this.label_email1.Text = "e-Mail : ";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(230, 120);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(350, 27);
            this.textBox1.TabIndex = 3;
            // 
            // label_email2
            // 
            this.label_email2.AutoSize = true;
            this.label_email2.Location = new Point(35, 168);
            this.label_email2.Name = "label_email2";
            this.label_email2.Size = new Size(150, 19);
            this.label_email2.TabIndex = 4;
            this.label_email2.Text = "e-Mail (again) : ";
            // 
            // textBox4
            // 
            this.textBox4.Location = new Point(230, 165);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Size(350, 27);
            this.textBox4.TabIndex = 5;
            // 
            // label_password1
            // 
            this.label_password1.AutoSize = true;
            this.label_password1.Location = new Point(35, 213);
            this.label_password1.Name = "label_password1";
            this.label_password1.Size = new Size(100, 19);
            this.label_password1.TabIndex = 6;
            this.label_password1.Text = "Password : ";
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(230, 210);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(200, 27);
            this.textBox2.TabIndex = 7;
            this.textBox2.UseSystemPasswordChar = true;
            // 
            // label_password2
            // 
            this.label_password2.AutoSize = true;
            this.label_password2.Location = new Point(35, 258);
            this.label_password2.Name = "label_password2";
            this.label_password2.Size = new Size(170, 19);
            this.label_password2.TabIndex = 8;
            this.label_password2.Text = "Password (again) : ";
            // 
            // textBox3
            // 
            this.textBox3.Location = new Point(230, 255);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Size(200, 27);
            this.textBox3.TabIndex = 9;
            this.textBox3.UseSystemPasswordChar = true;
            // 
            // UserReg
            // 
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.label_password2);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label_password1);
            this.Controls.Add(this.textBox4);
            this.Controls.Add(this.label_email2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label_email1);
            this.Controls.Add(this.label_Body);
            this.Controls.Add(this.label_Title);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "UserReg";
            this.Size = new Size(625, 350);
            this.Load += new EventHandler(this.UserReg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
