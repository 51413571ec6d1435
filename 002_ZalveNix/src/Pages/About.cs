/*
 * A user control that shows product text, a clickable web address, the agent version and a contact
 * note. On Load it swaps the designer's default texts for resource strings and appends
 * MainForm.clientVersion to the version label. It also reads ContactInfo from the Agent section of
 * the INI file named by MainForm.CONFIG_INI into the read-only rich text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalveNix.Pages
{
    public class About : UserControl
    {
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox_ProductInfo;
        private GroupBox groupBox_EmergencyContact;
        private Label label_Title;
        private Label label2;
        private RichTextBox richTextBox1;
        private LinkLabel linkLabel_CalnoRex;
        private Label label_version;

        public About()
        {
            InitializeComponent();
        }

        private void About_Load(object sender, EventArgs e)
        {
            label_Title.Text = global::ZalveNix.Properties.Resources.ProductInformation;
            groupBox_ProductInfo.Text = global::ZalveNix.Properties.Resources.ProductInformation;
            groupBox_EmergencyContact.Text = global::ZalveNix.Properties.Resources.EmergencyContact;

            label2.Text = global::ZalveNix.Properties.Resources.Product_long;
            linkLabel_CalnoRex.Text = global::ZalveNix.Properties.Resources.CalnoRexURL;
            label_version.Text = global::ZalveNix.Properties.Resources.AgentVer;

            System.Text.StringBuilder contactInfo = new System.Text.StringBuilder(256);
            // The buffer's Capacity of 256 is passed as the size limit for the read, and the third
            // argument is used when the key is absent.
            NativeMethods.TDGetPrivateProfileString("Agent", "ContactInfo", "", contactInfo, (uint)contactInfo.Capacity, MainForm.CONFIG_INI);

            // This runs after AgentVer was assigned above, so the label shows the resource prefix
            // followed by the version.
            label_version.Text += MainForm.clientVersion;
            string para_contact = contactInfo.ToString();
            // The INI value stores line breaks as literal backslash-n pairs; turning them into CR
            // LF makes the box break lines, so a\nb shows as two lines.
            para_contact = para_contact.Replace(@"\n", "\r\n");
            richTextBox1.Text = para_contact;
        }

        private void linkLabel_CalnoRex_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            linkLabel_CalnoRex.LinkVisited = true;
            // The label's own text is the target handed to Process.Start, so changing that text
            // changes where a click goes.
            System.Diagnostics.Process.Start(linkLabel_CalnoRex.Text);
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
            this.groupBox_ProductInfo = new GroupBox();
            this.label_version = new Label();
            this.linkLabel_CalnoRex = new LinkLabel();
            this.label2 = new Label();
            this.groupBox_EmergencyContact = new GroupBox();
            this.richTextBox1 = new RichTextBox();
            this.label_Title = new Label();
            this.groupBox_ProductInfo.SuspendLayout();
            this.groupBox_EmergencyContact.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_ProductInfo
            // 
            this.groupBox_ProductInfo.Controls.Add(this.label_version);
            this.groupBox_ProductInfo.Controls.Add(this.linkLabel_CalnoRex);
            this.groupBox_ProductInfo.Controls.Add(this.label2);
            this.groupBox_ProductInfo.Location = new Point(24, 47);
            this.groupBox_ProductInfo.Margin = new Padding(3, 4, 3, 4);
            this.groupBox_ProductInfo.Name = "groupBox_ProductInfo";
            this.groupBox_ProductInfo.Padding = new Padding(3, 4, 3, 4);
            this.groupBox_ProductInfo.Size = new Size(576, 137);
            this.groupBox_ProductInfo.TabIndex = 0;
            this.groupBox_ProductInfo.TabStop = false;
            this.groupBox_ProductInfo.Text = "Product Information";
            // 
            // label_version
            // 
            this.label_version.AutoSize = true;
            this.label_version.Location = new Point(22, 99);
            this.label_version.Name = "label_version";
            this.label_version.Size = new Size(126, 19);
            this.label_version.TabIndex = 10;
            this.label_version.Text = "Agent Version : ";
            // 
            // linkLabel_CalnoRex
            // 
            this.linkLabel_CalnoRex.AutoSize = true;
            this.linkLabel_CalnoRex.Location = new Point(22, 69);
            this.linkLabel_CalnoRex.Name = "linkLabel_CalnoRex";
            this.linkLabel_CalnoRex.Size = new Size(180, 19);
            this.linkLabel_CalnoRex.TabIndex = 1;
            this.linkLabel_CalnoRex.TabStop = true;
            this.linkLabel_CalnoRex.Text = "http://www.calnorex.example";
            this.linkLabel_CalnoRex.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_CalnoRex_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(22, 20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(230, 38);
            this.label2.TabIndex = 0;
            this.label2.Text = "TRUST DELETE One\r\nCalnoRex, Inc. All right reserved.";
            // 
            // groupBox_EmergencyContact
            // 
            this.groupBox_EmergencyContact.Controls.Add(this.richTextBox1);
            this.groupBox_EmergencyContact.Location = new Point(24, 192);
            this.groupBox_EmergencyContact.Margin = new Padding(3, 4, 3, 4);
            this.groupBox_EmergencyContact.Name = "groupBox_EmergencyContact";
            this.groupBox_EmergencyContact.Padding = new Padding(3, 4, 3, 4);
            this.groupBox_EmergencyContact.Size = new Size(576, 132);
            this.groupBox_EmergencyContact.TabIndex = 1;
            this.groupBox_EmergencyContact.TabStop = false;
            this.groupBox_EmergencyContact.Text = "Emergency Contact";
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new Point(10, 25);
            this.richTextBox1.Margin = new Padding(3, 4, 3, 4);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new Size(560, 99);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Font = new Font("Meiryo UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label_Title.Location = new Point(20, 16);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new Size(232, 25);
            this.label_Title.TabIndex = 3;
            this.label_Title.Text = "Product Information";
            // 
            // About
            // 
            this.AutoScaleDimensions = new SizeF(120F, 120F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.label_Title);
            this.Controls.Add(this.groupBox_EmergencyContact);
            this.Controls.Add(this.groupBox_ProductInfo);
            this.Font = new Font("Meiryo UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "About";
            this.Size = new Size(625, 350);
            this.Load += new EventHandler(this.About_Load);
            this.groupBox_ProductInfo.ResumeLayout(false);
            this.groupBox_ProductInfo.PerformLayout();
            this.groupBox_EmergencyContact.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
