/*
 * Drives the SQLCeTools form under xUnit by looking up its controls by name, clicking them and
 * reading the log box. Its databases are SQLite files that MakeDb writes and Content reads back.
 * The constructor runs before every test: it clears the .sdf files beside the program and every
 * file in the temp folder, then recreates the runtime file. Dispose puts the working folder back.
 * Because tests share these folders and the process working folder, parallel runs are turned off,
 * and each test calls Open, then Choose, then clicks.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SqlCeRepairTools.Tests
{
    // Run by mono from the output folder, which is both Application.StartupPath and the working folder
    public class SQLCeToolsTests : IDisposable
    {
        // where checksys looks for the runtime; on this host one file name in the working folder
        const string Runtime = @"C:\Program Files\Microsoft SQL Server Compact Edition\v4.0\Desktop\System.Data.SqlServerCe.dll";
        /// <summary>
        /// The program folder. Auto-mode databases are made here.
        /// </summary>
        static readonly string Folder = Application.StartupPath;
        /// <summary>
        /// Created once per run. Manual-mode databases live here, and auto-mode tests make it the
        /// working folder.
        /// </summary>
        static readonly string Outside = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sqlce-tests")).FullName;
        SQLCeTools form;

        // MONO_IOMAP would turn the backslashes of a file that managed code writes into folders: libc writes the name as it is
        [DllImport("libc")] static extern int creat(string path, int mode);
        /// <summary>
        /// Used as a pair: creat makes the file, and its descriptor is closed at once, so the file
        /// stays empty.
        /// </summary>
        [DllImport("libc")] static extern int close(int fd);

        /// <summary>
        /// Recreating Runtime each time means a test that deletes it does not leave later tests
        /// without a runtime.
        /// </summary>
        public SQLCeToolsTests()
        {
            // Only .sdf files are removed from Folder, but every file is removed from Outside.
            foreach (var file in Directory.GetFiles(Folder, "*.sdf").Concat(Directory.GetFiles(Outside))) { File.Delete(file); }
            close(creat(Runtime, 420));
        }

        public void Dispose()
        {
            form?.Dispose();
            // Choose(false, ...) moves the working folder to Outside; without this the next test
            // would resolve relative paths there.
            Directory.SetCurrentDirectory(Folder);
        }

        void Open()
        {
            // Each call builds a fresh form, so its startup checks and search run again against
            // files changed since the last call.
            form?.Dispose();
            form = new SQLCeTools();
            form.Show();
        }

        /// <summary>
        /// Finds only direct children by Name; a wrong name gives null, which fails later when it
        /// is used.
        /// </summary>
        T Get<T>(string name) where T : Control => (T)form.Controls[name];

        string Log => Get<RichTextBox>("logbox").Text;

        // auto: a name beside the program, chosen while the working folder is another; manual: a full path as ВЫБРАТЬ gives it
        string Choose(bool manual, string name)
        {
            if (manual)
            {
                Get<RadioButton>("manual").PerformClick();
                Get<TextBox>("db").Text = Path.Combine(Outside, name);
            }
            else { Get<ComboBox>("searchbox").Text = name + ".sdf"; Directory.SetCurrentDirectory(Outside); }
            // For example, Choose(false, "bad") returns Folder/bad.sdf while the working folder is
            // Outside, so the form must find the name beside the program, not in the working
            // folder.
            return Path.Combine(manual ? Outside : Folder, name + ".sdf");
        }

        static void MakeDb(string path, bool corrupted)
        {
            using (var connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                // Four rows; '<r>cut' and 'junk</r>' are the two broken halves of one element.
                var sql = "CREATE TABLE FrontEntities(id INTEGER PRIMARY KEY, xml TEXT); CREATE INDEX ix ON FrontEntities(xml);" +
                    "INSERT INTO FrontEntities(xml) VALUES ('<r>a</r>'), ('<r>cut'), ('junk</r>'), ('<r>b</r>');";
                // Rewrites the stored definition of ix so it claims to index id while its entries
                // still hold xml, so integrity_check reports rows missing from ix.
                if (corrupted) { sql += "PRAGMA writable_schema = 1; UPDATE sqlite_master SET sql = 'CREATE INDEX ix ON FrontEntities(id)' WHERE name = 'ix';"; }
                new SqliteCommand(sql, connection).ExecuteNonQuery();
            }
        }

        // integrity_check's answer, then the xml of every row
        static string Content(string path)
        {
            using (var connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                // ExecuteScalar keeps only the first line, which is "ok" for a healthy file.
                var content = (string)new SqliteCommand("PRAGMA integrity_check", connection).ExecuteScalar();
                using (var reader = new SqliteCommand("SELECT xml FROM FrontEntities ORDER BY id", connection).ExecuteReader())
                {
                    // A healthy file yields "ok <r>a</r> <r>cut junk</r> <r>b</r>".
                    while (reader.Read()) { content += " " + reader.GetString(0); }
                }
                return content;
            }
        }

        [Fact]
        public void StartOpensWindowInAutoModeWithRepairsDisabled()
        {
            Open();
            Assert.Equal("SQL Compact Edition Repair Tools - IIKO Edition", form.Text);
            Assert.True(Get<RadioButton>("asearch").Checked);
            Assert.False(Get<Button>("repairs").Enabled);
            Assert.False(Get<Button>("repdel").Enabled);
        }

        [Fact]
        public void ChecksysFindsRuntimeOrDownloadsInstaller()
        {
            var installer = Path.Combine(Folder, "SSCERuntime_x86-RUS.exe");
            // Deleted first, so the later check proves nothing was fetched while the runtime
            // exists.
            File.Delete(installer);
            Open();
            Assert.Contains("SQLServerCE.dll найдена", Log);
            Assert.False(File.Exists(installer));

            // Without the runtime file, checksys takes the installer path.
            File.Delete(Runtime);
            Open();
            Assert.Contains("SQLServerCE.dll не найдена", Log);
            Assert.Contains("Ваша битность - \u044586", Log);
            // Waits up to 100 × 100 ms, pumping the message loop between checks, for the installer
            // file to appear.
            for (int i = 0; i < 100 && !File.Exists(installer); i++) { Application.DoEvents(); Thread.Sleep(100); }
            Assert.True(File.Exists(installer));
            File.Delete(installer);
        }

        [Fact]
        public void SearchListsSdfFilesBesideProgram()
        {
            Open();
            // The constructor emptied Folder of .sdf files, so the first search finds none.
            Assert.Contains("Подходящие файлы не найдены", Log);

            MakeDb(Path.Combine(Folder, "a.sdf"), false);
            MakeDb(Path.Combine(Folder, "b.sdf"), false);
            Open();
            Assert.Contains("[ADD_DB] a.sdf добавлен", Log);
            Assert.Contains("[ADD_DB] b.sdf добавлен", Log);
            MakeDb(Path.Combine(Folder, "c.sdf"), false);
            // c.sdf appears only after a new search, not from the one run at startup.
            Get<Button>("search").PerformClick();
            // Sorted so the test does not rely on the list's order.
            Assert.Equal(new[] { "a.sdf", "b.sdf", "c.sdf" }, Get<ComboBox>("searchbox").Items.Cast<string>().OrderBy(n => n));
        }

        [Fact]
        public void ModeSwitchEnablesOnlyItsOwnControls()
        {
            Open();
            Get<RadioButton>("manual").PerformClick();
            // Each value matches the name at the same position.
            Assert.Equal(new[] { true, true, true, false, false }, new[] { "db", "dbform", "selectfile", "searchbox", "search" }.Select(n => Get<Control>(n).Enabled));
            Get<RadioButton>("asearch").PerformClick();
            Assert.Equal(new[] { false, false, false, true, true }, new[] { "db", "dbform", "selectfile", "searchbox", "search" }.Select(n => Get<Control>(n).Enabled));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void VerifyReportsHealthyCorruptedAndMissing(bool manual)
        {
            MakeDb(Path.Combine(manual ? Outside : Folder, "good.sdf"), false);
            MakeDb(Path.Combine(manual ? Outside : Folder, "bad.sdf"), true);
            Open();
            Choose(manual, "good");
            Get<Button>("verify").PerformClick();
            Assert.Contains("good.sdf ИСПРАВНА!", Log);
            // integrity_check's own answer appears on a line of its own.
            Assert.Contains("\nok", Log);
            Assert.False(Get<Button>("repairs").Enabled);

            Choose(manual, "bad");
            Get<Button>("verify").PerformClick();
            Assert.Contains("НЕИСПРАВНА!", Log);
            Assert.Contains("row 1 missing from index ix", Log);
            Assert.True(Get<Button>("repairs").Enabled);

            // none.sdf is never created.
            Choose(manual, "none");
            Get<Button>("verify").PerformClick();
            Assert.EndsWith("none.sdf NOT FOUND!", Log);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RepairRecoveryRepairsAndClearsBrokenRows(bool manual)
        {
            Open();
            var path = Choose(manual, "bad");
            // Made after Choose because the path depends on the mode.
            MakeDb(path, true);
            Get<Button>("verify").PerformClick();
            Get<Button>("repairs").PerformClick();
            Assert.Contains("ok\n\nУдаление неконсистентных записей выполнено!", Log);
            // Only the two well-formed rows remain.
            Assert.Equal("ok <r>a</r> <r>b</r>", Content(path));

            // rows that break a CHECK constraint stay after Repair Recovery
            File.Delete(path);
            using (var connection = new SqliteConnection("Data Source=" + path))
            {
                connection.Open();
                // ignore_check_constraints lets a row that breaks the CHECK be inserted into a new
                // table at the same path.
                new SqliteCommand("PRAGMA ignore_check_constraints = 1; CREATE TABLE FrontEntities(xml TEXT CHECK(xml LIKE '<r%')); INSERT INTO FrontEntities VALUES ('junk</r>');", connection).ExecuteNonQuery();
            }
            // No Verify first: repairs is still enabled from the earlier run.
            Get<Button>("repairs").PerformClick();
            Assert.Contains("bad.sdf НЕИСПРАВНА!", Log);
            Assert.True(Get<Button>("repdel").Enabled);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RepairDeleteRepairsAndClearsBrokenRows(bool manual)
        {
            Open();
            var path = Choose(manual, "bad");
            MakeDb(path, true);
            // Manual mode calls Repadelete and auto mode calls Repdelete, directly rather than
            // through a button.
            if (manual) { form.Repadelete(); } else { form.Repdelete(); }
            Assert.Contains("bad.sdf восстановлена", Log);
            Assert.Equal("ok <r>a</r> <r>b</r>", Content(path));
        }

        [Fact]
        public void RepairDeleteLeavesHealthyDatabase()
        {
            Open();
            var path = Choose(false, "good");
            MakeDb(path, false);
            form.Repdelete();
            Assert.Contains("good.sdf исправна!", Log);
            // A healthy file keeps all four rows, broken halves included.
            Assert.Equal("ok <r>a</r> <r>cut junk</r> <r>b</r>", Content(path));
        }
    }
}
