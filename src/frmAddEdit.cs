/*
 * Dialog that either adds an entry to the main window's current drop-down or replaces that
 * drop-down's selected entry. doUpdate fills both boxes and takes the window's current drop-down,
 * so it must run before OK. blSave, set by the caller, chooses replacing over adding.
 */
using System;
using System.Windows.Forms;

namespace RQCharacterWindows
{
    public partial class frmAddEdit : Form
    {
        public bool blSave = false;
        private Form1 frmMain;
        private ComboBox cmbTarget;

        public frmAddEdit()
        {
            InitializeComponent();
        }

        public void doUpdate(string stName, string stValue, Form1 frmParent)
        {
            txtName.Text = stName;
            txtValue.Text = stValue;
            frmMain = frmParent;
            cmbTarget = frmParent.curCB;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            //entries are kept as "name: value", the way the character file is read and written
            string stEntry = txtName.Text + ": " + txtValue.Text;
            if (blSave)
            {
                // This needs a selected item: when SelectedIndex is -1, the Items indexer throws.
                cmbTarget.Items[cmbTarget.SelectedIndex] = stEntry;
            }
            else
            {
                cmbTarget.Items.Add(stEntry);
            }
            frmMain.blEdited = true;
            this.Close();
        }
    }
}
