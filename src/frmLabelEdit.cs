/*
 * Dialog that renames a label on the main window. DoUpdate shows the current text and stores the
 * label, and OK writes the new text back and marks the window edited.
 */
using System;
using System.Windows.Forms;

namespace RQCharacterWindows
{
    public partial class frmLabelEdit : Form
    {
        private Form1 frmMain;
        private Label lblTarget;

        public frmLabelEdit()
        {
            InitializeComponent();
        }

        public void DoUpdate(string stText, Form1 frmParent, Label lblParent)
        {
            txtLabel.Text = stText;
            frmMain = frmParent;
            lblTarget = lblParent;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            lblTarget.Text = txtLabel.Text;
            frmMain.blEdited = true;
            this.Close();
        }
    }
}
