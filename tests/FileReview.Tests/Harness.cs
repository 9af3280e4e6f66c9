using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FileReview.Tests
{
    // Starts the stand-ins (App.config's ports) on a fresh data file, starts Form1 as Program does,
    // and answers the dialogs that it opens as a reviewer would, keeping what they said.
    public sealed class Harness : IDisposable
    {
        /// <summary>
        /// A fresh folder per harness: it holds the version file, test.db and every folder
        /// OpenFolder writes, and Dispose deletes it.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "filereview-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One entry per modal dialog answered, as "caption: message", so tests can check what the
        /// program said.
        /// </summary>
        public readonly List<string> Said = new List<string>();
        public Form1 Form;
        readonly List<Process> standIns = new List<Process>();
        readonly List<KeyValuePair<string, Action<Form>>> replies = new List<KeyValuePair<string, Action<Form>>>();
        readonly HashSet<Form> answered = new HashSet<Form>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Harness(string version = "0.1")
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up to the folder holding stubs. TrimEnd matters because GetDirectoryName of
            // ".../bin/Debug/" gives ".../bin/Debug", while ".../bin/Debug" gives ".../bin".
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            Directory.CreateDirectory(Dir);
            File.WriteAllText(Path.Combine(Dir, "version"), version);
            StartStandIn("dotnet", $"\"{root}/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll\" 14330 \"{Dir}/test.db\"", 14330);
            StartStandIn("python3", $"-m http.server 18780 --bind 127.0.0.1 --directory \"{Dir}\"", 18780);
            On("Install FileReview db?", "Yes");
            timer.Tick += (s, e) => Answer();
            timer.Start();
        }

        void StartStandIn(string program, string arguments, int port)
        {
            standIns.Add(Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }));
            for (int i = 0; i < 200; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { Thread.Sleep(50); }
            }
            throw new TimeoutException(program + " did not start");
        }

        public void StopSqlServer() => standIns[0].Kill();
        public void StopUpdateServer() => standIns[1].Kill();

        public Form1 Start()
        {
            Form?.Dispose();
            Form = new Form1();
            // A form that closed itself while starting is not shown.
            if (!Form.IsDisposed)
                Form.Show();
            return Form;
        }

        // The first reply whose key the dialog's caption or text holds answers it; else OK, or No.
        public void On(string text, Action<Form> reply) => replies.Insert(0, new KeyValuePair<string, Action<Form>>(text, reply));
        public void On(string text, string button) => On(text, f => Press(f, button));

        void Answer()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // answered.Add comes last, so only modal, visible forms are marked; a form still
                // hidden at one tick is tried again at the next.
                if (!f.Modal || !f.Visible || !answered.Add(f))
                    continue;
                var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                string said = f.Text + ": " + text?.GetValue(f);
                Said.Add(said);
                // Newer replies sit first, so the latest match wins. Keys match as substrings:
                // "Edit project" matches the Project dialog's caption.
                var reply = replies.FirstOrDefault(r => said.Contains(r.Key)).Value;
                if (reply != null)
                    reply(f);
                else
                    Press(f, Find<Button>(f, "OK") != null ? "OK" : "No");
            }
        }

        /// <summary>
        /// Searches depth first, each child before its own children; Text is compared without
        /// &amp;, so "Save" finds the button shown as "&amp;Save".
        /// </summary>
        public static T Find<T>(Control parent, string nameOrText) where T : Control =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c as T, Find<T>(c, nameOrText) })
                .FirstOrDefault(c => c != null && (c.Name == nameOrText || c.Text.Replace("&", "") == nameOrText));

        public static void Press(Control parent, string button) => Find<Button>(parent, button).PerformClick();
        public T Get<T>(string name) where T : Control => Find<T>(Form, name);
        public void Click(string name) => Press(Form, name);

        // Writes the files into a new folder, then opens it through "Open path" and its folder dialog.
        public string OpenFolder(params string[] files)
        {
            string folder = Path.Combine(Dir, "review" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in files)
                File.WriteAllText(Path.Combine(folder, file), "select " + Path.GetFileNameWithoutExtension(file) + " from t");
            // The reply sets the form's private folder dialog to the new folder. It stays
            // registered, but a later OpenFolder inserts its own reply ahead of it.
            On("Browse For Folder", f =>
            {
                ((FolderBrowserDialog)typeof(Form1).GetField("folderPathDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form)).SelectedPath = folder;
                Press(f, "OK");
            });
            Click("btnPath");
            return folder;
        }

        public string Info => Get<TextBox>("txtInfo").Text;
        public ComboBox Project => Get<ComboBox>("cmbProject");
        public IEnumerable<string> Projects => ((DataTable)Project.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["Name"]);

        public DataTable Query(string sql)
        {
            var dt = new DataTable();
            // Reads the database directly through the connectionstring app setting, not through
            // the form.
            new SqlDataAdapter(sql, ConfigurationManager.AppSettings["connectionstring"]).Fill(dt);
            return dt;
        }

        public void Dispose()
        {
            // The timer stops first, so no dialog is answered during teardown. The processes are
            // awaited before Dir is deleted, so none still has test.db open.
            timer.Stop();
            Form?.Dispose();
            foreach (var p in standIns.Where(p => !p.HasExited))
                p.Kill();
            foreach (var p in standIns)
                p.WaitForExit();
            Directory.Delete(Dir, true);
        }
    }
}
