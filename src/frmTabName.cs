/*
 * Dialog that names a new tab or renames an existing one. DoUpdate fills the box and stores the
 * targets. blNew decides whether OK adds a page to the tab control or retitles the given page, and
 * either way the window is marked edited.
 */
using System;
using System.Windows.Forms;

namespace RQCharacterWindows
{
    public partial class frmTabName : Form
    {
        private bool blNew;
        private TabPage tpTarget;
        private TabControl tcTarget;
        private Form1 frmMain;

        public frmTabName()
        {
            InitializeComponent();
        }

        public void DoUpdate(string stName, bool blNewTab, TabPage tpParent, TabControl tcParent, Form1 frmParent)
        {
            txtName.Text = stName;
            blNew = blNewTab;
            tpTarget = tpParent;
            tcTarget = tcParent;
            frmMain = frmParent;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            //the tab name is an element name when saved, so no spaces
            string stName = txtName.Text.Trim().Replace(' ', '_');
            // For example, " Hit Points " is trimmed to "Hit_Points", whichever branch then runs.
            if (blNew)
            {
                tcTarget.TabPages.Add(stName);
            }
            else
            {
                tpTarget.Text = stName;
            }
            frmMain.blEdited = true;
            this.Close();
        }
    }
}
