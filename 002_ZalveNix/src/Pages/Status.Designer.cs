namespace ZalveNix.Pages
{
    partial class Status
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label_Title = new System.Windows.Forms.Label();
            this.label_body = new System.Windows.Forms.Label();
            this.groupBox_setting = new System.Windows.Forms.GroupBox();
            this.button_Recover = new System.Windows.Forms.Button();
            this.label_Error = new System.Windows.Forms.Label();
            this.label_licenseLimit = new System.Windows.Forms.Label();
            this.label_min = new System.Windows.Forms.Label();
            this.button_Sync = new System.Windows.Forms.Button();
            this.textBox_ConnectionTime = new System.Windows.Forms.TextBox();
            this.label_LastConnection = new System.Windows.Forms.Label();
            this.textBox_Policy = new System.Windows.Forms.TextBox();
            this.label_PolicyName = new System.Windows.Forms.Label();
            this.textBox_Interval = new System.Windows.Forms.TextBox();
            this.label_PollingInterval = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.groupBox_setting.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_Title.Location = new System.Drawing.Point(20, 16);
            this.label_Title.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(169, 25);
            this.label_Title.TabIndex = 4;
            this.label_Title.Text = "Current Status";
            // 
            // label_body
            // 
            this.label_body.AutoSize = true;
            this.label_body.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_body.Location = new System.Drawing.Point(21, 45);
            this.label_body.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_body.Name = "label_body";
            this.label_body.Size = new System.Drawing.Size(420, 19);
            this.label_body.TabIndex = 7;
            this.label_body.Text = "Any setting change will be done on management server.";
            // 
            // groupBox_setting
            // 
            this.groupBox_setting.Controls.Add(this.button_Recover);
            this.groupBox_setting.Controls.Add(this.label_Error);
            this.groupBox_setting.Controls.Add(this.label_licenseLimit);
            this.groupBox_setting.Controls.Add(this.label_min);
            this.groupBox_setting.Controls.Add(this.button_Sync);
            this.groupBox_setting.Controls.Add(this.textBox_ConnectionTime);
            this.groupBox_setting.Controls.Add(this.label_LastConnection);
            this.groupBox_setting.Controls.Add(this.textBox_Policy);
            this.groupBox_setting.Controls.Add(this.label_PolicyName);
            this.groupBox_setting.Controls.Add(this.textBox_Interval);
            this.groupBox_setting.Controls.Add(this.label_PollingInterval);
            this.groupBox_setting.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox_setting.Location = new System.Drawing.Point(24, 71);
            this.groupBox_setting.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox_setting.Name = "groupBox_setting";
            this.groupBox_setting.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox_setting.Size = new System.Drawing.Size(576, 195);
            this.groupBox_setting.TabIndex = 8;
            this.groupBox_setting.TabStop = false;
            this.groupBox_setting.Text = "Settings on the server";
            // 
            // button_Recover
            // 
            this.button_Recover.Location = new System.Drawing.Point(425, 152);
            this.button_Recover.Name = "button_Recover";
            this.button_Recover.Size = new System.Drawing.Size(135, 30);
            this.button_Recover.TabIndex = 13;
            this.button_Recover.Text = "修復";
            this.button_Recover.UseVisualStyleBackColor = true;
            this.button_Recover.Visible = false;
            this.button_Recover.Click += new System.EventHandler(this.button_Recover_Click);
            // 
            // label_Error
            // 
            this.label_Error.AutoSize = true;
            this.label_Error.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_Error.ForeColor = System.Drawing.Color.Red;
            this.label_Error.Location = new System.Drawing.Point(9, 157);
            this.label_Error.Name = "label_Error";
            this.label_Error.Size = new System.Drawing.Size(57, 19);
            this.label_Error.TabIndex = 12;
            this.label_Error.Text = "label1";
            // 
            // label_licenseLimit
            // 
            this.label_licenseLimit.AutoSize = true;
            this.label_licenseLimit.Location = new System.Drawing.Point(9, 115);
            this.label_licenseLimit.Name = "label_licenseLimit";
            this.label_licenseLimit.Size = new System.Drawing.Size(115, 19);
            this.label_licenseLimit.TabIndex = 10;
            this.label_licenseLimit.Text = "License Limit :";
            // 
            // label_min
            // 
            this.label_min.AutoSize = true;
            this.label_min.Location = new System.Drawing.Point(211, 31);
            this.label_min.Name = "label_min";
            this.label_min.Size = new System.Drawing.Size(41, 19);
            this.label_min.TabIndex = 8;
            this.label_min.Text = "min.";
            // 
            // button_Sync
            // 
            this.button_Sync.Image = global::ZalveNix.Properties.Resources.btn_function;
            this.button_Sync.Location = new System.Drawing.Point(425, 109);
            this.button_Sync.Margin = new System.Windows.Forms.Padding(2);
            this.button_Sync.Name = "button_Sync";
            this.button_Sync.Size = new System.Drawing.Size(135, 30);
            this.button_Sync.TabIndex = 6;
            this.button_Sync.UseVisualStyleBackColor = true;
            this.button_Sync.Click += new System.EventHandler(this.button_Sync_Click);
            // 
            // textBox_ConnectionTime
            // 
            this.textBox_ConnectionTime.Location = new System.Drawing.Point(139, 68);
            this.textBox_ConnectionTime.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_ConnectionTime.Name = "textBox_ConnectionTime";
            this.textBox_ConnectionTime.ShortcutsEnabled = false;
            this.textBox_ConnectionTime.Size = new System.Drawing.Size(421, 27);
            this.textBox_ConnectionTime.TabIndex = 5;
            // 
            // label_LastConnection
            // 
            this.label_LastConnection.AutoSize = true;
            this.label_LastConnection.Location = new System.Drawing.Point(9, 73);
            this.label_LastConnection.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_LastConnection.Name = "label_LastConnection";
            this.label_LastConnection.Size = new System.Drawing.Size(126, 19);
            this.label_LastConnection.TabIndex = 4;
            this.label_LastConnection.Text = "Last Connection";
            // 
            // textBox_Policy
            // 
            this.textBox_Policy.Location = new System.Drawing.Point(397, 28);
            this.textBox_Policy.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_Policy.Name = "textBox_Policy";
            this.textBox_Policy.ShortcutsEnabled = false;
            this.textBox_Policy.Size = new System.Drawing.Size(163, 27);
            this.textBox_Policy.TabIndex = 3;
            // 
            // label_PolicyName
            // 
            this.label_PolicyName.AutoSize = true;
            this.label_PolicyName.Location = new System.Drawing.Point(294, 31);
            this.label_PolicyName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_PolicyName.Name = "label_PolicyName";
            this.label_PolicyName.Size = new System.Drawing.Size(99, 19);
            this.label_PolicyName.TabIndex = 2;
            this.label_PolicyName.Text = "Policy Name";
            // 
            // textBox_Interval
            // 
            this.textBox_Interval.Location = new System.Drawing.Point(139, 28);
            this.textBox_Interval.Margin = new System.Windows.Forms.Padding(2);
            this.textBox_Interval.Name = "textBox_Interval";
            this.textBox_Interval.ShortcutsEnabled = false;
            this.textBox_Interval.Size = new System.Drawing.Size(67, 27);
            this.textBox_Interval.TabIndex = 1;
            // 
            // label_PollingInterval
            // 
            this.label_PollingInterval.AutoSize = true;
            this.label_PollingInterval.Location = new System.Drawing.Point(9, 31);
            this.label_PollingInterval.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label_PollingInterval.Name = "label_PollingInterval";
            this.label_PollingInterval.Size = new System.Drawing.Size(119, 19);
            this.label_PollingInterval.TabIndex = 0;
            this.label_PollingInterval.Text = "Polling Interval";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.linkLabel1);
            this.groupBox2.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox2.Location = new System.Drawing.Point(24, 272);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox2.Size = new System.Drawing.Size(576, 54);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Management Server URL";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(24, 25);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(82, 19);
            this.linkLabel1.TabIndex = 0;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "linkLabel1";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // Status
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox_setting);
            this.Controls.Add(this.label_body);
            this.Controls.Add(this.label_Title);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "Status";
            this.Size = new System.Drawing.Size(625, 350);
            this.Load += new System.EventHandler(this.Status_Load);
            this.groupBox_setting.ResumeLayout(false);
            this.groupBox_setting.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label_Title;
        private System.Windows.Forms.Label label_body;
        private System.Windows.Forms.GroupBox groupBox_setting;
        private System.Windows.Forms.Button button_Sync;
        private System.Windows.Forms.TextBox textBox_ConnectionTime;
        private System.Windows.Forms.Label label_LastConnection;
        private System.Windows.Forms.TextBox textBox_Policy;
        private System.Windows.Forms.Label label_PolicyName;
        private System.Windows.Forms.TextBox textBox_Interval;
        private System.Windows.Forms.Label label_PollingInterval;
        private System.Windows.Forms.Label label_min;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label_licenseLimit;
        private System.Windows.Forms.Label label_Error;
        private System.Windows.Forms.Button button_Recover;
    }
}
