using System;
using System.Windows.Forms;

namespace RQCharacterWindows
{
    public partial class frmNewChar : Form
    {
        private Form1 frmMain;

        public frmNewChar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// must run before the dialog closes, because FormClosed uses frmMain even when OK is never
        /// pressed.
        /// </summary>
        public void DoUpdate(Form1 frmParent)
        {
            frmMain = frmParent;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // closing without OK leaves stCName and the title as they were.
            frmMain.stCName = txtName.Text;
            frmMain.Text = "RQCharacter - " + txtName.Text;
            this.Close();
        }

        private void frmNewChar_FormClosed(object sender, FormClosedEventArgs e)
        {
            //the main window was hidden for the new character, bring it back however we close
            frmMain.Show();
        }
    }
}
