namespace RQCharacterWindows {
    partial class frmAddControl {
        private void InitializeComponent()
        {
            this.lblLabel = new System.Windows.Forms.Label();
            this.txtLabel = new System.Windows.Forms.TextBox();
            this.lblValue = new System.Windows.Forms.Label();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.rbText = new System.Windows.Forms.RadioButton();
            this.rbList = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLabel
            // 
            this.lblLabel.AutoSize = true;
            this.lblLabel.Location = new System.Drawing.Point(2, 5);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.TabIndex = 0;
            this.lblLabel.Text = "&Label";
            // 
            // txtLabel
            // 
            this.txtLabel.Location = new System.Drawing.Point(100, 2);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(180, 20);
            this.txtLabel.TabIndex = 1;
            // 
            // lblValue
            // 
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(2, 31);
            this.lblValue.Name = "lblValue";
            this.lblValue.TabIndex = 2;
            this.lblValue.Text = "&Value(s)";
            // 
            // txtValue
            // 
            this.txtValue.Location = new System.Drawing.Point(100, 28);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(180, 20);
            this.txtValue.TabIndex = 3;
            // 
            // rbText
            // 
            this.rbText.AutoSize = true;
            this.rbText.Checked = true;
            this.rbText.Location = new System.Drawing.Point(2, 54);
            this.rbText.Name = "rbText";
            this.rbText.TabIndex = 4;
            this.rbText.Text = "&Text box";
            // 
            // rbList
            // 
            this.rbList.AutoSize = true;
            this.rbList.Location = new System.Drawing.Point(100, 54);
            this.rbList.Name = "rbList";
            this.rbList.TabIndex = 5;
            this.rbList.Text = "&Drop-down (name: value, ...)";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(205, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmAddControl
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(292, 108);
            this.Controls.Add(this.lblLabel);
            this.Controls.Add(this.txtLabel);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.rbText);
            this.Controls.Add(this.rbList);
            this.Controls.Add(this.btnOK);
            this.Name = "frmAddControl";
            this.Text = "New field";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblLabel;
        private System.Windows.Forms.TextBox txtLabel;
        private System.Windows.Forms.Label lblValue;
        private System.Windows.Forms.TextBox txtValue;
        private System.Windows.Forms.RadioButton rbText;
        private System.Windows.Forms.RadioButton rbList;
        private System.Windows.Forms.Button btnOK;
    }
}
