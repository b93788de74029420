/*
 * Loads a character sheet from XML into a tabbed form, lets the user edit it through keyboard
 * shortcuts, and writes it back as XML. On load, the working folder's character.xml is shown, or
 * the blank.xml template if that file is missing, and dice ranges come from dice.xml or from
 * built-in defaults. populateCharacter rebuilds every tab from the document: an item with a value
 * becomes a label and TextBox, and an item with subitems becomes a label and ComboBox of "name:
 * value" strings. Saving walks the controls back into XML and relies on each box's label sitting
 * just before it in the tab order. blEdited is the shared dirty flag that decides whether closing
 * prompts for a save.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace RQCharacterWindows
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Working directory captured in Form1_Load; it must be set before any other method runs,
        /// since it is the base for character.xml, blank.xml, dice.xml and the dialogs' starting
        /// folder.
        /// </summary>
        private string stAppPath;
        /// <summary>
        /// Full path of the sheet in use; only its last path segment is used to prefill the open
        /// and save dialogs.
        /// </summary>
        public string stCharacterFile;
        /// <summary>
        /// Last parsed document; it is replaced on every load and again on every save.
        /// </summary>
        private XmlDocument cn;
        private XmlNodeList nodelist;
        /// <summary>
        /// Dice labels such as "1-100", kept parallel with iMinimum and iMaximum, so cmbDice item N
        /// pairs with element N of all three arrays.
        /// </summary>
        private string [] stDiceArray;
        private int [] iMinimum;
        private int [] iMaximum;
        /// <summary>
        /// Character name read from the cName item; it sets the window title and is written back
        /// unchanged on save.
        /// </summary>
        public string stCName = "";
        /// <summary>
        /// Scratch holder for the most recently read item value before it is put into a TextBox.
        /// </summary>
        private string stDescription = "";
        /// <summary>
        /// ComboBox that last received a key press in comboBox_KeyDown.
        /// </summary>
        public ComboBox curCB;
        private Talk ts = new Talk();
        /// <summary>
        /// Entry name and value split from the selected ComboBox entry just before Alt+E opens
        /// frmAddEdit.
        /// </summary>
        public string stVName = "";
        public string stVValue = "";
        /// <summary>
        /// Dirty flag: set by text edits, entry or tab deletion and new characters; cleared only
        /// after a successful save.
        /// </summary>
        public bool blEdited = false;

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Uses the current directory rather than the executable folder, so the files are
            // looked up wherever the program was started from.
            stAppPath = System.IO.Directory.GetCurrentDirectory();
            string stFilePath = System.IO.Path.Combine(stAppPath, "character.xml");

            if (!System.IO.File.Exists(stFilePath)) 
            { //we don't have a character, go to new
                // With no saved sheet, this loads the blank template and hides this form behind
                // frmNewChar.
                brandNewCharacter();
            } 
            else 
            {
                stCharacterFile = stFilePath;
                populateCharacter(stCharacterFile);
            }
            // Dice are loaded last and independently of which character branch ran.
            populateDice();
        }

        /// <summary>
        /// Rebuilds all tabs from the file at stFilePath, throwing if it cannot be read or parsed.
        /// Items are read by attribute position, Attributes[0] as the name and Attributes[1] as the
        /// value, so attribute order in the file matters.
        /// </summary>
        public void populateCharacter(string stFilePath)
        {
            cn = new XmlDocument();
            cn.Load(stFilePath);
            XmlNode xItem;
            int itr;

            //first remove whatever from previous iteration of tabs

            if (tcOne.TabPages.Count > 1)
            {
                // Counts down so removal does not shift the pages still to be visited; page 0
                // (Description) is kept and only emptied.
                for (itr = (tcOne.TabPages.Count - 1); itr > 0; itr--)
                {
                    tcOne.TabPages.Remove(tcOne.TabPages[itr]);
                }
            }            
            tcOne.TabPages[0].Controls.Clear();

            nodelist = cn.SelectNodes("/character");
            // Works on the children of the first character element.
            nodelist = nodelist[0].ChildNodes;
            if (nodelist.Count > 0)
            {
                // Starts at 1 to skip the first child, which is taken to be the description
                // element; because page 0 is Description, the new page for child N lands at
                // TabPages[N].
                for (itr = 1; itr <= (nodelist.Count - 1); itr++)
                {
                    xItem = nodelist[itr];
                    // Tab titles are decoded from XML names, reversing the EncodeLocalName used on
                    // save, so "Magic_x0020_Items" shows as "Magic Items".
                    tcOne.TabPages.Add(XmlConvert.DecodeName(xItem.Name));
                    populateChildren(xItem.ChildNodes, tcOne.TabPages[itr]);
                }
            }

            //now look at descriptions stuff in the default that is always there
            nodelist = cn.SelectNodes("/character/description/item");
            for(itr = 0; itr <=(nodelist.Count - 1); itr++)
            {
                xItem = nodelist[itr];
                string stLabel = "";
                //put in name of character which comes from file, doesn't have to be refreshed
                if(xItem.Attributes[0].Value == "cName"){
                    // The cName item sets the title and stCName and gets no control on the page.
                    this.Text = "RQCharacter - " + xItem.Attributes[1].Value;
                    stCName = xItem.Attributes[1].Value;
                } 
                else 
                {
                    if(xItem.Attributes[0].Value == "cHistory")
                    {
                        stDescription = xItem.Attributes[1].Value;
                        // History always becomes a TextBox on the Description page, and
                        // saveFileDialog1_FileOk looks for it under this exact label.
                        addChildText(tpDescription, 100, "History", stDescription);
                    } 
                    else 
                    {
                        stLabel = xItem.Attributes[0].Value;
                        if (xItem.HasChildNodes)
                        {
                            //should now check children and put them in a drop down
                            XmlNodeList childNodelist = xItem.ChildNodes;
                            // Subitems are joined into "name: value" lines, which addChildListbox
                            // splits back on newlines.
                            string stChildren = nodeListString(childNodelist);
                            addChildListbox(tpDescription, 100, stLabel, stChildren);
                        }
                        else
                        {
                        //we need to put the label and the value in it
                            stDescription = xItem.Attributes[1].Value;
                            addChildText(tpDescription, 100, stLabel, stDescription);                            
                        }
                    } 
                }
            }
            // Passes the loaded name to ts.SaySomething after every load.
            ts.SaySomething(stCName);
        }

        /// <summary>
        /// Fills the three parallel dice arrays and the combo list. A dice.xml entry "1-100" is
        /// split at the last '-': the minimum is Substring(0, 1) = "1" and the maximum is
        /// Substring(2, 3) = "100".
        /// </summary>
        private void populateDice()
        {
            string stFilePath = System.IO.Path.Combine(stAppPath, "dice.xml");

            if (System.IO.File.Exists(stFilePath))
            {
                XmlDocument xFile = new XmlDocument();
                xFile.Load(stFilePath);
                XmlNodeList nodelist = xFile.SelectNodes("dice/item");

                string stDices = "";
                string stMax = "";
                string stMin = "";
                int itr;
                string stCurDice;
                for(itr = 0; itr <= (nodelist.Count - 1); itr++)
                {
                    stCurDice = nodelist[itr].Attributes[0].Value;
                    // Builds comma-joined strings and splits them afterward, so labels and bounds
                    // must not contain commas.
                    stDices = stDices + stCurDice + ",";
                    stMin = stMin + stCurDice.Substring(0, stCurDice.LastIndexOf('-')) + ",";
                    stMax = stMax + stCurDice.Substring(stCurDice.LastIndexOf('-') + 1, stCurDice.Length - stCurDice.LastIndexOf('-') - 1) + ",";
                }
                //take of the last comma
                stDices = stDices.Substring(0, (stDices.Length - 1));
                stMax = stMax.Substring(0, (stMax.Length - 1));
                stMin = stMin.Substring(0, (stMin.Length - 1));

                char[] charSep = new char[] { ',' };
                stDiceArray = stDices.Split(charSep);
                string[] stMinArr = stMin.Split(charSep);
                string[] stMaxArr = stMax.Split(charSep);

                // Convert.ToInt32 throws a FormatException if a bound is not numeric, for example
                // a label such as "d6" with no '-'.
                iMinimum = Array.ConvertAll(stMinArr, new Converter<string, int>(Convert.ToInt32));
                iMaximum = Array.ConvertAll(stMaxArr, new Converter<string, int>(Convert.ToInt32));
            } 
            else 
            {
                ts.SaySomething("constant population");
                string[] stDiceVals = { "1-100", "1-6", "1-20" };
                int[] iMins = { 1, 1, 1 };
                int[] iMaxes = { 100, 6, 20 };
                stDiceArray = stDiceVals;
                iMinimum = iMins;
                iMaximum = iMaxes;
            }

            // Runs for both sources, so the combo items always match stDiceArray index for index.
            for (int itr = 0; itr <= (stDiceArray.Length - 1); itr++)
            {
                cmbDice.Items.Add(stDiceArray[itr]);
            } 
        }

        /// <summary>
        /// Rolls the selected die, or the first one if nothing is chosen, plays "dice roll.wav"
        /// from the startup folder, waits 2.5 seconds on the UI thread and then shows the result.
        /// </summary>
        private void rollDice() 
        {
            int iRoll = 0;
            int iSelIndex = cmbDice.SelectedIndex;
            if (iSelIndex < 0) 
            {
                cmbDice.SelectedIndex = 0;
                iSelIndex = 0;
            }
            Random rndDice = new Random();
            // Random.Next excludes its upper bound, so adding 1 makes the maximum reachable: for
            // "1-6" it calls Next(1, 7) and gets 1 to 6.
            iRoll = rndDice.Next(iMinimum[iSelIndex], iMaximum[iSelIndex] + 1);
            System.Media.SoundPlayer my_wave = new System.Media.SoundPlayer();
            my_wave.SoundLocation = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "dice roll.wav");
            // Play is asynchronous, so the Sleep that follows is what holds the result back until
            // the sound has played.
            my_wave.Play();
            System.Threading.Thread.Sleep(2500);
            System.Windows.Forms.MessageBox.Show(iRoll.ToString(), "Dice result: " + stDiceArray[iSelIndex]);
        }

        private void btnRoll_Click(object sender, EventArgs e)
        {
            rollDice();
        }

        private void cmbDice_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns the largest right edge among the parent's direct children, or 0 when it has
        /// none.
        /// </summary>
        private int farRight(Control ctlParent)
        {
            int iRightMost = 0;
           if (ctlParent.HasChildren)
            {
                for (int itr = 0; itr <= ctlParent.Controls.Count - 1; itr++)
                {
                    if (ctlParent.Controls[itr].Left + ctlParent.Controls[itr].Width > iRightMost)
                    {
                        iRightMost = ctlParent.Controls[itr].Left + ctlParent.Controls[itr].Width;
                    }
                }
            }
            return iRightMost;        
        }

        /// <summary>
        /// Returns the lowest bottom edge among direct children, or 0 when empty; the add methods
        /// stack each new row 3 pixels below it.
        /// </summary>
        private int lowerLevel(Control ctlParent) 
        {
            int iLowest = 0;
            if (ctlParent.HasChildren)
            {
                for (int itr = 0; itr <= ctlParent.Controls.Count - 1; itr++)
                {
                    if (ctlParent.Controls[itr].Top + ctlParent.Controls[itr].Height > iLowest)
                    {
                        iLowest = ctlParent.Controls[itr].Top + ctlParent.Controls[itr].Height;
                    }
                }
            }
            return iLowest;
        }
        
        /// <summary>
        /// Adds a label and a multiline TextBox as a new row under the parent's existing controls
        /// and returns the box. iPercent is not read.
        /// </summary>
        public Control addChildText(Control ctlParentControl ,int iPercent ,string stDescription ,string stText ) 
        {
            TextBox txtReturn = new TextBox();
            Label lblReturn = new Label();

            int iNextTabIndex = 0;

            if (ctlParentControl.HasChildren)
            {
                // Picks a tab index past the existing ones. With children at 0 and 1, only the
                // second is greater, so iNextTabIndex becomes 2, the label gets 2 and the box 3.
                for (int itr = 0; itr <= ctlParentControl.Controls.Count - 1; itr++)
                {
                    if (iNextTabIndex < ctlParentControl.Controls[itr].TabIndex)
                    {
                        iNextTabIndex = ctlParentControl.Controls[itr].TabIndex + 1;
                    }
                }
            }
            // Giving the label the index just below its box is what lets GetNextControl(box,
            // false) find this label later for saving, trashing and relabelling.
            lblReturn.TabIndex = iNextTabIndex;

            lblReturn.Left = 2;
            lblReturn.AutoSize = true;
            lblReturn.Text = stDescription;
            
            txtReturn.Text = stText;
            txtReturn.TabIndex = iNextTabIndex + 1;

            txtReturn.Multiline = true;
            txtReturn.WordWrap = true;
            txtReturn.ScrollBars = ScrollBars.Vertical;

            lblReturn.Top = lowerLevel(ctlParentControl) + 3;
            // A label narrower than half the parent puts the box on the same row; otherwise the
            // box goes below it. On a 271-wide page, a 60-wide label gives a box at left 62, width
            // 271 - 62 - 5 = 204.
            if(lblReturn.Width < (ctlParentControl.Width / 2))
            {
                txtReturn.Left = lblReturn.Width + 2;
                txtReturn.Top = lblReturn.Top;
                txtReturn.Width = ctlParentControl.Width - (lblReturn.Width + 2) - 5;
            } 
            else
            {
                txtReturn.Left = lblReturn.Left;
                txtReturn.Top = (lblReturn.Top + lblReturn.Height + 2);
                txtReturn.Width = ctlParentControl.Width - 5;
            }
            txtReturn.KeyDown += new KeyEventHandler(textbox_KeyDown);
            // Any typing in these boxes marks the sheet as edited.
            txtReturn.TextChanged += new EventHandler(txtBox_TextChanged);
            ctlParentControl.Controls.Add(lblReturn);
            ctlParentControl.Controls.Add(txtReturn);
            return txtReturn;
        }

        /// <summary>
        /// Same row layout as addChildText, but the box is a ComboBox filled from newline-separated
        /// stText, with blank or whitespace-only lines skipped.
        /// </summary>
        public Control addChildListbox(Control ctlParentControl, int iPercent, string stDescription, string stText)
        {


            ComboBox cbReturn = new ComboBox();
            Label lblReturn = new Label();

            int iNextTabIndex = 0;

            if (ctlParentControl.HasChildren)
            {
                for (int itr = 0; itr <= ctlParentControl.Controls.Count - 1; itr++)
                {
                    if (iNextTabIndex < ctlParentControl.Controls[itr].TabIndex)
                    {
                        iNextTabIndex = ctlParentControl.Controls[itr].TabIndex + 1;
                    }
                }
            }
            lblReturn.TabIndex = iNextTabIndex;

            lblReturn.Left = 2;
            lblReturn.AutoSize = true;
            lblReturn.Text = stDescription;

            char[] charSep = new char[] {'\n'};
            string[] stItems = stText.Split(charSep);

            cbReturn.TabIndex = iNextTabIndex + 1;

            for (int itr = 0; itr <= stItems.Length - 1; itr++)
            {
                if(stItems[itr].Trim().Length > 0)
                    cbReturn.Items.Add(stItems[itr]);
            }
            lblReturn.Top = lowerLevel(ctlParentControl) + 3;
            if (lblReturn.Width < (ctlParentControl.Width / 2))
            {
                cbReturn.Left = lblReturn.Width + 2;
                cbReturn.Top = lblReturn.Top;
                cbReturn.Width = ctlParentControl.Width - (lblReturn.Width + 2) - 5;
            }
            else
            {
                cbReturn.Left = lblReturn.Left;
                cbReturn.Top = (lblReturn.Top + lblReturn.Height + 2);
                cbReturn.Width = ctlParentControl.Width - 5;
            }
            cbReturn.KeyDown += new KeyEventHandler(comboBox_KeyDown);
            // Name derives from the label: "Skill List" becomes "Skill_List".
            cbReturn.Name = stDescription.Trim().Replace(' ', '_');
            ctlParentControl.Controls.Add(lblReturn);
            ctlParentControl.Controls.Add(cbReturn);
            return cbReturn;
        }

        /// <summary>
        /// Handles Alt+E edit, Alt+D delete, Alt+A add, Alt+T trash and Alt+L relabel on a
        /// character ComboBox. Any key first forces a selection of index 0 when nothing, or the
        /// first item, is selected and items exist.
        /// </summary>
        private void comboBox_KeyDown(object sender, KeyEventArgs e)
        {
            curCB = (ComboBox)sender;
            if (curCB.SelectedIndex <= 0 && curCB.Items.Count > 0)
            {
                curCB.SelectedIndex = 0;
            }
            string stCurSelected = "";
            if (e.Alt && e.KeyCode == Keys.E && curCB.SelectedIndex >= 0)
            {
                stCurSelected = curCB.SelectedItem.ToString();
                // Splits at the first colon: "Strength: 14" gives name "Strength" and value "14"
                // after trimming; "Sword" with no colon gives Min(6, 5) = 5 and an empty value.
                stVName = stCurSelected.Split(':')[0];
                stVValue = stCurSelected.Substring(Math.Min(stVName.Length + 1, stCurSelected.Length));
                stVValue = stVValue.Trim();
                frmAddEdit frmAdd = new frmAddEdit();
                frmAdd.blSave = true;
                // The add/edit form receives this form, and blSave is set to true when editing and
                // false when adding.
                frmAdd.doUpdate(stVName, stVValue, this);
                frmAdd.Show();
            }
            else if (e.Alt && e.KeyCode == Keys.D && curCB.SelectedIndex >= 0)
            {
                DialogResult dr = MessageBox.Show("Are you sure you want to delete this entry?", "confirmation", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    cmbEntryDelete(curCB);
                }
            }
            else if (e.Alt && e.KeyCode == Keys.A)
            {
                frmAddEdit frmAdd = new frmAddEdit();
                frmAdd.blSave = false;
                frmAdd.doUpdate("", "", this);
                frmAdd.Show();
            } 
            else if (e.Alt && e.KeyCode == Keys.T)
            {
                DialogResult dr = MessageBox.Show("Are you sure you want to trash this combo box?", "confirmation", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    // The previous control in the form's tab order is taken as this box's label
                    // and removed with it; focus then moves to the roll button.
                    Label lblText = (Label)this.GetNextControl(curCB, false);
                    curCB.Parent.Controls.Remove(lblText);
                    curCB.Parent.Controls.Remove(curCB);
                    btnRoll.Focus();
                }
            }
            else if (e.Alt && e.KeyCode == Keys.L)
            {
                Label lblText = (Label)this.GetNextControl(curCB, false);
                frmLabelEdit frmLabel = new frmLabelEdit();
                frmLabel.DoUpdate(lblText.Text, this, lblText);
                frmLabel.Show();
            }
        }

        /// <summary>
        /// Shows the shortcut summary; hlpevent is not read, which lets Form1_KeyDown pass null.
        /// </summary>
        private void Form1_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            string stHelp = "Alt + R for roll dice, and Alt + E to edit, D to delete and A to add entries in character drop downs, and Alt + T to trash one\n\r";
            stHelp = stHelp + "On tab controls, Alt + N to add new child control, Ctrl + N to add new tab page, and Ctrl + E to edit the current one's descriptive label, and Ctrl + D to remove it but these won't work on default Description, \n\r";
            stHelp = stHelp + "Also, within the tabs, you can use Ctrl + O to open a new character sheet, Ctrl + S to save it, and if you open the blank template, it'll just create a new one.\n\r";
            stHelp = stHelp + "Lastly, Alt + L to edit label for textbox or drop down when focused on them within the tab page.";
            MessageBox.Show(stHelp, "Keystrokes", MessageBoxButtons.OK, MessageBoxIcon.Question);            
        }

        /// <summary>
        /// The designer sets KeyPreview, so this form sees F1 before the focused control does, and
        /// Handled stops it from going further.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            //mono turns no F1 into HelpRequested, so ask for the keystrokes here
            if (e.KeyCode == Keys.F1)
            {
                e.Handled = true;
                Form1_HelpRequested(this, null);
            }
        }

        /// <summary>
        /// Joins each node's first two attributes as "name: value" lines and drops the final
        /// newline. An empty list makes Substring(0, -1) throw.
        /// </summary>
        private string nodeListString(XmlNodeList srcNodeList)
        {
            string stReturn = "";
            for (int cnt = 0; cnt <= (srcNodeList.Count - 1); cnt++)
            {
                stReturn = stReturn + srcNodeList[cnt].Attributes[0].Value + ": " + srcNodeList[cnt].Attributes[1].Value + "\n";
            }
            //take off last character
            stReturn = stReturn.Substring(0, (stReturn.Length - 1));
            return stReturn;
        }
        
        /// <summary>
        /// Adds one row per child item to tPage, using a ComboBox for items with subitems and a
        /// TextBox otherwise, the same rule as the description section.
        /// </summary>
        private void populateChildren(XmlNodeList childNodelist, TabPage tPage)
        {
            XmlNode xItem;            
            for (int itr = 0; itr <= (childNodelist.Count - 1); itr++)
            {
                xItem = childNodelist[itr];
                string stLabel = xItem.Attributes[0].Value;
                if (xItem.HasChildNodes)
                {
                    //should now check children and put them in a drop down
                    XmlNodeList grandchildNodelist = xItem.ChildNodes;
                    string stChildren = nodeListString(grandchildNodelist);
                    addChildListbox(tPage, 100, stLabel, stChildren);
                }
                else
                {
                    //we need to put the label and the value in it
                    stDescription = xItem.Attributes[1].Value;
                    addChildText(tPage, 100, stLabel, stDescription);

                }
            }
        }

        /// <summary>
        /// Removes the selected entry, or the first one if none is selected, then reselects the
        /// first remaining entry. On an empty list, setting index 0 throws.
        /// </summary>
        private void cmbEntryDelete(ComboBox cmbControl) {
            blEdited = true;
            if (cmbControl.SelectedIndex <= -1)
            {
                cmbControl.SelectedIndex = 0;
            }
            cmbControl.Items.RemoveAt(cmbControl.SelectedIndex);
            if(cmbControl.Items.Count > 0){
                cmbControl.SelectedIndex = 0;
            }
        }

        private void textbox_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+T and Alt+L work as in comboBox_KeyDown, using the label found just before the
            // box in tab order.
            TextBox curBox = (TextBox)sender;
            if (e.Alt && e.KeyCode == Keys.T)
            {
                DialogResult dr = MessageBox.Show("Are you sure you want to trash this textbox?", "confirmation", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    Label lblText = (Label)this.GetNextControl(curBox, false);
                    curBox.Parent.Controls.Remove(lblText);
                    curBox.Parent.Controls.Remove(curBox);
                    btnRoll.Focus();
                }
            } else if (e.Alt && e.KeyCode == Keys.L)
            {
                Label lblText = (Label)this.GetNextControl(curBox, false);//jump back one to get label
                frmLabelEdit frmLabel = new frmLabelEdit();
                frmLabel.DoUpdate(lblText.Text, this, lblText);
                frmLabel.Show();
            }
        }

        /// <summary>
        /// Tab-level shortcuts. Ctrl+E and Ctrl+D require SelectedIndex &gt; 0, so the Description
        /// page cannot be renamed or removed, while Alt+N adds a control to any page, including
        /// Description.
        /// </summary>
        private void tcOne_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt && e.KeyCode == Keys.N)
            {
                frmAddControl frmAdd = new frmAddControl();
                frmAdd.DoUpdate(this, tcOne.TabPages[tcOne.SelectedIndex]);
                frmAdd.Show();
            } 
            else if ((e.Control && e.KeyCode == Keys.N))
            {
                frmTabName frmTabName = new frmTabName();
                // Empty text, true and a null page ask frmTabName for a new tab; Ctrl+E passes the
                // current title, false and the page.
                frmTabName.DoUpdate("", true, null, tcOne, this);
                frmTabName.Show();
            }
            else if (e.Control && e.KeyCode == Keys.E && tcOne.SelectedIndex > 0)
            {
                frmTabName frmTabName = new frmTabName();
                frmTabName.DoUpdate(tcOne.TabPages[tcOne.SelectedIndex].Text, false, tcOne.TabPages[tcOne.SelectedIndex], tcOne, this);
                frmTabName.Show();

            } 
            else if (e.Control && e.KeyCode == Keys.D && tcOne.SelectedIndex > 0)
            {
                string stDeathRow = tcOne.TabPages[tcOne.SelectedIndex].Text;
                DialogResult dr = MessageBox.Show("Are you sure you want to delete the " + stDeathRow + " tab?", "confirmation", MessageBoxButtons.OKCancel);
                if(dr == DialogResult.OK)
                {
                    blEdited = true;
                    tcOne.TabPages.Remove(tcOne.TabPages[tcOne.SelectedIndex]);
                }
            }
            else if (e.Control && e.KeyCode == Keys.O)
            {
                openSheet();
            } 
            else if (e.Control && e.KeyCode == Keys.S)
            {
                saveSheet();
            }
        }

        /// <summary>
        /// Only shows the dialog; the file is written in saveFileDialog1_FileOk when the user
        /// confirms, and canceling writes nothing.
        /// </summary>
        private void saveSheet()
        {
            saveFileDialog1.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            saveFileDialog1.InitialDirectory = stAppPath;

            saveFileDialog1.FileName = fileNameOnly(stCharacterFile);
            saveFileDialog1.OverwritePrompt = true;
            saveFileDialog1.ShowDialog();
        }

        private void openSheet()
        {
            openFileDialog1.InitialDirectory = stAppPath;
            openFileDialog1.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";

            openFileDialog1.FileName = fileNameOnly(stCharacterFile);
            openFileDialog1.ShowDialog();
        }

        /// <summary>
        /// blank.xml starts a new character and dice.xml is refused. Because the match is EndsWith,
        /// "myblank.xml" also counts as blank. Any other file becomes the current sheet.
        /// </summary>
        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (openFileDialog1.FileName != "")
            {
                //check here for blank.xml and open a new character if that's what we're told
                if (openFileDialog1.FileName.EndsWith("blank.xml"))
                {
                    brandNewCharacter();
                }
                else if(openFileDialog1.FileName.EndsWith("dice.xml"))
                {
                    MessageBox.Show("You can't open the dice file as a character - LOL!", "Problem");
                }
                else 
                {
                    stCharacterFile = openFileDialog1.FileName;
                    // Keeps the save dialog pointed at the file just opened.
                    saveFileDialog1.FileName = fileNameOnly(stCharacterFile);
                    populateCharacter(stCharacterFile);                    
                    MessageBox.Show(stCName + " loaded", "Info");
                }
            }
        }

        /// <summary>
        /// Builds the whole document as a string: the description element holds cName, cHistory and
        /// the Description page's other rows, followed by one element per further tab.
        /// </summary>
        private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string stXML = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n\r<character>\n\r<description>\n\r";

            // Finds the TextBox whose preceding control is labelled "History"; if none exists, an
            // empty stand-alone box supplies an empty value.
            TextBox txtHistory = tcOne.TabPages[0].Controls.OfType<TextBox>().FirstOrDefault(t => this.GetNextControl(t, false).Text == "History") ?? new TextBox();
            // These replacements change the on-screen History text as well, not just the saved
            // copy.
            txtHistory.Text = txtHistory.Text.Replace("\"", "'");
            txtHistory.Text = txtHistory.Text.Replace("&", " and ");
            stXML = stXML + "<item name=\"cName\" value=\"" + System.Security.SecurityElement.Escape(stCName) + "\" />";
            stXML = stXML + "<item name=\"cHistory\" value=\"" + System.Security.SecurityElement.Escape(txtHistory.Text) + "\" />";
            stXML = stXML + XMLForControls(tcOne.TabPages[0]);

            stXML = stXML + "</description>\n\r";

            if (tcOne.TabCount > 1)
            {
                for (int itr = 1; itr < tcOne.TabCount; itr++)
                {
                    // Tab titles are encoded into valid element names: "Magic Items" becomes
                    // "Magic_x0020_Items".
                    stXML = stXML + "<" + XmlConvert.EncodeLocalName(tcOne.TabPages[itr].Text) + ">\n\r";
                    stXML = stXML + XMLForControls(tcOne.TabPages[itr]);
                    stXML = stXML + "</" + XmlConvert.EncodeLocalName(tcOne.TabPages[itr].Text) + ">\n\r";

                }
            }
            stXML = stXML + "</character>";

            cn = new XmlDocument();
            // Reparsing before Save means malformed markup throws here and no file is written.
            cn.LoadXml(stXML);
            cn.Save(saveFileDialog1.FileName);
            stCharacterFile = saveFileDialog1.FileName;
            blEdited = false;
            MessageBox.Show("saved", "message box");
        }

        /// <summary>
        /// Emits one item per TextBox or ComboBox on the page. The type-name test "Box" matches
        /// both, and "ombo" picks out ComboBox. Each label comes from the control just before the
        /// box in tab order, and History is skipped because it was already written.
        /// </summary>
        private string XMLForControls(TabPage tpParent)
        {
            string stXML = "";
            foreach (Control ctl in tpParent.Controls) {
                if (ctl.GetType().ToString().Contains("Box")){
                    Label ctlLabel = (Label)this.GetNextControl(ctl, false);
                    if(ctlLabel.Text != "History")
                    {
                        if (ctl.GetType().ToString().Contains("ombo"))
                        {
                            stXML = stXML + "<item name=\"" + System.Security.SecurityElement.Escape(ctlLabel.Text) + "\">\n\r";
                            ComboBox cbChildItems = (ComboBox)ctl;
                            stXML = stXML + XMLForCBChildren(cbChildItems);
                            stXML = stXML + "</item>\n\r";
                        }
                        else
                        {
                            TextBox txtChildItems = (TextBox)ctl;
                            stXML = stXML + "<item name=\"" + System.Security.SecurityElement.Escape(ctlLabel.Text) + "\" value=\"" + System.Security.SecurityElement.Escape(txtChildItems.Text.Replace("&", " and ").Replace("\"", "'")) + "\" />\n\r";
                        }
                    }
                } 
            }
            return stXML;
        }

        /// <summary>
        /// Turns each "name: value" entry back into a subitem element using the same first-colon
        /// split as Alt+E. If the split throws, the error is shown and the subitem is still written
        /// with the previous entry's strings.
        /// </summary>
        private string XMLForCBChildren(ComboBox cbParent)
        {
            string stReturnXML = "";
            string itemstring = "";
            string stName = "";
            string stValue = "";
            if (cbParent.Items.Count > 0)
            {
                for (int itr = 0; itr < cbParent.Items.Count; itr++)
                {
                    try
                    {
                        itemstring = cbParent.Items[itr].ToString();
                        stName = itemstring.Split(':')[0];
                        stValue = itemstring.Substring(Math.Min(stName.Length + 1, itemstring.Length));
                        stValue = stValue.Trim();
                        stValue = stValue.Replace("&", " and ").Replace("\"", "'");
                    }
                    catch (Exception e)
                    {
                        string stMessage = e.Message + "\n\r";
                        stMessage = stMessage + "item count: " + cbParent.Items.Count.ToString() + "\n\r";
                        stMessage = stMessage + "current item: " + cbParent.Items[itr].ToString();
                        MessageBox.Show(stMessage, "error");
                    }

                    stReturnXML = stReturnXML + "<subitem name=\"" + System.Security.SecurityElement.Escape(stName) + "\" value=\"" + System.Security.SecurityElement.Escape(stValue) + "\" />\n\r";
                }
            }
            return stReturnXML;
        }

        /// <summary>
        /// Marks the sheet edited so closing asks to save, points the current file at character.xml
        /// while showing blank.xml, then hides this form and shows frmNewChar with a reference to
        /// it.
        /// </summary>
        private void brandNewCharacter()
        {
            blEdited = true;
            stCharacterFile = System.IO.Path.Combine(stAppPath, "character.xml");
            openFileDialog1.FileName = "character.xml";
            saveFileDialog1.FileName = "character.xml";
            populateCharacter(System.IO.Path.Combine(stAppPath, "blank.xml"));
            frmNewChar frmNewChar = new frmNewChar();
            frmNewChar.DoUpdate(this);
            this.Hide();
            frmNewChar.Show();
        }

        /// <summary>
        /// Returns the last segment after the platform's directory separator: "C:\dir\hero.xml" on
        /// Windows gives "hero.xml". A name with no separator comes back whole.
        /// </summary>
        private string fileNameOnly(string stFullName)
        {
            //take a fully qualified file path, return only file name
            char[] charSep = new char[] { System.IO.Path.DirectorySeparatorChar };
            string[] stEachPath = stFullName.Split(charSep);
            return stEachPath[stEachPath.Count()-1];
        }

        /// <summary>
        /// OK only opens the save dialog. Closing is never canceled, so the form closes whether or
        /// not the user then saves.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (blEdited)
            {
                DialogResult dr = MessageBox.Show("You have made changes, do you want to save character first - just click cancel to close anyway?", "confirmation", MessageBoxButtons.OKCancel);
                if (dr == DialogResult.OK)
                {
                    saveSheet();
                }
            }
        }

        private void txtBox_TextChanged(object sender, EventArgs e)
        {
            blEdited = true;
        }
    }
}
