namespace ZalveNix.Pages
{
    partial class SmartConnect
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartConnect));
            this.label_Title = new System.Windows.Forms.Label();
            this.checkBox_isct = new System.Windows.Forms.CheckBox();
            this.label_body = new System.Windows.Forms.Label();
            this.label_ForMore = new System.Windows.Forms.Label();
            this.ll_here = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            //
            // label_Title
            //
            this.label_Title.AutoSize = true;
            this.label_Title.Font = new System.Drawing.Font("Meiryo UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Title.Location = new System.Drawing.Point(20, 16);
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(374, 25);
            this.label_Title.TabIndex = 0;
            this.label_Title.Text = "Intel® Smart Connect Technology";
            //
            // checkBox_isct
            //
            this.checkBox_isct.AutoSize = true;
            this.checkBox_isct.Checked = true;
            this.checkBox_isct.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_isct.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.checkBox_isct.Location = new System.Drawing.Point(93, 218);
            this.checkBox_isct.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBox_isct.Name = "checkBox_isct";
            this.checkBox_isct.Size = new System.Drawing.Size(374, 23);
            this.checkBox_isct.TabIndex = 1;
            this.checkBox_isct.Text = "Use Intel® Smart Connect Technology support";
            this.checkBox_isct.UseVisualStyleBackColor = true;
            //
            // label_body
            //
            this.label_body.AutoSize = true;
            this.label_body.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.label_body.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_body.Location = new System.Drawing.Point(35, 60);
            this.label_body.Name = "label_body";
            this.label_body.Size = new System.Drawing.Size(492, 133);
            this.label_body.TabIndex = 2;
            this.label_body.Text = resources.GetString("label_body.Text");
            //
            // label_ForMore
            //
            this.label_ForMore.AutoSize = true;
            this.label_ForMore.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_ForMore.Location = new System.Drawing.Point(35, 259);
            this.label_ForMore.Name = "label_ForMore";
            this.label_ForMore.Size = new System.Drawing.Size(467, 19);
            this.label_ForMore.TabIndex = 3;
            this.label_ForMore.Text = "For more detail about Intel® Smart Connect Technology, visit ";
            //
            // ll_here
            //
            this.ll_here.AutoSize = true;
            this.ll_here.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ll_here.Location = new System.Drawing.Point(498, 259);
            this.ll_here.Name = "ll_here";
            this.ll_here.Size = new System.Drawing.Size(42, 19);
            this.ll_here.TabIndex = 4;
            this.ll_here.TabStop = true;
            this.ll_here.Text = "here";
            this.ll_here.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ll_here_LinkClicked);
            //
            // SmartConnect
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ll_here);
            this.Controls.Add(this.label_ForMore);
            this.Controls.Add(this.label_body);
            this.Controls.Add(this.checkBox_isct);
            this.Controls.Add(this.label_Title);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "SmartConnect";
            this.Size = new System.Drawing.Size(625, 350);
            this.Load += new System.EventHandler(this.SmartConnect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label_Title;
        public System.Windows.Forms.CheckBox checkBox_isct;
        private System.Windows.Forms.Label label_body;
        private System.Windows.Forms.Label label_ForMore;
        private System.Windows.Forms.LinkLabel ll_here;
    }
}
