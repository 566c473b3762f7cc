/*
 * Gathers the settings for an ILMerge run (output file, primary assembly, other assemblies,
 * optional key file, target type and two flags) and hands them to a StateFile object that loads,
 * saves and merges. The controls are the working copy. CopyFormToState pushes them into
 * myStateFile just before a save or a merge, and LoadConfiguration replaces myStateFile and writes
 * its values back into the controls. Browse buttons open file dialogs whose FileOk handlers write
 * the chosen path back, and drag and drop onto the three text boxes and the list box fills them
 * too. Merge checks the required fields, marks any gap with the error provider, then shows the
 * result text in a message box or in a results dialog, depending on whether it contains "Error".
 */
#region Using directives

using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Gilma
{
    /// <summary>
    /// Keeps one StateFile and synchronises it with the controls at set moments; the target type is
    /// the only field written to the state on every change, while all other fields wait for
    /// CopyFormToState.
    /// </summary>
    public class MainForm : Form
    {
        private OpenFileDialog openFileDialogKeyFileLocation;
        private Label labelStrongKeyLocation;
        private TextBox textBoxStrongKeyLocation;
        private Label labelOutputFilename;
        private TextBox textBoxOutputFilename;
        private Button buttonBrowseOutputFilename;
        private OpenFileDialog openFileDialogOutputFilename;
        private CheckBox checkBoxIncludePdb;
        private TextBox textBoxPrimaryAssembly;
        private OpenFileDialog openFilePrimaryAssembly;
        private ListBox listBoxOtherAssembies;
        private Label labelOtherAssembies;
        private Button buttonAddAssemblies;
        private Button buttonRemoveAssemblies;
        private OpenFileDialog openFileAddAssemblies;
        private Button buttonSave;
        private Button buttonLoad;
        private Button buttonMerge;
        private GroupBox groupBoxFile;
        private GroupBox groupBoxProperties;
        private Button buttonBrowsePrimaryAssembly;
        private OpenFileDialog openFileDialogConfiguration;
        private SaveFileDialog saveFileDialogConfiguration;
        /// <summary>
        /// Starts as a new StateFile and is swapped for the object returned by StateFile.Load, so
        /// handlers that read it see the last loaded or copied values, not the live controls.
        /// </summary>
        private StateFile myStateFile = new StateFile();
        private Button buttonClear;
        private Button buttonCancel;
        private Label labelPrimaryAssembly;
        private ContextMenu contextMenuOtherAssemblies;
        private MenuItem menuItemOtherAssembliesAdd;
        private MenuItem menuItemOtherAssembliesRemove;
        private ComboBox comboBoxTargetType;
        private Label labelTargetType;
        /// <summary>
        /// Owns the error provider, which is created with this container, so disposing the
        /// container disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CheckBox strongKeyCheckBox;
        private Button buttonBrowseStrongKeyLocation;
        /// <summary>
        /// Its marks stay on a text box until the next merge clears them, even after the user fixes
        /// the field.
        /// </summary>
        private ErrorProvider m_ErrorProvider;
        private CheckBox zeroPeKindCheckBox;

        public MainForm()
        {
            // Must run before ClearControls, which sets properties on the controls created here.
            InitializeComponent();


            // Fills the target combo box from the enum and empties every field once the designer
            // setup is done.
            ClearControls();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult.Cancel, but this handler closes the form
            // directly either way.
            this.Close();
        }

        /// <summary>
        /// Opens the key file dialog, starting from the folder and name of the current path when
        /// one is typed.
        /// </summary>
        private void buttonBrowseStrongKeyLocation_Click(object sender, EventArgs e)
        {
            if (textBoxStrongKeyLocation.Text != string.Empty)
            {
                // FileInfo throws on a path with invalid characters, so a malformed typed path
                // stops the dialog from opening.
                FileInfo fi = new FileInfo(textBoxStrongKeyLocation.Text);

                // attempt to populate the directory and filename on the OpenFileDialog.
                this.openFileDialogKeyFileLocation.InitialDirectory = fi.DirectoryName;
                this.openFileDialogKeyFileLocation.FileName = fi.Name;
            }

            // The return value is ignored; the text box changes only through the FileOk handler,
            // which runs only when the user confirms a file.
            this.openFileDialogKeyFileLocation.ShowDialog();
        }

        /// <summary>
        /// Same pattern as the key browse button; this dialog has CheckFileExists off, so a new
        /// output name can be typed.
        /// </summary>
        private void buttonBrowseOutputFilename_Click(object sender, EventArgs e)
        {
            if (this.textBoxOutputFilename.Text != string.Empty)
            {
                FileInfo fi = new FileInfo(this.textBoxOutputFilename.Text);

                // attempt to populate the directory and filename on the OpenFileDialog.
                this.openFileDialogOutputFilename.InitialDirectory = fi.DirectoryName;
                this.openFileDialogOutputFilename.FileName = fi.Name;
            }

            this.openFileDialogOutputFilename.ShowDialog();
        }

        private void buttonBrowsePrimaryAssembly_Click(object sender, EventArgs e)
        {
            if (this.textBoxPrimaryAssembly.Text != string.Empty)
            {
                // Like the key path, a malformed typed path throws here before the dialog opens.
                FileInfo fi = new FileInfo(this.textBoxPrimaryAssembly.Text);

                // attempt to populate the directory and filename on the OpenFileDialog.
                this.openFilePrimaryAssembly.InitialDirectory = fi.DirectoryName;
                this.openFilePrimaryAssembly.FileName = fi.Name;
            }

            // This dialog keeps the default existence check, so only a file that already exists
            // can be chosen.
            this.openFilePrimaryAssembly.ShowDialog();
        }

        /// <summary>
        /// Copies the confirmed path; cancelling the dialog leaves the text box unchanged.
        /// </summary>
        private void openFileDialogOutputFilename_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.textBoxOutputFilename.Text = this.openFileDialogOutputFilename.FileName;
        }

        private void openFilePrimaryAssembly_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.textBoxPrimaryAssembly.Text = this.openFilePrimaryAssembly.FileName;
        }

        private void strongKeyCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The key path and its browse button are enabled only while signing is turned on.
            this.textBoxStrongKeyLocation.Enabled = this.buttonBrowseStrongKeyLocation.Enabled = ((CheckBox)(sender)).Checked;
        }

        private void openFileDialogKeyFileLocation_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.textBoxStrongKeyLocation.Text = this.openFileDialogKeyFileLocation.FileName;
        }

        private void buttonAddAssemblies_Click(object sender, EventArgs e)
        {
            AddOtherAssembly();
        }

        private void buttonRemoveAssemblies_Click(object sender, EventArgs e)
        {
            RemoveSelectedOtherAssemblies();
        }

        /// <summary>
        /// Adds each chosen file once; a path already in the list box is skipped, with comparison
        /// by exact string.
        /// </summary>
        private void openFileAddAssemblies_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // FileNames holds every selection, because this dialog allows multiselect.
            foreach(string file in this.openFileAddAssemblies.FileNames)
            {
                if (this.listBoxOtherAssembies.Items.Contains(file) == false)
                {
                    this.listBoxOtherAssembies.Items.Add (file);
                }
            }
        }
       
        /// <summary>
        /// Runs only after the user confirms a name, so cancelling the save dialog writes nothing.
        /// </summary>
        private void saveFileDialogConfiguration_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SaveConfiguration(saveFileDialogConfiguration.FileName);
        }

        /// <summary>
        /// Loading replaces the whole state object, so unsaved form edits are overwritten by the
        /// file's values.
        /// </summary>
        private void openFileDialogConfiguration_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            LoadConfiguration(openFileDialogConfiguration.FileName);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The saving happens in the FileOk handler, not here.
            saveFileDialogConfiguration.ShowDialog();
        }

        private void buttonLoad_Click(object sender, EventArgs e)
        {
            // The loading happens in the FileOk handler, not here.
            openFileDialogConfiguration.ShowDialog();
        }

        private void buttonMerge_Click(object sender, EventArgs e)
        {
            Merge();
        }

        private void contextMenuOtherAssemblies_Popup(object sender, EventArgs e)
        {
            // Remove is offered only while at least one assembly is selected.
            this.menuItemOtherAssembliesRemove.Enabled = listBoxOtherAssembies.SelectedItems.Count > 0;
        }

        private void menuItemOtherAssembliesAdd_Click(object sender, EventArgs e)
        {
            AddOtherAssembly();
        }

        private void menuItemOtherAssembliesRemove_Click(object sender, EventArgs e)
        {
            RemoveSelectedOtherAssemblies();
        }

        private void comboBoxTargetType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is cast straight to StateFile.TargetType, so the combo box items
            // must stay in the same order as that enum's names; ClearControls binds the names for
            // this reason.
            myStateFile.Type = (StateFile.TargetType)comboBoxTargetType.SelectedIndex;
        }

        /// <summary>
        /// Leaves the Use Strong Key checkbox at its current setting, so signing stays on or off
        /// across a clear.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            ClearControls();
        }

        private void RemoveSelectedOtherAssemblies()
        {
            int index;

            // The selected indices are copied into an array first, because each RemoveAt changes
            // the list box's live SelectedIndices collection. Example: with items 0 to 4 and 1 and
            // 3 selected, index 3 is removed, then 1; removing 1 first would move the old item 3
            // to index 2.
            int[] indices = new int[this.listBoxOtherAssembies.SelectedIndices.Count];
            this.listBoxOtherAssembies.SelectedIndices.CopyTo(indices, 0);
            // Walks the selected indices from highest to lowest, so removing one item never shifts
            // the index of a selection still to be removed.
            for (int i = indices.Length - 1; i >= 0; --i)
            {
                index = indices[i];
                this.listBoxOtherAssembies.Items.RemoveAt(index);
                // The state list can be shorter than the list box, because it is only filled from
                // the list box when a merge runs or a configuration is saved, so the same index is
                // removed there only when it exists.
                if (index < this.myStateFile.OtherAssemblies.Count)
                {
                    this.myStateFile.OtherAssemblies.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Nothing is added here; openFileAddAssemblies_FileOk adds the chosen files when the user
        /// confirms.
        /// </summary>
        private void AddOtherAssembly()
        {
            this.openFileAddAssemblies.ShowDialog();
        }

        private void LoadConfiguration( string filename)
        {
            // Values that were never copied from the form into the old state object are dropped
            // with it.
            this.myStateFile = StateFile.Load(filename);

            textBoxPrimaryAssembly.Text = myStateFile.PrimaryAssembly;

            // A loaded key file of length zero means no signing, so the checkbox is cleared and
            // the key text box keeps whatever it held.
            if( myStateFile.KeyFile.Length > 0 )
            {
                // Changing Checked raises CheckedChanged, which enables or disables the key text
                // box and browse button to match.
                this.strongKeyCheckBox.Checked = true;
                this.textBoxStrongKeyLocation.Text = myStateFile.KeyFile;
            }
            else
            {
                this.strongKeyCheckBox.Checked = false;
            }
            textBoxOutputFilename.Text = myStateFile.OutputFile;
            // The enum value is used as the index because ClearControls binds the enum names in
            // order; setting it raises SelectedIndexChanged, which writes the same value back into
            // the state.
            comboBoxTargetType.SelectedIndex = (int)myStateFile.Type;
            checkBoxIncludePdb.Checked = myStateFile.IncludePdb;
            zeroPeKindCheckBox.Checked = myStateFile.ZeroPeKind;

            // The list box is emptied and refilled from the loaded list with no duplicate check,
            // so it mirrors the file exactly.
            this.listBoxOtherAssembies.Items.Clear();
            foreach(string file in myStateFile.OtherAssemblies)
            {
                this.listBoxOtherAssembies.Items.Add(file);
            }
        }

        /// <summary>
        /// Copies the form into the state object, then saves that object.
        /// </summary>
        private void SaveConfiguration( string filename)
        {
            CopyFormToState();
            // Whatever the key file was emptied to by CopyFormToState is what gets saved.
            myStateFile.Save(filename);
        }

        /// <summary>
        /// Copies every field of the form into the state object; with signing off the key file is
        /// emptied, so the merged output is left unsigned.
        /// </summary>
        private void CopyFormToState()
        {
            myStateFile.OutputFile = textBoxOutputFilename.Text;
            myStateFile.PrimaryAssembly = textBoxPrimaryAssembly.Text;
            myStateFile.KeyFile = strongKeyCheckBox.Checked ? this.textBoxStrongKeyLocation.Text : string.Empty;

            // add the other assemblies
            myStateFile.OtherAssemblies.Clear();
            // Every item is a string, because the list box is filled only with paths from dialogs,
            // drops or a loaded state.
            foreach (string item in listBoxOtherAssembies.Items)
            {
                myStateFile.OtherAssemblies.Add(item);
            }

            // The target type is not copied here; the combo box handler already keeps it current.
            myStateFile.ZeroPeKind = zeroPeKindCheckBox.Checked;
            myStateFile.IncludePdb = checkBoxIncludePdb.Checked;
        }

        /// <summary>
        /// Resets the form fields only; the StateFile object keeps its earlier values until the
        /// next merge, save or load.
        /// </summary>
        private void ClearControls()
        {
            // The key path is emptied, but the Use Strong Key checkbox keeps its value.
            textBoxStrongKeyLocation.Text   = string.Empty;
            // Binding to the enum names replaces the three items added in InitializeComponent and
            // keeps each index equal to the matching enum value.
            comboBoxTargetType.DataSource   = Enum.GetNames(typeof(StateFile.TargetType));
            checkBoxIncludePdb.Checked      = false;
            zeroPeKindCheckBox.Checked      = false;
            // Only the list box is emptied; the state's OtherAssemblies list keeps its entries
            // until the next copy or load.
            listBoxOtherAssembies.Items.Clear();
            textBoxOutputFilename.Text      = string.Empty;
            textBoxPrimaryAssembly.Text     = string.Empty;
        }

        private void Merge()
        {
            // Each missing required field stops the merge and marks the text box with an error
            // icon; checks run in order output, primary, key, so only the first gap is reported.
            // Marks from an earlier merge are cleared first.
            m_ErrorProvider.Clear();
            if (textBoxOutputFilename.Text == string.Empty)
            {
                m_ErrorProvider.SetError(textBoxOutputFilename, "Please enter the output filename!");
            }
            else
            {   // worked out our out filename
                if (textBoxPrimaryAssembly.Text == string.Empty)
                {
                    m_ErrorProvider.SetError(textBoxPrimaryAssembly, "Please enter the primary assembly filename!");
                }
                else
                {   // okay, we have the primary assembly name
                    // check the strong key
                    if (strongKeyCheckBox.Checked == true)
                    {
                        if (textBoxStrongKeyLocation.Text == string.Empty)
                        {
                            m_ErrorProvider.SetError(textBoxStrongKeyLocation, "Please enter the strong key filename!");
                            // Returns without clearing the wait cursor or re-enabling the form,
                            // which is fine here only because neither has been changed yet.
                            return;
                        }
                    }

                    // State is copied only after validation passes, so a rejected attempt leaves
                    // the stored settings unchanged.
                    CopyFormToState();

                    // Disables the form for the whole merge, which runs on the UI thread, so no
                    // setting can change until Merge returns.
                    this.Enabled = false;
                    this.Cursor = Cursors.WaitCursor;

                    // The merge result is used only as text; its content decides which window
                    // shows it.
                    string text = myStateFile.Merge().ToString();

                    // we didn't have an error
                    if( text.Contains("Error") == false )
                    {
                        // The "Error" test is case sensitive, so output containing only a
                        // lowercase "error" still goes to this message box.
                        MessageBox.Show(text, "ILMerge output", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MergeResultsForm mergeResults = new MergeResultsForm();
                        mergeResults.setContent(text);
                        // The results dialog is modal to this form and is disposed as soon as it
                        // closes.
                        mergeResults.ShowDialog(this);
                        mergeResults.Dispose();
                    }

                    // Re-enables the form and restores the normal cursor after either result
                    // window closes.
                    this.Enabled = true;
                    this.Cursor = Cursors.Default;
                }
            }
        }

        private void textBoxStrongKeyLocation_DragDrop(object sender, DragEventArgs e)
        {
            // All three text boxes share MyDragDrop, which writes into whichever box raised the
            // event.
            MyDragDrop(sender, e);
        }

        private void textBoxPrimaryAssembly_DragDrop(object sender, DragEventArgs e)
        {
            MyDragDrop(sender, e);
        }

        private void textBoxOutputFilename_DragDrop(object sender, DragEventArgs e)
        {
            MyDragDrop(sender, e);
        }

        /// <summary>
        /// Sets the text box that raised the drop to the dropped path, and ignores any drop that is
        /// not one existing file.
        /// </summary>
        private void MyDragDrop(object sender, DragEventArgs args)
        {
            // Repeats the DragOver test, so a drop that was refused on hover still changes
            // nothing.
            string result = GetSingleFile(args);
            if (result == null)
                return;

            ((TextBox)sender).Text = result;
        }

        private void textBoxOutputFilename_DragOver(object sender, DragEventArgs e)
        {
            // The three text boxes share one hover rule through MyDragOver.
            MyDragOver(e);
        }

        private void textBoxPrimaryAssembly_DragOver(object sender, DragEventArgs e)
        {
            MyDragOver(e);
        }

        private void textBoxStrongKeyLocation_DragOver(object sender, DragEventArgs e)
        {
            MyDragOver(e);
        }

        private void MyDragOver(DragEventArgs args)
        {
            // The copy cursor appears only for a single existing file; anything else shows the
            // no-drop cursor, so the drop is refused.
            if (GetSingleFile(args) != null)
                args.Effect = DragDropEffects.Copy;
            else
                args.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Returns the path only when exactly one existing file is dropped; several files, a folder
        /// or other data give null.
        /// </summary>
        private string GetSingleFile(DragEventArgs args)
        {
            // Passing true also accepts data that can be converted to the file drop format.
            if (args.Data.GetDataPresent(DataFormats.FileDrop, true) == true)
            {
                string[] fileNames = args.Data.GetData(DataFormats.FileDrop, true) as string[];
                // The cast with as gives null if the drop data is not a string array, and this
                // line would then throw.
                if (fileNames.Length == 1)
                {
                    // File.Exists is false for a directory, so dropping a folder is refused.
                    if (File.Exists(fileNames[0]))
                    {
                        return fileNames[0];
                    }
                }
            }
            return null;
        }

        private void listBoxOtherAssembies_DragOver(object sender, DragEventArgs e)
        {
            // The list box always shows the copy cursor, whatever is dragged over it.
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Adds every dropped path that is not already listed, with no check that it exists or is a
        /// file.
        /// </summary>
        private void listBoxOtherAssembies_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true) == true)
            {
                // Unlike the text boxes, the list box takes any number of dropped paths at once.
                string[] fileNames = e.Data.GetData(DataFormats.FileDrop, true) as string[];

                for (int i = 0; i < fileNames.Length; ++i)
                {
                    // The same exact-string duplicate check as the dialog, so a path already
                    // listed is not added twice.
                    if (this.listBoxOtherAssembies.Items.Contains(fileNames[i]) == false)
                    {
                        this.listBoxOtherAssembies.Items.Add(fileNames[i]);
                    }
                }
            }
        }

        #region Form Specific Stuff

        /// <summary>
        /// Disposes the designer container, which holds the error provider, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposing the container also disposes the error provider created with it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup that builds every control, sets filters, anchors and tab order, and wires
        /// each event handler named in this class. The key checkbox starts checked, so signing is
        /// on by default. The three target type items added here are replaced when ClearControls
        /// binds the enum names.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonBrowseStrongKeyLocation = new System.Windows.Forms.Button();
            this.openFileDialogKeyFileLocation = new System.Windows.Forms.OpenFileDialog();
            this.labelStrongKeyLocation = new System.Windows.Forms.Label();
            this.textBoxStrongKeyLocation = new System.Windows.Forms.TextBox();
            this.labelOutputFilename = new System.Windows.Forms.Label();
            this.textBoxOutputFilename = new System.Windows.Forms.TextBox();
            this.buttonBrowseOutputFilename = new System.Windows.Forms.Button();
            this.openFileDialogOutputFilename = new System.Windows.Forms.OpenFileDialog();
            this.checkBoxIncludePdb = new System.Windows.Forms.CheckBox();
            this.textBoxPrimaryAssembly = new System.Windows.Forms.TextBox();
            this.buttonBrowsePrimaryAssembly = new System.Windows.Forms.Button();
            this.openFilePrimaryAssembly = new System.Windows.Forms.OpenFileDialog();
            this.listBoxOtherAssembies = new System.Windows.Forms.ListBox();
            this.contextMenuOtherAssemblies = new System.Windows.Forms.ContextMenu();
            this.menuItemOtherAssembliesAdd = new System.Windows.Forms.MenuItem();
            this.menuItemOtherAssembliesRemove = new System.Windows.Forms.MenuItem();
            this.labelOtherAssembies = new System.Windows.Forms.Label();
            this.buttonAddAssemblies = new System.Windows.Forms.Button();
            this.buttonRemoveAssemblies = new System.Windows.Forms.Button();
            this.openFileAddAssemblies = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonMerge = new System.Windows.Forms.Button();
            this.groupBoxProperties = new System.Windows.Forms.GroupBox();
            this.comboBoxTargetType = new System.Windows.Forms.ComboBox();
            this.labelTargetType = new System.Windows.Forms.Label();
            this.openFileDialogConfiguration = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialogConfiguration = new System.Windows.Forms.SaveFileDialog();
            this.labelPrimaryAssembly = new System.Windows.Forms.Label();
            this.strongKeyCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.zeroPeKindCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBoxFile.SuspendLayout();
            this.groupBoxProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonBrowseStrongKeyLocation
            // 
            this.buttonBrowseStrongKeyLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseStrongKeyLocation.Location = new System.Drawing.Point(657, 275);
            this.buttonBrowseStrongKeyLocation.Name = "buttonBrowseStrongKeyLocation";
            this.buttonBrowseStrongKeyLocation.Size = new System.Drawing.Size(90, 26);
            this.buttonBrowseStrongKeyLocation.TabIndex = 0;
            this.buttonBrowseStrongKeyLocation.Text = "&Browse...";
            this.buttonBrowseStrongKeyLocation.Click += new System.EventHandler(this.buttonBrowseStrongKeyLocation_Click);
            // 
            // openFileDialogKeyFileLocation
            // 
            this.openFileDialogKeyFileLocation.Filter = "Key files (*.snk;*.pfx)|*.snk;*.pfx|All files| *.*";
            this.openFileDialogKeyFileLocation.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialogKeyFileLocation_FileOk);
            // 
            // labelStrongKeyLocation
            // 
            this.labelStrongKeyLocation.Location = new System.Drawing.Point(5, 253);
            this.labelStrongKeyLocation.Name = "labelStrongKeyLocation";
            this.labelStrongKeyLocation.Size = new System.Drawing.Size(268, 19);
            this.labelStrongKeyLocation.TabIndex = 1;
            this.labelStrongKeyLocation.Text = "Strong Key Location:";
            // 
            // textBoxStrongKeyLocation
            // 
            this.textBoxStrongKeyLocation.AllowDrop = true;
            this.textBoxStrongKeyLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxStrongKeyLocation.Location = new System.Drawing.Point(18, 277);
            this.textBoxStrongKeyLocation.Name = "textBoxStrongKeyLocation";
            this.textBoxStrongKeyLocation.Size = new System.Drawing.Size(610, 22);
            this.textBoxStrongKeyLocation.TabIndex = 2;
            this.textBoxStrongKeyLocation.DragOver += new System.Windows.Forms.DragEventHandler(this.textBoxStrongKeyLocation_DragOver);
            this.textBoxStrongKeyLocation.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxStrongKeyLocation_DragDrop);
            // 
            // labelOutputFilename
            // 
            this.labelOutputFilename.Location = new System.Drawing.Point(7, 9);
            this.labelOutputFilename.Name = "labelOutputFilename";
            this.labelOutputFilename.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelOutputFilename.Size = new System.Drawing.Size(268, 18);
            this.labelOutputFilename.TabIndex = 3;
            this.labelOutputFilename.Text = "Output Filename:";
            // 
            // textBoxOutputFilename
            // 
            this.textBoxOutputFilename.AllowDrop = true;
            this.textBoxOutputFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxOutputFilename.Location = new System.Drawing.Point(10, 30);
            this.textBoxOutputFilename.Name = "textBoxOutputFilename";
            this.textBoxOutputFilename.Size = new System.Drawing.Size(618, 22);
            this.textBoxOutputFilename.TabIndex = 4;
            this.textBoxOutputFilename.DragOver += new System.Windows.Forms.DragEventHandler(this.textBoxOutputFilename_DragOver);
            this.textBoxOutputFilename.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxOutputFilename_DragDrop);
            // 
            // buttonBrowseOutputFilename
            // 
            this.buttonBrowseOutputFilename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseOutputFilename.Location = new System.Drawing.Point(657, 28);
            this.buttonBrowseOutputFilename.Name = "buttonBrowseOutputFilename";
            this.buttonBrowseOutputFilename.Size = new System.Drawing.Size(90, 27);
            this.buttonBrowseOutputFilename.TabIndex = 5;
            this.buttonBrowseOutputFilename.Text = "&Browse...";
            this.buttonBrowseOutputFilename.Click += new System.EventHandler(this.buttonBrowseOutputFilename_Click);
            // 
            // openFileDialogOutputFilename
            // 
            this.openFileDialogOutputFilename.CheckFileExists = false;
            this.openFileDialogOutputFilename.Filter = "executables and dlls (*.exe;*.dll)|*.exe;*.dll";
            this.openFileDialogOutputFilename.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialogOutputFilename_FileOk);
            // 
            // checkBoxIncludePdb
            // 
            this.checkBoxIncludePdb.Location = new System.Drawing.Point(10, 47);
            this.checkBoxIncludePdb.Name = "checkBoxIncludePdb";
            this.checkBoxIncludePdb.Size = new System.Drawing.Size(124, 27);
            this.checkBoxIncludePdb.TabIndex = 7;
            this.checkBoxIncludePdb.Text = "Inlude pdb file";
            // 
            // textBoxPrimaryAssembly
            // 
            this.textBoxPrimaryAssembly.AllowDrop = true;
            this.textBoxPrimaryAssembly.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPrimaryAssembly.Location = new System.Drawing.Point(8, 76);
            this.textBoxPrimaryAssembly.Name = "textBoxPrimaryAssembly";
            this.textBoxPrimaryAssembly.Size = new System.Drawing.Size(620, 22);
            this.textBoxPrimaryAssembly.TabIndex = 9;
            this.textBoxPrimaryAssembly.DragOver += new System.Windows.Forms.DragEventHandler(this.textBoxPrimaryAssembly_DragOver);
            this.textBoxPrimaryAssembly.DragDrop += new System.Windows.Forms.DragEventHandler(this.textBoxPrimaryAssembly_DragDrop);
            // 
            // buttonBrowsePrimaryAssembly
            // 
            this.buttonBrowsePrimaryAssembly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowsePrimaryAssembly.Location = new System.Drawing.Point(657, 74);
            this.buttonBrowsePrimaryAssembly.Name = "buttonBrowsePrimaryAssembly";
            this.buttonBrowsePrimaryAssembly.Size = new System.Drawing.Size(90, 27);
            this.buttonBrowsePrimaryAssembly.TabIndex = 11;
            this.buttonBrowsePrimaryAssembly.Text = "&Browse...";
            this.buttonBrowsePrimaryAssembly.Click += new System.EventHandler(this.buttonBrowsePrimaryAssembly_Click);
            // 
            // openFilePrimaryAssembly
            // 
            this.openFilePrimaryAssembly.Filter = "executables and dlls (*.exe;*.dll)|*.exe;*.dll";
            this.openFilePrimaryAssembly.FileOk += new System.ComponentModel.CancelEventHandler(this.openFilePrimaryAssembly_FileOk);
            // 
            // listBoxOtherAssembies
            // 
            this.listBoxOtherAssembies.AllowDrop = true;
            this.listBoxOtherAssembies.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxOtherAssembies.ContextMenu = this.contextMenuOtherAssemblies;
            this.listBoxOtherAssembies.HorizontalScrollbar = true;
            this.listBoxOtherAssembies.ItemHeight = 16;
            this.listBoxOtherAssembies.Location = new System.Drawing.Point(8, 123);
            this.listBoxOtherAssembies.Name = "listBoxOtherAssembies";
            this.listBoxOtherAssembies.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listBoxOtherAssembies.Size = new System.Drawing.Size(639, 100);
            this.listBoxOtherAssembies.TabIndex = 12;
            this.listBoxOtherAssembies.DragDrop += new System.Windows.Forms.DragEventHandler(this.listBoxOtherAssembies_DragDrop);
            this.listBoxOtherAssembies.DragOver += new System.Windows.Forms.DragEventHandler(this.listBoxOtherAssembies_DragOver);
            // 
            // contextMenuOtherAssemblies
            // 
            this.contextMenuOtherAssemblies.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemOtherAssembliesAdd,
            this.menuItemOtherAssembliesRemove});
            this.contextMenuOtherAssemblies.Popup += new System.EventHandler(this.contextMenuOtherAssemblies_Popup);
            // 
            // menuItemOtherAssembliesAdd
            // 
            this.menuItemOtherAssembliesAdd.Index = 0;
            this.menuItemOtherAssembliesAdd.Text = "&Add...";
            this.menuItemOtherAssembliesAdd.Click += new System.EventHandler(this.menuItemOtherAssembliesAdd_Click);
            // 
            // menuItemOtherAssembliesRemove
            // 
            this.menuItemOtherAssembliesRemove.Index = 1;
            this.menuItemOtherAssembliesRemove.Text = "&Remove";
            this.menuItemOtherAssembliesRemove.Click += new System.EventHandler(this.menuItemOtherAssembliesRemove_Click);
            // 
            // labelOtherAssembies
            // 
            this.labelOtherAssembies.Location = new System.Drawing.Point(7, 101);
            this.labelOtherAssembies.Name = "labelOtherAssembies";
            this.labelOtherAssembies.Size = new System.Drawing.Size(268, 19);
            this.labelOtherAssembies.TabIndex = 13;
            this.labelOtherAssembies.Text = "Other Assemblies";
            // 
            // buttonAddAssemblies
            // 
            this.buttonAddAssemblies.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddAssemblies.Location = new System.Drawing.Point(657, 123);
            this.buttonAddAssemblies.Name = "buttonAddAssemblies";
            this.buttonAddAssemblies.Size = new System.Drawing.Size(90, 26);
            this.buttonAddAssemblies.TabIndex = 14;
            this.buttonAddAssemblies.Text = "&Add...";
            this.buttonAddAssemblies.Click += new System.EventHandler(this.buttonAddAssemblies_Click);
            // 
            // buttonRemoveAssemblies
            // 
            this.buttonRemoveAssemblies.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemoveAssemblies.Location = new System.Drawing.Point(657, 164);
            this.buttonRemoveAssemblies.Name = "buttonRemoveAssemblies";
            this.buttonRemoveAssemblies.Size = new System.Drawing.Size(90, 27);
            this.buttonRemoveAssemblies.TabIndex = 15;
            this.buttonRemoveAssemblies.Text = "&Remove";
            this.buttonRemoveAssemblies.Click += new System.EventHandler(this.buttonRemoveAssemblies_Click);
            // 
            // openFileAddAssemblies
            // 
            this.openFileAddAssemblies.Filter = "dll file (*.dll)|*.dll";
            this.openFileAddAssemblies.Multiselect = true;
            this.openFileAddAssemblies.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileAddAssemblies_FileOk);
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.buttonLoad,
            this.buttonSave});
            this.groupBoxFile.Location = new System.Drawing.Point(300, 305);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(214, 76);
            this.groupBoxFile.TabIndex = 16;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Configuration File";
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(19, 28);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(90, 26);
            this.buttonLoad.TabIndex = 1;
            this.buttonLoad.Text = "&Load";
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(115, 28);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(90, 26);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "&Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(572, 351);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 27);
            this.buttonCancel.TabIndex = 19;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.Location = new System.Drawing.Point(572, 317);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 27);
            this.buttonClear.TabIndex = 18;
            this.buttonClear.Text = "C&lear";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonMerge
            // 
            this.buttonMerge.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMerge.Location = new System.Drawing.Point(657, 329);
            this.buttonMerge.Name = "buttonMerge";
            this.buttonMerge.Size = new System.Drawing.Size(90, 36);
            this.buttonMerge.TabIndex = 0;
            this.buttonMerge.Text = "&Merge";
            this.buttonMerge.Click += new System.EventHandler(this.buttonMerge_Click);
            // 
            // groupBoxProperties
            // 
            this.groupBoxProperties.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.zeroPeKindCheckBox,
            this.comboBoxTargetType,
            this.labelTargetType,
            this.checkBoxIncludePdb});
            this.groupBoxProperties.Location = new System.Drawing.Point(8, 305);
            this.groupBoxProperties.Name = "groupBoxProperties";
            this.groupBoxProperties.Size = new System.Drawing.Size(277, 76);
            this.groupBoxProperties.TabIndex = 17;
            this.groupBoxProperties.TabStop = false;
            this.groupBoxProperties.Text = "Properties";
            // 
            // comboBoxTargetType
            // 
            this.comboBoxTargetType.Items.AddRange(new object[] {
            "Dll",
            "Exe",
            "WinExe"});
            this.comboBoxTargetType.Location = new System.Drawing.Point(88, 15);
            this.comboBoxTargetType.Name = "comboBoxTargetType";
            this.comboBoxTargetType.Size = new System.Drawing.Size(145, 24);
            this.comboBoxTargetType.TabIndex = 8;
            this.comboBoxTargetType.SelectedIndexChanged += new System.EventHandler(this.comboBoxTargetType_SelectedIndexChanged);
            // 
            // labelTargetType
            // 
            this.labelTargetType.Location = new System.Drawing.Point(7, 18);
            this.labelTargetType.Name = "labelTargetType";
            this.labelTargetType.Size = new System.Drawing.Size(120, 26);
            this.labelTargetType.TabIndex = 9;
            this.labelTargetType.Text = "&Target type";
            // 
            // openFileDialogConfiguration
            // 
            this.openFileDialogConfiguration.Filter = "Gilma file (*.glm)|*.glm";
            this.openFileDialogConfiguration.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialogConfiguration_FileOk);
            // 
            // saveFileDialogConfiguration
            // 
            this.saveFileDialogConfiguration.Filter = "Gilma file (*.glm)|*.glm";
            this.saveFileDialogConfiguration.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialogConfiguration_FileOk);
            // 
            // labelPrimaryAssembly
            // 
            this.labelPrimaryAssembly.Location = new System.Drawing.Point(7, 55);
            this.labelPrimaryAssembly.Name = "labelPrimaryAssembly";
            this.labelPrimaryAssembly.Size = new System.Drawing.Size(268, 18);
            this.labelPrimaryAssembly.TabIndex = 21;
            this.labelPrimaryAssembly.Text = "Primary Assembly:";
            // 
            // strongKeyCheckBox
            // 
            this.strongKeyCheckBox.AutoSize = true;
            this.strongKeyCheckBox.Checked = true;
            this.strongKeyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.strongKeyCheckBox.Location = new System.Drawing.Point(8, 229);
            this.strongKeyCheckBox.Name = "strongKeyCheckBox";
            this.strongKeyCheckBox.Size = new System.Drawing.Size(129, 21);
            this.strongKeyCheckBox.TabIndex = 23;
            this.strongKeyCheckBox.Text = "Use Strong Key";
            this.strongKeyCheckBox.UseVisualStyleBackColor = true;
            this.strongKeyCheckBox.CheckedChanged += new System.EventHandler(this.strongKeyCheckBox_CheckedChanged);
            // 
            // m_ErrorProvider
            // 
            this.m_ErrorProvider.ContainerControl = this;
            // 
            // zeroPeKindCheckBox
            // 
            this.zeroPeKindCheckBox.AutoSize = true;
            this.zeroPeKindCheckBox.Location = new System.Drawing.Point(128, 50);
            this.zeroPeKindCheckBox.Name = "zeroPeKindCheckBox";
            this.zeroPeKindCheckBox.Size = new System.Drawing.Size(139, 21);
            this.zeroPeKindCheckBox.TabIndex = 24;
            this.zeroPeKindCheckBox.Text = "Allow zeroPeKind";
            this.zeroPeKindCheckBox.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(762, 390);
            this.Controls.Add(this.strongKeyCheckBox);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.groupBoxProperties);
            this.Controls.Add(this.groupBoxFile);
            this.Controls.Add(this.buttonRemoveAssemblies);
            this.Controls.Add(this.buttonAddAssemblies);
            this.Controls.Add(this.labelOtherAssembies);
            this.Controls.Add(this.listBoxOtherAssembies);
            this.Controls.Add(this.buttonBrowsePrimaryAssembly);
            this.Controls.Add(this.textBoxPrimaryAssembly);
            this.Controls.Add(this.textBoxOutputFilename);
            this.Controls.Add(this.textBoxStrongKeyLocation);
            this.Controls.Add(this.buttonBrowseOutputFilename);
            this.Controls.Add(this.labelOutputFilename);
            this.Controls.Add(this.labelStrongKeyLocation);
            this.Controls.Add(this.buttonBrowseStrongKeyLocation);
            this.Controls.Add(this.buttonMerge);
            this.Controls.Add(this.labelPrimaryAssembly);
            this.Name = "MainForm";
            this.Text = "Gilma - GUI for the ILMerge Application";
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxProperties.ResumeLayout(false);
            this.groupBoxProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
