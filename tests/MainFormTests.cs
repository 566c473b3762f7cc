using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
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
            Assert.Equal(new[] { "Auto", "Dll", "Exe", "WinExe" }, Get<ComboBox>("comboBoxTargetType").Items.Cast<string>());
        }

        [Fact]
        public void OutputFileComesFromTheBrowseDialog()
        {
            OpenFileDialog dialog = Get<OpenFileDialog>("openFileDialogOutputFilename");
            dialog.FileName = Path.Combine(dir, "merged.exe");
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

            Drop(primary, lib, app);
            Drop(primary, Path.Combine(dir, "missing.exe"));
            Assert.Equal(app, primary.Text);
        }

        [Fact]
        public void OtherAssembliesAreListedOnceAndSelectedOnesRemoved()
        {
            ListBox list = Get<ListBox>("listBoxOtherAssembies");
            MenuItem remove = Get<MenuItem>("menuItemOtherAssembliesRemove");
            Drop(list, "a.dll", "b.dll", "c.dll");
            Drop(list, "b.dll");
            Assert.Equal(new[] { "a.dll", "b.dll", "c.dll" }, list.Items.Cast<string>());

            Raise(Get<ContextMenu>("contextMenuOtherAssemblies"), "OnPopup", EventArgs.Empty);
            Assert.False(remove.Enabled);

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

            Assert.Equal("", Get<TextBox>("textBoxOutputFilename").Text + Get<TextBox>("textBoxPrimaryAssembly").Text + Get<TextBox>("textBoxStrongKeyLocation").Text);
            Assert.Empty(Get<ListBox>("listBoxOtherAssembies").Items);
            Assert.False(Get<CheckBox>("checkBoxIncludePdb").Checked || Get<CheckBox>("zeroPeKindCheckBox").Checked);
            Assert.Equal("Auto", type.SelectedItem);
        }

        [Fact]
        public void MergeWritesTheMergedFileAndShowsItsLog()
        {
            string output = Path.Combine(dir, "merged.exe");
            Get<TextBox>("textBoxOutputFilename").Text = output;
            Get<TextBox>("textBoxPrimaryAssembly").Text = BuildAssemblies();
            Get<ListBox>("listBoxOtherAssembies").Items.Add(Path.Combine(dir, "lib.dll"));
            Get<CheckBox>("strongKeyCheckBox").Checked = false;

            string shown = Assert.Single(CloseDialogs(() => Get<Button>("buttonMerge").PerformClick()));

            Assert.StartsWith("ILMerge output", shown);
            Assert.NotNull(Assembly.Load(File.ReadAllBytes(output)).GetType("Lib.Helper"));
            Assert.DoesNotContain("Error", File.ReadAllText(Path.Combine(dir, "merged.log")));
        }

        [Fact]
        public void FailedMergeShowsTheErrorInTheResultsWindow()
        {
            Get<TextBox>("textBoxOutputFilename").Text = Path.Combine(dir, "merged.exe");
            Get<TextBox>("textBoxPrimaryAssembly").Text = Path.Combine(dir, "missing.exe");
            Get<CheckBox>("strongKeyCheckBox").Checked = false;

            string shown = Assert.Single(CloseDialogs(() => Get<Button>("buttonMerge").PerformClick()));

            Assert.Contains("\nError Occurred in processing", shown);
            Assert.True(form.Enabled);
        }

        [Fact]
        public void MergeMarksTheFirstEmptyRequiredBoxAndRunsNothing()
        {
            ErrorProvider errors = Get<ErrorProvider>("m_ErrorProvider");
            TextBox output = Get<TextBox>("textBoxOutputFilename"), primary = Get<TextBox>("textBoxPrimaryAssembly"), key = Get<TextBox>("textBoxStrongKeyLocation");
            Button merge = Get<Button>("buttonMerge");

            merge.PerformClick();
            Assert.NotEqual("", errors.GetError(output));

            output.Text = Path.Combine(dir, "merged.exe");
            merge.PerformClick();
            Assert.NotEqual("", errors.GetError(primary));

            primary.Text = BuildAssemblies();
            merge.PerformClick();
            Assert.NotEqual("", errors.GetError(key));
            Assert.False(File.Exists(output.Text) || File.Exists(Path.Combine(dir, "merged.log")));
        }

        [Fact]
        public void CancelClosesTheWindow()
        {
            Get<Button>("buttonCancel").PerformClick();
            Assert.False(form.Visible);
        }
    }
}
