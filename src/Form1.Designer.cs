namespace RQCharacterWindows {
    partial class Form1 {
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
    
        #region Windows Form Designer generated code
    
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRoll = new System.Windows.Forms.Button();
            this.cmbDice = new System.Windows.Forms.ComboBox();
            this.tcOne = new System.Windows.Forms.TabControl();
            this.tpDescription = new System.Windows.Forms.TabPage();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tcOne.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnRoll
            // 
            this.btnRoll.Location = new System.Drawing.Point(1, 1);
            this.btnRoll.Name = "btnRoll";
            this.btnRoll.Size = new System.Drawing.Size(75, 23);
            this.btnRoll.TabIndex = 0;
            this.btnRoll.Text = "&Roll dice!";
            this.btnRoll.UseVisualStyleBackColor = true;
            this.btnRoll.Click += new System.EventHandler(this.btnRoll_Click);
            // 
            // cmbDice
            // 
            this.cmbDice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDice.FormattingEnabled = true;
            this.cmbDice.Location = new System.Drawing.Point(82, 1);
            this.cmbDice.Name = "cmbDice";
            this.cmbDice.Size = new System.Drawing.Size(121, 21);
            this.cmbDice.TabIndex = 1;
            this.cmbDice.SelectedIndexChanged += new System.EventHandler(this.cmbDice_SelectedIndexChanged);
            // 
            // tcOne
            //   
            this.tcOne.Controls.Add(this.tpDescription);
            this.tcOne.Location = new System.Drawing.Point(1, 28);
            this.tcOne.Name = "tcOne";
            this.tcOne.SelectedIndex = 0;
            this.tcOne.Size = new System.Drawing.Size(279, 226);
            this.tcOne.TabIndex = 2;
            this.tcOne.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tcOne_KeyDown);
            // 
            // tpDescription
            // 
            this.tpDescription.Location = new System.Drawing.Point(4, 22);
            this.tpDescription.Name = "tpDescription";
            this.tpDescription.Padding = new System.Windows.Forms.Padding(3);
            this.tpDescription.Size = new System.Drawing.Size(271, 200);
            this.tpDescription.TabIndex = 0;
            this.tpDescription.Text = "Description";
            this.tpDescription.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // saveFileDialog1
            //
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.tcOne);    
            this.Controls.Add(this.cmbDice);
            this.Controls.Add(this.btnRoll);
            this.Name = "Form1";
            this.Text = "RQCharacter - ";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.KeyPreview = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form1_HelpRequested);
            this.tcOne.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion    

        private System.Windows.Forms.Button btnRoll;
        private System.Windows.Forms.ComboBox cmbDice;
        private System.Windows.Forms.TabControl tcOne;
        private System.Windows.Forms.TabPage tpDescription;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
