/*
 * xUnit tests that start the main window in a fresh temporary folder holding a copy of blank.xml,
 * and optionally a character.xml. They drive the window through private key handlers reached by
 * reflection and through its dialogs. Answer runs an action while a timer replies to the message
 * boxes and file dialogs it opens and records what they showed. Spoken captures what the window
 * says through the console, and Sheet flattens the whole window into one string for comparison.
 * Parallel runs are off because tests change the process-wide current directory and console
 * output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RQCharacterWindows.Tests
{
    //drives Form1 as Program starts it, in a folder of its own, through its key handlers and its dialogs
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Rurik as cName, a history and a cult, plus a Skills element with one plain item and one
        /// item of subitems; the tests expect the subitems to become a single drop-down.
        /// </summary>
        private const string stSheet = "<character><description><item name=\"cName\" value=\"Rurik\" /><item name=\"cHistory\" value=\"Born in Pavis\" /><item name=\"Cult\" value=\"Orlanth\" /></description>"
            + "<Skills><item name=\"Climb\" value=\"40\" /><item name=\"Weapons\"><subitem name=\"Sword\" value=\"45\" /><subitem name=\"Bow\" value=\"30\" /></item></Skills></character>";
        /// <summary>
        /// This is what Sheet is expected to give for stSheet: cName shows only in the title,
        /// cHistory appears under the label History, and the Weapons subitems become "name: value"
        /// entries of one drop-down.
        /// </summary>
        private const string stRurik = "RQCharacter - Rurik|Description|History|Born in Pavis|Cult|Orlanth|Skills|Climb|40|Weapons|Sword: 45;Bow: 30";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder named from a
        /// fresh Guid.
        /// </summary>
        private readonly string stDir = Path.Combine(Path.GetTempPath(), "rqc" + Guid.NewGuid().ToString("N"));
        private Form1 frmMain;

        public Form1Tests()
        {
            Directory.CreateDirectory(stDir);
            // blank.xml has to be deployed next to the test assembly; if it is missing, File.Copy
            // throws and the test fails before it starts.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "blank.xml"), Path.Combine(stDir, "blank.xml"));
            // The tests expect Form1 to find blank.xml, character.xml and dice.xml in the current
            // directory, so that directory is set to this folder.
            Environment.CurrentDirectory = stDir;
        }

        public void Dispose()
        {
            // OrderBy puts false before true, so dialogs are disposed before any main window.
            // ToList takes a copy first, because disposing forms changes OpenForms while it is
            // being walked.
            foreach (Form frm in Application.OpenForms.Cast<Form>().OrderBy(f => f is Form1).ToList())
            {
                // blEdited is cleared so the main window is torn down as if nothing had changed.
                if (frm is Form1)
                {
                    ((Form1)frm).blEdited = false;
                }
                frm.Dispose();
            }
            // The test moves out of the folder first, because Windows will not delete a folder
            // that is the current directory.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.Delete(stDir, true);
        }

        /// <summary>
        /// With a null argument no character.xml is written, and the tests expect the window to
        /// start from the blank sheet and ask for a name.
        /// </summary>
        private Form1 Start(string stCharacter)
        {
            if (stCharacter != null)
            {
                File.WriteAllText(Path.Combine(stDir, "character.xml"), stCharacter);
            }
            Form1 frm = new Form1();
            // Show followed by DoEvents lets the window's load and startup work run before the
            // test inspects it.
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        private static T Get<T>(object o, string stName)
        {
            // If no private instance field has that name, GetField returns null and GetValue then
            // throws.
            return (T)o.GetType().GetField(stName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void Call(object o, string stName, params object[] args)
        {
            // Exceptions from the invoked method arrive wrapped in TargetInvocationException.
            // DoEvents afterwards lets any window the call opened get shown.
            o.GetType().GetMethod(stName, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
            Application.DoEvents();
        }

        private void Key(string stHandler, object sender, Keys keys)
        {
            // The key is built from flags; for example, Keys.Alt | Keys.A stands for Alt+A.
            Call(frmMain, stHandler, sender, new KeyEventArgs(keys));
        }

        private TabPage Tab(int iTab)
        {
            // Tabs are taken by position: for stSheet, 0 is Description and 1 is Skills.
            return Get<TabControl>(frmMain, "tcOne").TabPages[iTab];
        }

        private static T Dialog<T>() where T : Form
        {
            // Single throws when no dialog of the type is open or more than one is, so a handler
            // that opened nothing or left an old dialog open fails the test.
            return Application.OpenForms.OfType<T>().Single();
        }

        //fills the dialog's text boxes, given as name and text pairs, and presses OK
        private static void Ok(Form frm, params string[] stFields)
        {
            // stFields must have an even count, since each name is read with the text that follows
            // it.
            for (int itr = 0; itr < stFields.Length; itr += 2)
            {
                Get<TextBox>(frm, stFields[itr]).Text = stFields[itr + 1];
            }
            // PerformClick runs the dialog's btnOK_Click, and DoEvents then lets its effects on
            // the main window settle.
            Get<Button>(frm, "btnOK").PerformClick();
            Application.DoEvents();
        }

        private static IEnumerable<Control> All(Control ctlParent)
        {
            // Each control is listed before its descendants, depth first, so controls nested
            // inside panels of a file dialog are found too.
            return ctlParent.Controls.Cast<Control>().SelectMany(ctl => new[] { ctl }.Concat(All(ctl)));
        }

        //runs act while a timer answers each message box (under mono) with dr, and presses Open or Save
        //in a file dialog, which keeps the file name that Form1 gave it, closing it if that throws; returns what they said.
        //the press is posted, as a message box that it opens gets no tick while a tick runs
        private static List<string> Answer(DialogResult dr, Action act)
        {
            // stSeen records one line per box or dialog, in the order they appear. answered stops
            // a form that is still closing from being handled again.
            List<string> stSeen = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while act blocks
            // inside a modal dialog's message loop.
            Timer tmr = new Timer();
            tmr.Interval = 50;
            tmr.Tick += (s, e) =>
            {
                foreach (Form frm in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !answered.Contains(f)).ToList())
                {
                    // Message boxes are matched by the type name MessageBoxForm, and their text is
                    // read from the private msgbox_text field; each is recorded as caption, colon,
                    // text, as in "Info: Vasana loaded".
                    if (frm.GetType().Name == "MessageBoxForm")
                    {
                        answered.Add(frm);
                        stSeen.Add(frm.Text + ": " + Get<string>(frm, "msgbox_text"));
                        // Setting DialogResult on a modal form closes it and makes its ShowDialog
                        // return dr.
                        frm.DialogResult = dr;
                    }
                    else if (frm.Text == "Open" || frm.Text == "Save As")
                    {
                        answered.Add(frm);
                        stSeen.Add(frm.Text);
                        // The pressed button is the one whose caption begins the title, such as
                        // Open in "Open" or Save in "Save As". Empty captions are skipped because
                        // every title starts with an empty string.
                        Button btnFile = All(frm).OfType<Button>().First(b => frm.Text.StartsWith(b.Text) && b.Text != "");
                        frm.BeginInvoke(new Action(() => { try { btnFile.PerformClick(); } catch { frm.Close(); } }));
                    }
                }
            };
            tmr.Start();
            try
            {
                act();
            }
            finally
            {
                // The timer is disposed even when act throws, so it can never answer dialogs from
                // a later test.
                tmr.Dispose();
            }
            return stSeen;
        }

        private static string Spoken(Action act)
        {
            // The speech synthesizer built here writes what it speaks to the console, so swapping
            // in a StringWriter collects everything said during act. The original writer is
            // restored even if act throws.
            TextWriter twOut = Console.Out;
            StringWriter swSpoken = new StringWriter();
            Console.SetOut(swSpoken);
            try
            {
                act();
            }
            finally
            {
                Console.SetOut(twOut);
            }
            return swSpoken.ToString();
        }

        //the title, then each tab with its labels and values (a drop-down's entries joined by ';')
        private static string Sheet(Form1 frm)
        {
            // The sheet starts with the window title, so the character name is checked as well.
            string stReturn = frm.Text;
            foreach (TabPage tp in Get<TabControl>(frm, "tcOne").TabPages)
            {
                stReturn = stReturn + "|" + tp.Text;
                foreach (Control ctl in tp.Controls)
                {
                    // For example, the Weapons drop-down adds "Sword: 45;Bow: 30".
                    stReturn = stReturn + "|" + (ctl is ComboBox ? string.Join(";", ((ComboBox)ctl).Items.Cast<object>()) : ctl.Text);
                }
            }
            return stReturn;
        }

        [Fact]
        public void FirstStartLoadsTheBlankAndAsksTheName()
        {
            // With no character.xml present, the blank sheet loads and the new character dialog
            // asks for a name.
            frmMain = Start(null);
            Ok(Dialog<frmNewChar>(), "txtName", "Rurik");
            Assert.Equal("RQCharacter - Rurik|Description|History|", Sheet(frmMain));
            Assert.Equal("Rurik", frmMain.stCName);
            Assert.True(frmMain.Visible);
            // blEdited is expected to be set, since the new character has not been saved.
            Assert.True(frmMain.blEdited);
            Assert.Equal(Path.Combine(stDir, "character.xml"), frmMain.stCharacterFile);
        }

        [Fact]
        public void NewCharacterDialogClosedWithoutOkShowsTheMainWindowAgain()
        {
            frmMain = Start(stSheet);
            OpenFileDialog dlgOpen = Get<OpenFileDialog>(frmMain, "openFileDialog1");
            dlgOpen.FileName = Path.Combine(stDir, "blank.xml");
            // The open dialog's FileOk handler is called directly with blank.xml selected, and the
            // main window is expected to hide while the name is asked.
            Call(frmMain, "openFileDialog1_FileOk", dlgOpen, new CancelEventArgs());
            Assert.False(frmMain.Visible);
            // Closing without OK must still bring the main window back, and the title then ends
            // with an empty name.
            Dialog<frmNewChar>().Close();
            Application.DoEvents();
            Assert.True(frmMain.Visible);
            Assert.Equal("RQCharacter - |Description|History|", Sheet(frmMain));
        }

        [Fact]
        public void StartWithACharacterBuildsTheSheetAndSaysTheName()
        {
            // The character's name is expected among the text spoken at start.
            Assert.Contains("Rurik", Spoken(() => frmMain = Start(stSheet)));
            Assert.Equal(stRurik, Sheet(frmMain));
        }

        [Fact]
        public void RollWithNoChoiceRollsTheFirstDieOfDiceXml()
        {
            // A 12-12 range makes the roll predictable, and with no choice made the first entry is
            // expected to be rolled.
            File.WriteAllText(Path.Combine(stDir, "dice.xml"), "<dice><item value=\"12-12\" /><item value=\"1-6\" /></dice>");
            frmMain = Start(stSheet);
            Assert.Equal(new object[] { "12-12", "1-6" }, Get<ComboBox>(frmMain, "cmbDice").Items.Cast<object>());
            Assert.Equal(new[] { "Dice result: 12-12: 12" }, Answer(DialogResult.OK, () => Get<Button>(frmMain, "btnRoll").PerformClick()));
        }

        [Fact]
        public void WithoutDiceXmlTheDiceAreConstant()
        {
            // With no dice.xml, the window is expected to say it fills the list with a constant
            // population of three dice.
            Assert.Contains("constant population", Spoken(() => frmMain = Start(stSheet)));
            Assert.Equal(new object[] { "1-100", "1-6", "1-20" }, Get<ComboBox>(frmMain, "cmbDice").Items.Cast<object>());
        }

        [Fact]
        public void DropDownEntriesAreAddedEditedAndDeleted()
        {
            frmMain = Start(stSheet);
            // Skills controls run label, value, label, value: index 1 is the Climb text box and
            // index 3 the Weapons drop-down.
            ComboBox cmbWeapons = (ComboBox)Tab(1).Controls[3];
            // Alt+A adds an entry, Alt+E edits the selected one, and Alt+D deletes it after a
            // confirmation.
            Key("comboBox_KeyDown", cmbWeapons, Keys.Alt | Keys.A);
            Ok(Dialog<frmAddEdit>(), "txtName", "Axe", "txtValue", "20");
            Assert.True(frmMain.blEdited);
            cmbWeapons.SelectedIndex = 1;
            Key("comboBox_KeyDown", cmbWeapons, Keys.Alt | Keys.E);
            frmAddEdit frmEdit = Dialog<frmAddEdit>();
            // The edit dialog is expected to split "Bow: 30" at ": " into name and value.
            Assert.Equal("Bow", Get<TextBox>(frmEdit, "txtName").Text);
            Assert.Equal("30", Get<TextBox>(frmEdit, "txtValue").Text);
            Ok(frmEdit, "txtValue", "35");
            cmbWeapons.SelectedIndex = 0;
            Answer(DialogResult.OK, () => Key("comboBox_KeyDown", cmbWeapons, Keys.Alt | Keys.D));
            // Deleting Sword leaves the edited Bow followed by the added Axe.
            Assert.Equal(new object[] { "Bow: 35", "Axe: 20" }, cmbWeapons.Items.Cast<object>());
        }

        [Fact]
        public void TrashRemovesATextBoxOrDropDownWithItsLabel()
        {
            frmMain = Start(stSheet);
            Control txtClimb = Tab(1).Controls[1];
            Control cmbWeapons = Tab(1).Controls[3];
            Answer(DialogResult.OK, () => Key("textbox_KeyDown", txtClimb, Keys.Alt | Keys.T));
            Answer(DialogResult.OK, () => Key("comboBox_KeyDown", cmbWeapons, Keys.Alt | Keys.T));
            // Alt+T is expected to remove a control together with its label, so doing it for both
            // pairs leaves the tab empty.
            Assert.Empty(Tab(1).Controls);
        }

        [Fact]
        public void CancelledConfirmationsChangeNothing()
        {
            frmMain = Start(stSheet);
            TabControl tcOne = Get<TabControl>(frmMain, "tcOne");
            tcOne.SelectedIndex = 1;
            List<string> stSeen = Answer(DialogResult.Cancel, () =>
            {
                Key("comboBox_KeyDown", Tab(1).Controls[3], Keys.Alt | Keys.D);
                Key("comboBox_KeyDown", Tab(1).Controls[3], Keys.Alt | Keys.T);
                Key("textbox_KeyDown", Tab(1).Controls[1], Keys.Alt | Keys.T);
                Key("tcOne_KeyDown", tcOne, Keys.Control | Keys.D);
            });
            // Each of the four keys asks exactly once, and answering Cancel must leave the sheet
            // exactly as it was loaded.
            Assert.Equal(4, stSeen.Count);
            Assert.Equal(stRurik, Sheet(frmMain));
        }

        [Fact]
        public void AltLEditsTheLabelOfATextBoxOrDropDown()
        {
            frmMain = Start(stSheet);
            // Alt+L opens the label editor with the label of the control's pair filled in.
            Key("textbox_KeyDown", Tab(1).Controls[1], Keys.Alt | Keys.L);
            frmLabelEdit frmLabel = Dialog<frmLabelEdit>();
            Assert.Equal("Climb", Get<TextBox>(frmLabel, "txtLabel").Text);
            Ok(frmLabel, "txtLabel", "Jump");
            Key("comboBox_KeyDown", Tab(1).Controls[3], Keys.Alt | Keys.L);
            Ok(Dialog<frmLabelEdit>(), "txtLabel", "Arms");
            Assert.EndsWith("|Skills|Jump|40|Arms|Sword: 45;Bow: 30", Sheet(frmMain));
            Assert.True(frmMain.blEdited);
        }

        [Fact]
        public void AltNAddsATextBoxOrADropDownToTheTab()
        {
            frmMain = Start(stSheet);
            TabControl tcOne = Get<TabControl>(frmMain, "tcOne");
            tcOne.SelectedIndex = 1;
            // Alt+N adds to the selected tab, here Skills. The second field is made a drop-down,
            // and its comma-separated values become separate entries.
            Key("tcOne_KeyDown", tcOne, Keys.Alt | Keys.N);
            Ok(Dialog<frmAddControl>(), "txtLabel", "Dodge", "txtValue", "25");
            Key("tcOne_KeyDown", tcOne, Keys.Alt | Keys.N);
            frmAddControl frmAdd = Dialog<frmAddControl>();
            Get<RadioButton>(frmAdd, "rbList").Checked = true;
            Ok(frmAdd, "txtLabel", "Spells", "txtValue", "Heal: 2,Bladesharp: 1");
            Assert.Equal(stRurik + "|Dodge|25|Spells|Heal: 2;Bladesharp: 1", Sheet(frmMain));
            // Index 5 is the Dodge value, placed after the four existing Skills controls and its
            // own label.
            Assert.IsType<TextBox>(Tab(1).Controls[5]);
            Assert.True(frmMain.blEdited);
        }

        [Fact]
        public void TabsAreAddedRenamedAndDeletedButDescriptionStays()
        {
            frmMain = Start(stSheet);
            TabControl tcOne = Get<TabControl>(frmMain, "tcOne");
            Key("tcOne_KeyDown", tcOne, Keys.Control | Keys.N);
            // The padded name checks that the dialog trims it and turns the inner space into an
            // underscore.
            Ok(Dialog<frmTabName>(), "txtName", " Hit Points ");
            Assert.Equal("Hit_Points", Tab(2).Text);
            tcOne.SelectedIndex = 1;
            Key("tcOne_KeyDown", tcOne, Keys.Control | Keys.E);
            Ok(Dialog<frmTabName>(), "txtName", "Lore");
            tcOne.SelectedIndex = 2;
            // Deleting a tab asks exactly once.
            Assert.Single(Answer(DialogResult.OK, () => Key("tcOne_KeyDown", tcOne, Keys.Control | Keys.D)));
            tcOne.SelectedIndex = 0;
            // On the Description tab, Ctrl+E and Ctrl+D are expected to open nothing and ask
            // nothing.
            Assert.Empty(Answer(DialogResult.OK, () =>
            {
                Key("tcOne_KeyDown", tcOne, Keys.Control | Keys.E);
                Key("tcOne_KeyDown", tcOne, Keys.Control | Keys.D);
            }));
            Assert.Empty(Application.OpenForms.OfType<frmTabName>());
            Assert.Equal(new[] { "Description", "Lore" }, tcOne.TabPages.Cast<TabPage>().Select(tp => tp.Text));
            Assert.True(frmMain.blEdited);
        }

        [Fact]
        public void OpenLoadsACharacterStartsANewOneFromBlankAndRefusesDice()
        {
            frmMain = Start(stSheet);
            // The file is overwritten after start, so Ctrl+O, whose file dialog keeps the file
            // name the window gave it, loads Vasana.
            File.WriteAllText(Path.Combine(stDir, "character.xml"), "<character><description><item name=\"cName\" value=\"Vasana\" /><item name=\"cHistory\" value=\"\" /></description></character>");
            Assert.Equal(new[] { "Open", "Info: Vasana loaded" }, Answer(DialogResult.OK, () => Key("tcOne_KeyDown", Get<TabControl>(frmMain, "tcOne"), Keys.Control | Keys.O)));
            Assert.Equal("RQCharacter - Vasana|Description|History|", Sheet(frmMain));
            OpenFileDialog dlgOpen = Get<OpenFileDialog>(frmMain, "openFileDialog1");
            dlgOpen.FileName = Path.Combine(stDir, "dice.xml");
            // The dice file is expected to be refused as a character.
            Assert.Equal(new[] { "Problem: You can't open the dice file as a character - LOL!" }, Answer(DialogResult.OK, () => Call(frmMain, "openFileDialog1_FileOk", dlgOpen, new CancelEventArgs())));
            dlgOpen.FileName = Path.Combine(stDir, "blank.xml");
            // Opening blank.xml is expected to start a new character and ask for its name.
            Call(frmMain, "openFileDialog1_FileOk", dlgOpen, new CancelEventArgs());
            Ok(Dialog<frmNewChar>(), "txtName", "Harrek");
            Assert.Equal("RQCharacter - Harrek|Description|History|", Sheet(frmMain));
        }

        [Fact]
        public void SaveWritesTheSheetThatLoadsBackTheSame()
        {
            frmMain = Start(stSheet);
            // With character.xml deleted, Ctrl+S is expected to go through the Save As dialog.
            File.Delete(Path.Combine(stDir, "character.xml"));
            // The texts include characters that need escaping in XML, and a comma inside a
            // drop-down entry, to show they survive a save and reload.
            Tab(1).Text = "1st_&_Skills";
            Tab(1).Controls[0].Text = "Climb <\"&\">";
            Tab(1).Controls[1].Text = "55 & \"more\" <";
            ((ComboBox)Tab(1).Controls[3]).Items[1] = "Bow: 30, long";
            Assert.Equal(new[] { "Save As", "message box: saved" }, Answer(DialogResult.OK, () => Key("tcOne_KeyDown", Get<TabControl>(frmMain, "tcOne"), Keys.Control | Keys.S)));
            Assert.False(frmMain.blEdited);
            // Start(null) reloads the saved character.xml. Every text is expected back except the
            // value, where & becomes " and " and double quotes become single ones; for example, 55
            // & "more" < comes back as 55  and  'more' <.
            Assert.Equal(stRurik.Replace("Skills|Climb|40|", "1st_&_Skills|Climb <\"&\">|55  and  'more' <|").Replace("30", "30, long"), Sheet(Start(null)));
        }

        [Fact]
        public void F1ShowsTheKeystrokes()
        {
            frmMain = Start(stSheet);
            // F1 is routed through OnKeyDown and is expected to show the whole key list in one
            // box.
            List<string> stSeen = Answer(DialogResult.OK, () => Call(frmMain, "OnKeyDown", new KeyEventArgs(Keys.F1)));
            Assert.StartsWith("Keystrokes: Alt + R for roll dice", Assert.Single(stSeen));
        }

        [Fact]
        public void ClosingWithChangesOffersTheSaveDialog()
        {
            frmMain = Start(null);
            Ok(Dialog<frmNewChar>(), "txtName", "Rurik");
            List<string> stSeen = Answer(DialogResult.OK, frmMain.Close);
            // A new, unsaved character makes closing ask first, then go through Save As and show a
            // saved notice.
            Assert.Equal(new[] { "Save As", "message box: saved" }, stSeen.Skip(1));
            Assert.StartsWith("confirmation: You have made changes", stSeen[0]);
            Assert.Contains("value=\"Rurik\"", File.ReadAllText(Path.Combine(stDir, "character.xml")));
        }

        [Fact]
        public void ClosingAsksOnlyAfterChangesAndCancelSavesNothing()
        {
            frmMain = Start(stSheet);
            // A sheet that was loaded and left unchanged closes without any question.
            Assert.Empty(Answer(DialogResult.OK, frmMain.Close));
            frmMain = Start(stSheet);
            Tab(1).Controls[1].Text = "41";
            // A single edit makes closing ask, and answering Cancel leaves character.xml exactly
            // as it was written.
            Assert.Single(Answer(DialogResult.Cancel, frmMain.Close));
            Assert.Equal(stSheet, File.ReadAllText(Path.Combine(stDir, "character.xml")));
        }
    }
}
