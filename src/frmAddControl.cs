/*
 * Dialog that adds a field to a tab of the main window. DoUpdate must run before OK is pressed,
 * because the click handler uses the window and tab it stores. OK then adds a text box, or a
 * drop-down if the list option is chosen, and marks the window edited.
 */
using System;
using System.Windows.Forms;

namespace RQCharacterWindows
{
    public partial class frmAddControl : Form
    {
        private Form1 frmMain;
        private TabPage tpTarget;

        public frmAddControl()
        {
            InitializeComponent();
        }

        public void DoUpdate(Form1 frmParent, TabPage tpParent)
        {
            frmMain = frmParent;
            tpTarget = tpParent;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (rbList.Checked)
            {
                //the value is a comma separated list of "name: value" entries, which addChildListbox takes one a line
                frmMain.addChildListbox(tpTarget, 100, txtLabel.Text, txtValue.Text.Replace(',', '\n'));
            }
            else
            {
                frmMain.addChildText(tpTarget, 100, txtLabel.Text, txtValue.Text);
            }
            frmMain.blEdited = true;
            this.Close();
        }
    }
}
