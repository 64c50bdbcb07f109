using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SDPdfEmbedder;
using ZallaFen;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Answers the windows a test opens as a user would: a WinForms timer on the test's thread
    /// hands the windows that are up (modal dialogs, or the main window), newest first, to the next step
    /// until it takes one, and
    /// closes whatever is still open after 30 seconds so that a missed step fails instead of hanging.
    /// </summary>
    internal sealed class Ui : IDisposable
    {
        private readonly Queue<Func<Form, bool>> mSteps;
        private readonly Timer mTimer = new Timer { Interval = 100 };
        private readonly Stopwatch mWatch = Stopwatch.StartNew();
        private readonly Control mAnchor;

        public Ui(params Func<Form, bool>[] steps)
        {
            mSteps = new Queue<Func<Form, bool>>(steps);
            // Mono runs a timer only on a thread that already has a window.
            mAnchor = new Control();
            mAnchor.Handle.ToString();
            mTimer.Tick += (s, e) => Next();
            mTimer.Start();
        }

        public bool Done
        {
            get { return mSteps.Count == 0; }
        }

        private void Next()
        {
            List<Form> lstForms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is WaitForm) && (f.Modal || f is frmMain)).ToList();
            if (mWatch.Elapsed.TotalSeconds > 30)
            {
                mTimer.Stop();
                lstForms.ForEach(f => f.Close());
            }
            else if (mSteps.Count > 0 && Enumerable.Reverse(lstForms).Any(f => mSteps.Peek()(f)))
            {
                mSteps.Dequeue();
            }
        }

        public void Dispose()
        {
            mTimer.Dispose();
            mAnchor.Dispose();
        }

        /// <summary>
        /// Every text a window shows: its caption, its labels, its buttons and a message box's text.
        /// </summary>
        public static string TextOf(Form f)
        {
            List<string> lstTexts = new List<string> { f.Text };
            PropertyInfo piMessage = f.GetType().GetProperty("Message", BindingFlags.Instance | BindingFlags.NonPublic);
            if (piMessage != null)
                lstTexts.Add(((SDMessageBoxArgs)piMessage.GetValue(f)).Text);
            lstTexts.AddRange(All(f).Select(c => c.Text));
            return string.Join("|", lstTexts);
        }

        public static IEnumerable<Control> All(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
        }

        /// <summary>
        /// Clicks the button with this text, after handing the window's texts to seen.
        /// </summary>
        public static Func<Form, bool> Click(string sButton, Action<string> seen = null)
        {
            return f =>
            {
                Button btn = All(f).OfType<Button>().FirstOrDefault(b => b.Text == sButton);
                if (btn == null)
                    return false;
                seen?.Invoke(TextOf(f));
                btn.PerformClick();
                return true;
            };
        }

        /// <summary>
        /// Types the files into the file dialog's name box and clicks Open.
        /// </summary>
        public static Func<Form, bool> OpenFiles(params string[] paths)
        {
            return f =>
            {
                Label lblName = All(f).OfType<Label>().FirstOrDefault(l => l.Text == "File name:");
                if (lblName == null)
                    return false;
                ComboBox cboName = All(f).OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - lblName.Top)).First();
                cboName.Text = paths.Length == 1 ? paths[0] : string.Join(" ", paths.Select(p => "\"" + p + "\""));
                return Click("Open")(f);
            };
        }

        /// <summary>
        /// Selects the folder in the folder dialog (the dialog that handles its OK button) and
        /// clicks OK.
        /// </summary>
        public static Func<Form, bool> ChooseFolder(string path)
        {
            return f =>
            {
                Button btnOK = All(f).OfType<Button>().FirstOrDefault(b => b.Text == "OK");
                if (btnOK == null || !All(f).OfType<TreeView>().Any())
                    return false;
                EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(btnOK);
                Delegate click = events[typeof(Control).GetField("ClickEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)];
                ((FolderBrowserDialog)click.GetInvocationList().First(d => d.Target is FolderBrowserDialog).Target).SelectedPath = path;
                btnOK.PerformClick();
                return true;
            };
        }

        /// <summary>
        /// Hands the main window to check, then closes it.
        /// </summary>
        public static Func<Form, bool> MainWindow(Action<frmMain> check)
        {
            return f =>
            {
                frmMain frm = f as frmMain;
                if (frm == null)
                    return false;
                check(frm);
                frm.Close();
                return true;
            };
        }

        public static T Get<T>(object o, string sName)
        {
            Type t = o as Type ?? o.GetType();
            return (T)t.GetField(sName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).GetValue(o is Type ? null : o);
        }

        public static object Call(object o, string sMethod, params object[] args)
        {
            Type t = o as Type ?? o.GetType();
            MethodInfo mi = t.GetMethod(sMethod, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return mi.Invoke(o is Type ? null : o, args);
        }
    }

    /// <summary>
    /// A folder of its own for each test, with a desktop stand-in on PATH that writes down what it
    /// is asked to open, one line each.
    /// </summary>
    internal sealed class Workspace : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "sdtest-" + Guid.NewGuid().ToString("N"));

        public Workspace()
        {
            Directory.CreateDirectory(Dir);
            string sOpener = Path.Combine(Dir, "xdg-open");
            File.WriteAllText(sOpener, "#!/bin/sh\necho \"$1\" >> \"" + Path.Combine(Dir, "opened.log") + "\"\n");
            Process.Start("chmod", "+x \"" + sOpener + "\"").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", Dir + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", sOpener);
        }

        public string this[string sName]
        {
            get { return Path.Combine(Dir, sName); }
        }

        /// <summary>
        /// What the desktop was asked to open so far (it runs on its own, so this waits a little).
        /// </summary>
        public string[] Opened()
        {
            string sLog = this["opened.log"];
            for (int i = 0; i < 50 && !(File.Exists(sLog) && File.ReadAllText(sLog).EndsWith("\n")); i++)
                System.Threading.Thread.Sleep(100);
            return File.Exists(sLog) ? File.ReadAllLines(sLog) : new string[0];
        }

        public void Dispose()
        {
            try { Directory.Delete(Dir, true); } catch { }
        }
    }
}
