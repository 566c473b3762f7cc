/*
 * Drives MainForm the way a user would, through its private controls. The tests set boxes
 * directly, raise dialog, drop and popup events through the Gui helpers, then check control state,
 * written files or the text of the windows a merge opens. Every fact starts with a new form and an
 * empty folder. Merge tests run a real merge of the compiled app.exe and lib.dll and inspect the
 * file it writes. Several tests also rely on the log file, which is named after the output:
 * merged.exe gives merged.log.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Xunit;

namespace Gilma.Tests
{
    public class MainFormTests : Gui
    {
        [Fact]
        public void StartShowsTheWindowWithItsTargetTypes()
        {
            Assert.Equal("Gilma - GUI for the ILMerge Application", form.Text);
            // Order matters: index 3 is used below as WinExe.
            Assert.Equal(new[] { "Auto", "Dll", "Exe", "WinExe" }, Get<ComboBox>("comboBoxTargetType").Items.Cast<string>());
        }

        [Fact]
        public void OutputFileComesFromTheBrowseDialog()
        {
            OpenFileDialog dialog = Get<OpenFileDialog>("openFileDialogOutputFilename");
            dialog.FileName = Path.Combine(dir, "merged.exe");
            // Raising FileOk without showing the dialog runs the form's handler as if the user had
            // pressed OK, and that handler copies FileName into the output box.
            Raise(dialog, "OnFileOk", new CancelEventArgs());
            Assert.Equal(dialog.FileName, Get<TextBox>("textBoxOutputFilename").Text);
        }

        [Fact]
        public void PrimaryAssemblyTakesOneDroppedExistingFileOnly()
        {
            TextBox primary = Get<TextBox>("textBoxPrimaryAssembly");
            string app = BuildAssemblies(), lib = Path.Combine(dir, "lib.dll");
            Drop(primary, app);
            Assert.Equal(app, primary.Text);

            // Two files in one drop, and a file that does not exist, are both rejected, so the
            // first accepted path stays.
            Drop(primary, lib, app);
            Drop(primary, Path.Combine(dir, "missing.exe"));
            Assert.Equal(app, primary.Text);
        }

        [Fact]
        public void OtherAssembliesAreListedOnceAndSelectedOnesRemoved()
        {
            ListBox list = Get<ListBox>("listBoxOtherAssembies");
            MenuItem remove = Get<MenuItem>("menuItemOtherAssembliesRemove");
            // Dropping b.dll a second time adds nothing, and the first drop keeps its order.
            Drop(list, "a.dll", "b.dll", "c.dll");
            Drop(list, "b.dll");
            Assert.Equal(new[] { "a.dll", "b.dll", "c.dll" }, list.Items.Cast<string>());

            // Remove's Enabled is decided when the menu pops up, so each check raises the popup
            // after changing the selection.
            Raise(Get<ContextMenu>("contextMenuOtherAssemblies"), "OnPopup", EventArgs.Empty);
            Assert.False(remove.Enabled);

            // Both selections stay only because the list allows several selected items; removing
            // them leaves the middle entry.
            list.SetSelected(0, true);
            list.SetSelected(2, true);
            Raise(Get<ContextMenu>("contextMenuOtherAssemblies"), "OnPopup", EventArgs.Empty);
            Assert.True(remove.Enabled);
            Get<Button>("buttonRemoveAssemblies").PerformClick();
            Assert.Equal(new[] { "b.dll" }, list.Items.Cast<string>());
        }

        [Fact]
        public void StrongKeyBoxIsEnabledOnlyWhileChecked()
        {
            CheckBox useKey = Get<CheckBox>("strongKeyCheckBox");
            // Set both ways because the starting state is not checked here.
            useKey.Checked = false;
            Assert.False(Get<TextBox>("textBoxStrongKeyLocation").Enabled);
            Assert.False(Get<Button>("buttonBrowseStrongKeyLocation").Enabled);
            useKey.Checked = true;
            Assert.True(Get<TextBox>("textBoxStrongKeyLocation").Enabled);
            Assert.True(Get<Button>("buttonBrowseStrongKeyLocation").Enabled);
        }

        [Fact]
        public void ClearEmptiesEveryFieldAndResetsTheTargetType()
        {
            ComboBox type = Get<ComboBox>("comboBoxTargetType");
            Get<TextBox>("textBoxOutputFilename").Text = "out.exe";
            Get<TextBox>("textBoxPrimaryAssembly").Text = "app.exe";
            Get<TextBox>("textBoxStrongKeyLocation").Text = "key.snk";
            Get<ListBox>("listBoxOtherAssembies").Items.Add("lib.dll");
            Get<CheckBox>("checkBoxIncludePdb").Checked = true;
            Get<CheckBox>("zeroPeKindCheckBox").Checked = true;
            type.SelectedIndex = 3;

            Get<Button>("buttonClear").PerformClick();

            // The joined text is empty only if all three boxes are empty.
            Assert.Equal("", Get<TextBox>("textBoxOutputFilename").Text + Get<TextBox>("textBoxPrimaryAssembly").Text + Get<TextBox>("textBoxStrongKeyLocation").Text);
            Assert.Empty(Get<ListBox>("listBoxOtherAssembies").Items);
            Assert.False(Get<CheckBox>("checkBoxIncludePdb").Checked || Get<CheckBox>("zeroPeKindCheckBox").Checked);
            Assert.Equal("Auto", type.SelectedItem);
        }

        [Fact]
        public void MergeWritesTheMergedFileAndShowsItsLog()
        {
            string output = FillMerge();
            string shown = Merge();

            Assert.StartsWith("ILMerge output", shown);
            // Loading from bytes leaves the file unlocked, so Dispose can still delete the folder.
            // Lib.Helper comes from lib.dll, so finding it shows the merge included that assembly.
            Assert.NotNull(Assembly.Load(File.ReadAllBytes(output)).GetType("Lib.Helper"));
            Assert.DoesNotContain("Error", File.ReadAllText(Path.Combine(dir, "merged.log")));
        }

        [Fact]
        public void FailedMergeShowsTheErrorInTheResultsWindow()
        {
            FillMerge();
            // A primary assembly that does not exist makes the merge fail, and the form must come
            // back enabled afterwards.
            Get<TextBox>("textBoxPrimaryAssembly").Text = Path.Combine(dir, "missing.exe");
            string shown = Merge();

            // The leading \n comes from CloseDialogs, which puts the title first and each child
            // control's text after it.
            Assert.Contains("\nError Occurred in processing", shown);
            Assert.True(form.Enabled);

            // an output name too short to lose its extension for the log name
            Get<TextBox>("textBoxOutputFilename").Text = "abc";
            Assert.Contains("\nError Occurred in processing", Merge());
        }

        [Fact]
        public void MergeMarksTheFirstEmptyRequiredBoxAndRunsNothing()
        {
            ErrorProvider errors = Get<ErrorProvider>("m_ErrorProvider");
            TextBox output = Get<TextBox>("textBoxOutputFilename"), primary = Get<TextBox>("textBoxPrimaryAssembly"), key = Get<TextBox>("textBoxStrongKeyLocation");
            Button merge = Get<Button>("buttonMerge");

            // Each click marks only the first empty required box in the order output, primary,
            // key, so every fill moves the mark one box further.
            merge.PerformClick();
            Assert.NotEqual("", errors.GetError(output));

            output.Text = Path.Combine(dir, "merged.exe");
            merge.PerformClick();
            Assert.NotEqual("", errors.GetError(primary));

            primary.Text = BuildAssemblies();
            merge.PerformClick();
            Assert.NotEqual("", errors.GetError(key));
            // Neither the output nor its log exists, so the failed checks stopped the merge before
            // anything ran.
            Assert.False(File.Exists(output.Text) || File.Exists(Path.Combine(dir, "merged.log")));
        }

        [Fact]
        public void SavedConfigurationComesBackAfterClearAndLoad()
        {
            SaveFileDialog save = Get<SaveFileDialog>("saveFileDialogConfiguration");
            OpenFileDialog load = Get<OpenFileDialog>("openFileDialogConfiguration");
            ComboBox type = Get<ComboBox>("comboBoxTargetType");
            ListBox list = Get<ListBox>("listBoxOtherAssembies");
            Get<TextBox>("textBoxOutputFilename").Text = "merged.exe";
            Get<TextBox>("textBoxPrimaryAssembly").Text = "app.exe";
            Get<TextBox>("textBoxStrongKeyLocation").Text = "key.snk";
            list.Items.AddRange(new[] { "a.dll", "b.dll" });
            type.SelectedItem = "Exe";
            Get<CheckBox>("checkBoxIncludePdb").Checked = true;
            Get<CheckBox>("zeroPeKindCheckBox").Checked = true;

            // FileOk on the save dialog writes the state; Clear then empties the form, and FileOk
            // on the load dialog reads the state back.
            save.FileName = Path.Combine(dir, "state.glm");
            Raise(save, "OnFileOk", new CancelEventArgs());
            Get<Button>("buttonClear").PerformClick();
            load.FileName = save.FileName;
            Raise(load, "OnFileOk", new CancelEventArgs());

            Assert.Equal("merged.exe app.exe key.snk", Get<TextBox>("textBoxOutputFilename").Text + " " + Get<TextBox>("textBoxPrimaryAssembly").Text + " " + Get<TextBox>("textBoxStrongKeyLocation").Text);
            Assert.Equal(new[] { "a.dll", "b.dll" }, list.Items.Cast<string>());
            Assert.Equal("Exe", type.SelectedItem);
            Assert.True(Get<CheckBox>("strongKeyCheckBox").Checked && Get<CheckBox>("checkBoxIncludePdb").Checked && Get<CheckBox>("zeroPeKindCheckBox").Checked);

            // Loading a file that does not exist leaves the form as a clear would, with signing
            // also off.
            load.FileName = Path.Combine(dir, "missing.glm");
            Raise(load, "OnFileOk", new CancelEventArgs());
            Assert.Equal("", Get<TextBox>("textBoxOutputFilename").Text + Get<TextBox>("textBoxPrimaryAssembly").Text);
            Assert.Empty(list.Items);
            Assert.Equal("Auto", type.SelectedItem);
            Assert.False(Get<CheckBox>("strongKeyCheckBox").Checked || Get<CheckBox>("checkBoxIncludePdb").Checked || Get<CheckBox>("zeroPeKindCheckBox").Checked);
        }

        [Fact]
        public void MergeSignsWithTheLoadedKeyOnlyWhileSigningIsOn()
        {
            string key = Path.Combine(dir, "key.snk"), glm = Path.Combine(dir, "state.glm");
            // A 1024-bit RSA pair exported with its private part is a CSP blob, the key format
            // StrongNameKeyPair reads.
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
            {
                File.WriteAllBytes(key, rsa.ExportCspBlob(true));
            }
            string output = FillMerge();
            // The state file is written directly and loaded through the dialog, so the key path
            // and signing setting come from the file rather than from FillMerge.
            StateFile state = new StateFile { OutputFile = output, PrimaryAssembly = Get<TextBox>("textBoxPrimaryAssembly").Text, KeyFile = key };
            state.OtherAssemblies.Add(Path.Combine(dir, "lib.dll"));
            state.Save(glm);
            OpenFileDialog load = Get<OpenFileDialog>("openFileDialogConfiguration");
            load.FileName = glm;
            Raise(load, "OnFileOk", new CancelEventArgs());

            Merge();
            // The merged file carries the public half of the key pair, so it was signed with that
            // key.
            Assert.Equal(new StrongNameKeyPair(File.ReadAllBytes(key)).PublicKey, AssemblyName.GetAssemblyName(output).GetPublicKey());

            Get<CheckBox>("strongKeyCheckBox").Checked = false;
            Merge();
            // An unsigned assembly can give null or an empty key, and the fallback covers both;
            // this second merge overwrites the same output.
            Assert.Empty(AssemblyName.GetAssemblyName(output).GetPublicKey() ?? new byte[0]);
        }

        [Fact]
        public void MergeTakesTheTargetTypeAndWritesDebugInfoOnlyWithThePdbBox()
        {
            string output = FillMerge();
            Get<ComboBox>("comboBoxTargetType").SelectedItem = "Dll";
            Merge();
            // The 32-bit value at 0x3C is the offset of the PE signature. The 4-byte signature
            // plus the 18 bytes of header fields before the characteristics put the 16-bit
            // characteristics field at +22.
            byte[] image = File.ReadAllBytes(output);
            // IMAGE_FILE_DLL in the characteristics of the PE file header
            Assert.NotEqual(0, BitConverter.ToUInt16(image, BitConverter.ToInt32(image, 0x3C) + 22) & 0x2000);
            // The inputs were built with debug information, but their .pdb files are named app and
            // lib, so only a file written for the merge matches this pattern.
            Assert.Empty(Directory.GetFiles(dir, "merged.*db"));

            Get<CheckBox>("checkBoxIncludePdb").Checked = true;
            Merge();
            Assert.NotEmpty(Directory.GetFiles(dir, "merged.*db"));
        }

        [Fact]
        public void CancelClosesTheWindow()
        {
            // After Cancel the form is no longer visible.
            Get<Button>("buttonCancel").PerformClick();
            Assert.False(form.Visible);
        }
    }
}
