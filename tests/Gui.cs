/*
 * Base for GUI tests: each test instance gets its own new temporary folder and a shown MainForm,
 * and Dispose releases both. Get and Raise use reflection to read MainForm's private fields and
 * call protected On... methods, so field names here must match MainForm exactly. CloseDialogs runs
 * a timer that closes every other window while a blocking action runs and records what those
 * windows showed; Merge builds on it. BuildAssemblies compiles a small two-assembly program into
 * the folder so that FillMerge can set up a real merge. Tests run one at a time because
 * Application.OpenForms is shared by the whole process.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gilma.Tests
{
    /// <summary>
    /// Opens MainForm as Program.Main does, reaches its private controls and raises their events.
    /// </summary>
    public abstract class Gui : IDisposable
    {
        /// <summary>
        /// A random folder name under the temp path keeps each test's files apart; Dispose deletes
        /// it with all its contents.
        /// </summary>
        protected readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        protected readonly MainForm form = new MainForm();

        protected Gui()
        {
            // Showing the form creates its window and adds it to Application.OpenForms, as it
            // would be when the program runs.
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            Directory.Delete(dir, true);
        }

        protected T Get<T>(string field)
        {
            // A misspelled name makes GetField return null, so GetValue throws; a wrong T makes
            // the cast throw.
            return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        protected static void Raise(object target, string method, EventArgs e)
        {
            // Calling the protected On... method raises the event as user input would, with no
            // message loop and no real dialog needed.
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
        }

        protected static void Drop(Control target, params string[] files)
        {
            // The data carries the paths in FileDrop format, so the handler reads them as a drop
            // of files; allowed effect and effect are both Copy.
            Raise(target, "OnDragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>
        /// Runs action, closing each other window it opens; returns those windows' title and text.
        /// </summary>
        protected static List<string> CloseDialogs(Action action)
        {
            List<string> seen = new List<string>();
            // A Windows Forms timer ticks on the UI thread only while messages are pumped. A modal
            // window pumps them, so the tick can close a window that action is still waiting on.
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    // Copied first because closing a form removes it from OpenForms, which would
                    // break the loop over the live collection.
                    foreach (Form open in new List<Form>(Application.OpenForms.Cast<Form>()))
                    {
                        if (open is MainForm == false)
                        {
                            // Title, then the text of each direct child control, all joined with
                            // \n; tests rely on this layout when they search for "\nError ...".
                            // Text in nested controls is not included.
                            seen.Add(open.Text + "\n" + string.Join("\n", open.Controls.Cast<Control>().Select(c => c.Text)));
                            open.Close();
                        }
                    }
                };
                timer.Start();
                // Once action returns, the using block disposes the timer and nothing else is
                // closed; if action opened no window, the list is empty.
                action();
            }
            return seen;
        }

        /// <summary>
        /// Fills the form for a merge of app.exe and lib.dll into merged.exe, with signing off.
        /// </summary>
        protected string FillMerge()
        {
            string output = Path.Combine(dir, "merged.exe");
            Get<TextBox>("textBoxOutputFilename").Text = output;
            // BuildAssemblies also writes lib.dll, so the path added to the list below exists.
            Get<TextBox>("textBoxPrimaryAssembly").Text = BuildAssemblies();
            Get<ListBox>("listBoxOtherAssembies").Items.Add(Path.Combine(dir, "lib.dll"));
            // With signing on, an empty key box stops the merge, as the validation test shows.
            Get<CheckBox>("strongKeyCheckBox").Checked = false;
            return output;
        }

        /// <summary>
        /// Clicks Merge and returns the one window that the merge shows.
        /// </summary>
        protected string Merge()
        {
            // Fails if the click opens no window or more than one.
            return Assert.Single(CloseDialogs(() => Get<Button>("buttonMerge").PerformClick()));
        }

        /// <summary>
        /// Compiles lib.dll (type Lib.Helper) and app.exe, which calls it; returns app.exe's path.
        /// </summary>
        protected string BuildAssemblies()
        {
            string lib = Path.Combine(dir, "lib.dll"), app = Path.Combine(dir, "app.exe");
            // lib.dll is built first because app.exe is compiled against it.
            Compile(lib, "namespace Lib { public class Helper { public static int Answer() { return 42; } } }");
            Compile(app, "class App { static int Main() { return Lib.Helper.Answer(); } }", lib);
            return app;
        }

        private static void Compile(string output, string source, params string[] references)
        {
            // Only names ending in .exe become executables; anything else is compiled as a
            // library. Debug information also writes a .pdb next to each output.
            CompilerParameters options = new CompilerParameters(references, output) { GenerateExecutable = output.EndsWith(".exe"), IncludeDebugInformation = true };
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
            // CompilerResults.Errors also holds warnings, so a warning fails the build too.
            Assert.Empty(results.Errors);
        }
    }
}
