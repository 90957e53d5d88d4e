/*
 * Runs a single Windows Forms window that checks, repairs and cleans SQL Server Compact .sdf
 * database files, writing every result to logbox. On start it lists the .sdf files beside the
 * executable and looks for the SQL Server Compact 4.0 desktop DLL, downloading or launching a
 * runtime installer that matches the system when the DLL is missing. The user picks a database
 * either from that list (auto mode) or as a path plus an extension (manual mode), and the asearch
 * radio button decides which method of each pair runs. Buttons unlock in sequence: a failed verify
 * enables Repair Recovery (and, in auto mode, Repair Delete), and a failed recovery enables Repair
 * Delete. A successful recovery, or a delete repair, ends with ClearCorruptedData removing
 * malformed rows.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Diagnostics;

namespace SqlCeRepairTools
{
    public class SQLCeTools : Form
    {
        /// <summary>
        /// Manual mode path without the extension, e.g. "C:\data\front"; the methods always append
        /// dbform.Text to it to get the database file.
        /// </summary>
        private TextBox db;
        private Button verify;
        /// <summary>
        /// Extension used in manual mode, preset to ".sdf" in InitializeComponent.
        /// </summary>
        private ComboBox dbform;
        private RichTextBox logbox;
        /// <summary>
        /// Starts disabled and is enabled only by a failed verification.
        /// </summary>
        private Button repairs;
        private RadioButton asearch;
        private RadioButton manual;
        /// <summary>
        /// Holds bare .sdf file names found in Application.StartupPath; auto-mode methods prefix
        /// that folder to the selected name.
        /// </summary>
        private ComboBox searchbox;
        private Button search;
        /// <summary>
        /// Starts disabled; enabled by a failed recovery repair, or by a failed auto-mode
        /// verification.
        /// </summary>
        private Button repdel;
        private ToolTip toolTip1;
        private Button selectfile;
        /// <summary>
        /// Container that owns toolTip1 so the Dispose override can release it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SQLCeTools()
        {
            // Must run first, because Loadparm and checksys touch controls that only exist once
            // InitializeComponent has created them.
            InitializeComponent();
            Loadparm();

            checksys();
        }
        public void Loadparm() 
        { 
            // Checking asearch raises Asearch_CheckedChanged, which sets auto-mode control states.
            // Autosearch then fills searchbox, so its results are logged before the system check
            // messages.
            asearch.Checked = true; Autosearch();
            
            manual.Checked = false;

            db.Enabled = false;
            dbform.Enabled = false;
            search.Enabled = true; 
            repairs.Enabled = false; 
            repdel.Enabled = false;
        
        }
        /// <summary>
        /// Only the presence of the 4.0 desktop DLL at a fixed Program Files path decides whether
        /// the runtime is present. When it is missing, the existence of SysWOW64 is taken to mean
        /// 64-bit Windows and selects the x64 or x86 installer. The installer is downloaded if
        /// absent beside the executable; otherwise it is launched.
        /// </summary>
        public void checksys() 
        {
            logbox.AppendText("Проверяем систему на наличие необходимых сборок... \n");
            if (File.Exists(@"C:\Program Files\Microsoft SQL Server Compact Edition\v4.0\Desktop\System.Data.SqlServerCe.dll")) 
            {
                logbox.AppendText("SQLServerCE.dll найдена, установка дополнительных элементов не требуется... \n");
            }
            if (!File.Exists(@"C:\Program Files\Microsoft SQL Server Compact Edition\v4.0\Desktop\System.Data.SqlServerCe.dll"))
            {
                logbox.AppendText("SQLServerCE.dll не найдена, требуется установка компонента SQL_SERVER_COMPACT под битность вашей системы \n");

                //Проверка наличия системы и скачивание установщика х64
                if (Directory.Exists(@"C:\windows\SysWOW64")) 
                {
                    if (!File.Exists(Application.StartupPath + "\\SSCERuntime_x64-RUS.exe"))
                    {
                        download64();
                    }
                    else 
                    {
                        install64();
                    }                
                }

                if (!Directory.Exists(@"C:\windows\SysWOW64"))
                {
                    if (!File.Exists(Application.StartupPath + "\\SSCERuntime_x86-RUS.exe"))
                    {
                        download86();
                    }
                    else
                    {
                        install86();
                    }                
                }

            }
            
        }

        public void download64() 
        {
            logbox.AppendText("Ваша битность - х64 \n");
            // The download runs asynchronously, so the constructor returns at once. When it
            // finishes, Completed launches the installer.
            WebClient webClient = new WebClient();
            webClient.DownloadFileCompleted += Completed;
            webClient.DownloadProgressChanged += ProgressChanged;
            // The file name is appended directly to the configured DownloadUrl, so that setting
            // must end with a separator.
            webClient.DownloadFileAsync(new Uri(Properties.Settings.Default.DownloadUrl + "SSCERuntime_x64-RUS.exe"), Application.StartupPath + "\\SSCERuntime_x64-RUS.exe");

        }
        public void download86() 
        {
            logbox.AppendText("Ваша битность - х86 \n");
            WebClient webClient = new WebClient();
            webClient.DownloadFileCompleted += Completed;
            webClient.DownloadProgressChanged += ProgressChanged;
            webClient.DownloadFileAsync(new Uri(Properties.Settings.Default.DownloadUrl + "SSCERuntime_x86-RUS.exe"), Application.StartupPath + "\\SSCERuntime_x86-RUS.exe");
        }

        public void install64() 
        {
            logbox.AppendText("Устанавливаем SSCERuntime_x64-RUS.exe \n После установки SQL Server Compact можно продолжать работу с SQLCE RepairTools \n");
             Process.Start(Application.StartupPath + "\\SSCERuntime_x64-RUS.exe");
        }
        public void install86()
        {
            logbox.AppendText("Устанавливаем SSCERuntime_x86-RUS.exe \n После установки SQL Server Compact можно продолжать работу с SQLCE RepairTools \n");
             Process.Start(Application.StartupPath + "\\SSCERuntime_x86-RUS.exe");
        }


        /// <summary>
        /// Each progress event appends a new line with the cumulative byte count, so one download
        /// can add many lines.
        /// </summary>
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {            
            logbox.AppendText("Загружено байт: "+ e.BytesReceived.ToString() +"\n");
        }
        /// <summary>
        /// On failure only the error message is logged and nothing is launched. On success, the
        /// same SysWOW64 test used in checksys picks which downloaded installer to start.
        /// </summary>
        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            { 
                logbox.AppendText("[ERROR]>>  " + e.Error.Message);
            }
            else
            {
                logbox.AppendText("Скачивание завершено! \n Установите SQL Compact и дождитесь окончания установки... \n");
                if (Directory.Exists(@"C:\Windows\SySWOW64"))
                {
                    Process.Start(Application.StartupPath + "\\SSCERuntime_x64-RUS.exe");
                }
                if (!Directory.Exists(@"C:\Windows\SySWOW64"))
                {                   
                    Process.Start(Application.StartupPath + "\\SSCERuntime_x86-RUS.exe");                  
                }
            }
        }

        /// <summary>
        /// Manual-mode verification. With db "C:\data\front" and dbform ".sdf", it verifies
        /// "C:\data\front.sdf" and then shows "C:\data\front.log", the log file the code reads
        /// after verification.
        /// </summary>
        public void Verif()
        {
            if (File.Exists(db.Text + dbform.Text))
            {
                // The old log is removed first, so the text shown afterwards belongs to this run.
                // File.Delete does not throw when the file is absent.
                File.Delete(db.Text + ".log");
                logbox.Text = "";
                SqlCeEngine engine = new SqlCeEngine("Data source = " + db.Text + dbform.Text);
                bool result = engine.Verify();
                // The two branches are exclusive. A failure unlocks Repair Recovery and a pass
                // locks it again; both dispose the engine.
                if (!result)
                {
                    logbox.AppendText("Проверяем БД: " + db.Text + dbform.Text + "\nБаза данных НЕИСПРАВНА! требуется восстановление, выберите REPAIR RECOVERY в главном окне программы.\n\n");
                    logbox.AppendText(File.ReadAllText(db.Text + ".log"));
                    repairs.Enabled = true;
                    engine.Dispose();
                }
                if (result)
                {
                    logbox.AppendText("База данных " + db.Text + dbform.Text + " ИСПРАВНА! \n\n");
                    logbox.AppendText(File.ReadAllText(db.Text + ".log"));
                    repairs.Enabled = false;
                    engine.Dispose();
                }
            }
            // Existence is checked again here rather than through an else, so the not-found
            // message replaces the whole log.
            if (!File.Exists(db.Text + dbform.Text))
            {
                logbox.Text = "DB " + db.Text + dbform.Text + " NOT FOUND!";
            }
        }
        /// <summary>
        /// Runs a RecoverCorruptedRows repair, then verifies the result. If the database still
        /// fails, Repair Delete is unlocked. If it passes, Repair Delete is locked and
        /// ClearCorruptedData runs through a new connection after the engine is disposed.
        /// </summary>
        public void Repa()
        {
            if (File.Exists(db.Text + dbform.Text))
            {
                File.Delete(db.Text + ".log");
                logbox.Text = "";
                SqlCeEngine engine = new SqlCeEngine("Data source = " + db.Text + dbform.Text);
                engine.Repair(null, RepairOption.RecoverCorruptedRows);
                bool result = engine.Verify();
                if (!result)
                {
                    logbox.Text = "База данных" + db.Text + dbform.Text + " НЕИСПРАВНА! \n" + "Используйте Repair Delete для восстановления работы БД\n\n";
                    logbox.AppendText(File.ReadAllText(db.Text + ".log"));
                    engine.Dispose();
                    repdel.Enabled = true;
                }
                if (result)
                {
                    logbox.AppendText("База данных " + db.Text + dbform.Text + " исправна! \n");
                    logbox.AppendText(File.ReadAllText(db.Text + ".log"));
                    engine.Dispose(); repdel.Enabled = false;
                    ClearCorruptedData();
                }
             }
            if (!File.Exists(db.Text + dbform.Text))
            {
                logbox.Text = "DB " + db.Text + dbform.Text + " NOT FOUND!";
            }
        }
        /// <summary>
        /// Auto-mode counterpart of Repa, working on the selected file in the startup folder.
        /// </summary>
        public void Autorep()
        {
            if (File.Exists(Application.StartupPath + "\\" + searchbox.Text))
            {
                // The log name comes from replacing ".sdf" in the selected name, e.g. "front.sdf"
                // becomes "front.log", both in Application.StartupPath.
                string logfile = searchbox.Text.Replace(".sdf", ".log"); File.Delete(Application.StartupPath + "\\" + logfile); logbox.Text = "";
                SqlCeEngine Autoengine = new SqlCeEngine("Data source = " + Application.StartupPath + "\\" + searchbox.Text);
                Autoengine.Repair(null, RepairOption.RecoverCorruptedRows);
                bool Autoresult = Autoengine.Verify();
                if (!Autoresult)
                {
                    logbox.Text = "База данных" + searchbox.Text + " НЕИСПРАВНА! \n" + "Используйте Repair Delete для восстановления работы БД\n\n";
                    logbox.AppendText(File.ReadAllText(Application.StartupPath + "\\" + logfile));
                    Autoengine.Dispose();
                    repdel.Enabled = true;
                }
                if (Autoresult)
                {
                    logbox.AppendText("База данных " + searchbox.Text + " ВОССТАНОВЛЕНА! \n");
                    logbox.AppendText(File.ReadAllText(Application.StartupPath + "\\" + logfile));
                    Autoengine.Dispose(); repdel.Enabled = false;
                    ClearCorruptedData();
                }
            }
            else { logbox.Text = "DB " + searchbox.Text + " NOT FOUND!"; }
        }
        /// <summary>
        /// Auto-mode counterpart of Verif. A failure here unlocks both repair buttons, so the user
        /// may go straight to Repair Delete.
        /// </summary>
        public void Autoverif()
        {
            if (File.Exists(Application.StartupPath + "\\" + searchbox.Text))
            {
                string logfile = searchbox.Text.Replace(".sdf", ".log"); File.Delete(Application.StartupPath + "\\" + logfile); logbox.Text = "";
                SqlCeEngine Autoengine = new SqlCeEngine("Data source = " + Application.StartupPath + "\\" + searchbox.Text);
                bool Autoresult = Autoengine.Verify();
                if (!Autoresult)
                {
                    logbox.AppendText("База данных " + searchbox.Text + " НЕИСПРАВНА! " + "требуется восстановление, выберите REPAIR RECOVERY в главном окне программы. \n\n");
                    logbox.AppendText(File.ReadAllText(Application.StartupPath + "\\" + logfile));
                    repairs.Enabled = true; repdel.Enabled = true;
                    Autoengine.Dispose();
                }
                if (Autoresult)
                {
                    logbox.AppendText("База данных " + searchbox.Text + " ИСПРАВНА! " + "Восстановление не требуется \n\n");
                    logbox.AppendText(File.ReadAllText(Application.StartupPath + "\\" + logfile));
                    repairs.Enabled = false; repdel.Enabled = false;
                    Autoengine.Dispose();
                }
            }
            else { logbox.Text = "DB " + searchbox.Text + " NOT FOUND!"; }
        }
        /// <summary>
        /// The asearch radio button selects which path source is used: the file selected in
        /// searchbox or the db and dbform fields.
        /// </summary>
        private void Verify_Click(object sender, EventArgs e)
        {
            //Проверка
            if (asearch.Checked) { Autoverif(); } else { Verif(); }
        }
        private void Repairs_Click(object sender, EventArgs e)
        {
            //Восстановление
            if (asearch.Checked) { Autorep(); } else { Repa(); }
        }



        /// <summary>
        /// Adds every *.sdf file in the startup folder to searchbox without clearing it first. It
        /// is only called once, from Loadparm; Search_Click clears the list before its own scan.
        /// </summary>
        public void Autosearch()
        {
            DirectoryInfo directory = new DirectoryInfo(Application.StartupPath);
            
            //поиск по выбранной папке определённого типа файлов
            foreach (var file in directory.GetFiles("*.sdf"))
            {
                //Начало цикла
                searchbox.Items.Add(file.Name);
                logbox.AppendText("[ADD_DB] " + file.Name + " добавлен и доступен для выбора \n");
                //Конец цикла
            }
            if (searchbox.Items.Count == 0) { logbox.AppendText("Подходящие файлы не найдены. Убедитесь, что рядом с программой имеются файлы БД с расширением .sdf \n\n"); }
        }

        /// <summary>
        /// Rebuilds the list from scratch, so files removed from the folder since the last scan
        /// disappear from the list.
        /// </summary>
        private void Search_Click(object sender, EventArgs e)
        {
            searchbox.Items.Clear();
            
            logbox.Text = "Обновляем список БД... \n";
            DirectoryInfo directory = new DirectoryInfo(Application.StartupPath);

            //поиск по выбранной папке определённого типа файлов
            foreach (var file in directory.GetFiles("*.sdf"))
            {
                //Начало цикла
                searchbox.Items.Add(file.Name);
                logbox.AppendText("[ADD_DB] " + file.Name + " добавлен и доступен для выбора \n");
                //Конец цикла

            }
            if (searchbox.Items.Count == 0) { logbox.AppendText("Подходящие файлы не найдены. Убедитесь, что рядом с программой имеются файлы БД с расширением .sdf \n\n"); }

        }

        /// <summary>
        /// Only acts when manual becomes checked, switching the enabled state of every control to
        /// manual entry. The matching changes for auto mode live in Asearch_CheckedChanged.
        /// </summary>
        private void Manual_CheckedChanged(object sender, EventArgs e)
        {
            if (manual.Checked) 
            {
                asearch.Checked = false;
                searchbox.Enabled = false;
                db.Enabled = true;
                dbform.Enabled = true;
                search.Enabled = false;
                selectfile.Enabled = true;
            }
        }
        
        private void Asearch_CheckedChanged(object sender, EventArgs e)
        {
            if (asearch.Checked) 
            {
                selectfile.Enabled = false;
                manual.Checked = false;
                searchbox.Enabled = true;
                db.Enabled = false;
                dbform.Enabled = false;
                search.Enabled = true;
            }
        }

        private void SQLCeTools_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Ends the message loop that Application.Run started in Main, so closing this window exits
        /// the program.
        /// </summary>
        private void SQLCeTools_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.ExitThread();
        }

        /// <summary>
        /// Auto-mode delete repair. It verifies first and does nothing more if the database passes.
        /// Otherwise it runs a DeleteCorruptedRows repair and then ClearCorruptedData. The log
        /// message is written before the repair runs.
        /// </summary>
        public void Repdelete()
        {
            if (File.Exists(Application.StartupPath + "\\" + searchbox.Text))
            {

                // The name deleted here is the full file name plus ".log", e.g. "front.sdf.log".
                File.Delete(Application.StartupPath + "\\" + searchbox.Text + ".log");
                logbox.Text = "";
                SqlCeEngine Autoengine = new SqlCeEngine("Data source = " + Application.StartupPath + "\\" + searchbox.Text);
                bool Autoresult = Autoengine.Verify();
                if (Autoresult)
                {
                    logbox.AppendText("База данных " + searchbox.Text + " исправна! \n");
                    Autoengine.Dispose();
                }
                if (!Autoresult)
                {

                    logbox.Text = "База данных " + searchbox.Text + " восстановлена \n";
                    Autoengine.Repair(null, RepairOption.DeleteCorruptedRows);
                    Autoengine.Dispose();
                    ClearCorruptedData(); //Удаление записей потерявших консистентность
                }
            }
            else { logbox.Text = "DB " + searchbox.Text + " NOT FOUND!"; }
        }






        /// <summary>
        /// Manual-mode counterpart of Repdelete, using the db plus dbform path and the log file at
        /// db.Text plus ".log".
        /// </summary>
        public void Repadelete()
        {
            if (File.Exists(db.Text + dbform.Text))
            {
                File.Delete(db.Text + ".log");
                logbox.Text = "";
                SqlCeEngine engine = new SqlCeEngine("Data source = " + db.Text + dbform.Text);
                bool result = engine.Verify();
                if (result)
                {
                    logbox.AppendText("База данных " + db.Text + dbform.Text + " исправна! \n");
                    engine.Dispose();
                }    
                if (!result)
                {

                    logbox.Text = "База данных " + db.Text + dbform.Text + " восстановлена \n";
                    engine.Repair(null, RepairOption.DeleteCorruptedRows);
                    engine.Dispose();
                    ClearCorruptedData(); //Удаление записей потерявших консистентность
                }
            }
            if (!File.Exists(db.Text + dbform.Text))
            {
                logbox.Text = "DB " + db.Text + dbform.Text + " NOT FOUND!";
            }
        }

        private void Repdel_Click(object sender, EventArgs e)
        {
            //Выбор способа запуска восстановления
            if (asearch.Checked) { Repdelete(); } else { Repadelete(); } 
        }

        private void Repdel_MouseMove(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Stores the chosen path without ".sdf" because the manual-mode methods add dbform.Text
        /// back. For example, "C:\data\front.sdf" becomes "C:\data\front". If the dialog is
        /// cancelled, FileName is empty and db is cleared.
        /// </summary>
        private void selectfile_Click(object sender, EventArgs e)
        {
             OpenFileDialog resultLoader = new OpenFileDialog();
            resultLoader.Filter = "SQL CE DB (*.sdf)|*.sdf";
            resultLoader.ShowDialog();
            string dbName = resultLoader.FileName;
            dbName = dbName.Replace(".sdf", "");
            db.Text = dbName;
        }

        /// <summary>
        /// Opens whichever database the current mode points to and deletes FrontEntities rows whose
        /// xml does not both start with "&lt;r" and end with "/r&gt;". For example, "&lt;r
        /// a='1'/r&gt;" is kept, while a truncated "&lt;r a='1'" is removed. If neither radio
        /// button is checked, nothing runs.
        /// </summary>
        public void ClearCorruptedData()
        {
            //Выбор базы
            if (manual.Checked) 
            {
                //База через ручной ввод
                //Подключение
                SqlCeConnection connection = new SqlCeConnection("Data source = " + db.Text + dbform.Text);
                connection.Open();
                //Запрос на удаление
                string cmdstring = "DELETE FROM[FrontEntities] WHERE xml NOT LIKE '<r%' OR xml NOT LIKE '%/r>'";
                SqlCeCommand cmd1 = new SqlCeCommand(cmdstring, connection);
                cmd1.ExecuteNonQuery();
                //Визуализация
                logbox.AppendText("\nУдаление неконсистентных записей выполнено!");
                //Отключение
                connection.Close();
            }
            if (asearch.Checked)
            {
                //База через выбор
                //Подключение
                SqlCeConnection connection = new SqlCeConnection("Data source = " + Application.StartupPath + "\\" + searchbox.Text);
                connection.Open();
                //Запрос на удаление
                string cmdstring = "DELETE FROM[FrontEntities] WHERE xml NOT LIKE '<r%' OR xml NOT LIKE '%/r>'";
                SqlCeCommand cmd1 = new SqlCeCommand(cmdstring, connection);
                cmd1.ExecuteNonQuery();
                //Визуализация
                logbox.AppendText("\nУдаление неконсистентных записей выполнено!");
                //Отключение
                connection.Close();
            }
        }











        #region Designer 

        /// <summary> 
        /// Clean up any resources being used. 
        /// </summary> 
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param> 
        protected override void Dispose(bool disposing)
        { if (disposing && (components != null)) { components.Dispose(); } base.Dispose(disposing); }
        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor. 
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SQLCeTools));
            this.db = new System.Windows.Forms.TextBox();
            this.verify = new System.Windows.Forms.Button();
            this.dbform = new System.Windows.Forms.ComboBox();
            this.logbox = new System.Windows.Forms.RichTextBox();
            this.repairs = new System.Windows.Forms.Button();
            this.asearch = new System.Windows.Forms.RadioButton();
            this.manual = new System.Windows.Forms.RadioButton();
            this.searchbox = new System.Windows.Forms.ComboBox();
            this.search = new System.Windows.Forms.Button();
            this.repdel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.selectfile = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // db
            // 
            this.db.Location = new System.Drawing.Point(15, 99);
            this.db.Name = "db";
            this.db.Size = new System.Drawing.Size(198, 20);
            this.db.TabIndex = 0;
            // 
            // verify
            // 
            this.verify.Location = new System.Drawing.Point(354, 38);
            this.verify.Name = "verify";
            this.verify.Size = new System.Drawing.Size(114, 23);
            this.verify.TabIndex = 2;
            this.verify.Text = "Verify";
            this.toolTip1.SetToolTip(this.verify, "Проверка целостности базы");
            this.verify.UseVisualStyleBackColor = true;
            this.verify.Click += new System.EventHandler(this.Verify_Click);
            // 
            // dbform
            // 
            this.dbform.FormattingEnabled = true;
            this.dbform.Items.AddRange(new object[] {
            ".sdf"});
            this.dbform.Location = new System.Drawing.Point(219, 98);
            this.dbform.Name = "dbform";
            this.dbform.Size = new System.Drawing.Size(48, 21);
            this.dbform.TabIndex = 3;
            this.dbform.Text = ".sdf";
            // 
            // logbox
            // 
            this.logbox.Location = new System.Drawing.Point(15, 125);
            this.logbox.Name = "logbox";
            this.logbox.Size = new System.Drawing.Size(453, 146);
            this.logbox.TabIndex = 4;
            this.logbox.Text = "";
            // 
            // repairs
            // 
            this.repairs.Location = new System.Drawing.Point(354, 67);
            this.repairs.Name = "repairs";
            this.repairs.Size = new System.Drawing.Size(114, 23);
            this.repairs.TabIndex = 5;
            this.repairs.Text = "Repair Recovery";
            this.toolTip1.SetToolTip(this.repairs, "Восстановление без потери данных");
            this.repairs.UseVisualStyleBackColor = true;
            this.repairs.Click += new System.EventHandler(this.Repairs_Click);
            // 
            // asearch
            // 
            this.asearch.AutoSize = true;
            this.asearch.Location = new System.Drawing.Point(15, 17);
            this.asearch.Name = "asearch";
            this.asearch.Size = new System.Drawing.Size(98, 17);
            this.asearch.TabIndex = 6;
            this.asearch.TabStop = true;
            this.asearch.Text = "Автопоиск БД";
            this.toolTip1.SetToolTip(this.asearch, "Выполняет поиск баз в папке откуда запустили ПО SQLCE Repair Tools");
            this.asearch.UseVisualStyleBackColor = true;
            this.asearch.CheckedChanged += new System.EventHandler(this.Asearch_CheckedChanged);
            // 
            // manual
            // 
            this.manual.AutoSize = true;
            this.manual.Location = new System.Drawing.Point(15, 80);
            this.manual.Name = "manual";
            this.manual.Size = new System.Drawing.Size(146, 17);
            this.manual.TabIndex = 7;
            this.manual.TabStop = true;
            this.manual.Text = "Ручной ввод пути до БД";
            this.toolTip1.SetToolTip(this.manual, "Можно указать путь до БД вручную или воспользоваться кнопкой \"Выбрать\" для выбор" +
        "а базы");
            this.manual.UseVisualStyleBackColor = true;
            this.manual.CheckedChanged += new System.EventHandler(this.Manual_CheckedChanged);
            // 
            // searchbox
            // 
            this.searchbox.FormattingEnabled = true;
            this.searchbox.Location = new System.Drawing.Point(15, 40);
            this.searchbox.Name = "searchbox";
            this.searchbox.Size = new System.Drawing.Size(252, 21);
            this.searchbox.TabIndex = 8;
            // 
            // search
            // 
            this.search.Location = new System.Drawing.Point(273, 38);
            this.search.Name = "search";
            this.search.Size = new System.Drawing.Size(75, 23);
            this.search.TabIndex = 9;
            this.search.Text = "ПОИСК";
            this.toolTip1.SetToolTip(this.search, "Обновление списка БД");
            this.search.UseVisualStyleBackColor = true;
            this.search.Click += new System.EventHandler(this.Search_Click);
            // 
            // repdel
            // 
            this.repdel.Location = new System.Drawing.Point(354, 96);
            this.repdel.Name = "repdel";
            this.repdel.Size = new System.Drawing.Size(114, 23);
            this.repdel.TabIndex = 10;
            this.repdel.Text = "Repair Delete";
            this.toolTip1.SetToolTip(this.repdel, "Восстановление с потерей данных");
            this.repdel.UseVisualStyleBackColor = true;
            this.repdel.Click += new System.EventHandler(this.Repdel_Click);
            this.repdel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Repdel_MouseMove);
            // 
            // selectfile
            // 
            this.selectfile.Location = new System.Drawing.Point(273, 96);
            this.selectfile.Name = "selectfile";
            this.selectfile.Size = new System.Drawing.Size(75, 23);
            this.selectfile.TabIndex = 12;
            this.selectfile.Text = "ВЫБРАТЬ";
            this.toolTip1.SetToolTip(this.selectfile, "Обновление списка БД");
            this.selectfile.UseVisualStyleBackColor = true;
            this.selectfile.Click += new System.EventHandler(this.selectfile_Click);
            // 
            // SQLCeTools
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 283);
            this.Controls.Add(this.selectfile);
            this.Controls.Add(this.repdel);
            this.Controls.Add(this.search);
            this.Controls.Add(this.searchbox);
            this.Controls.Add(this.manual);
            this.Controls.Add(this.asearch);
            this.Controls.Add(this.repairs);
            this.Controls.Add(this.logbox);
            this.Controls.Add(this.dbform);
            this.Controls.Add(this.verify);
            this.Controls.Add(this.db);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SQLCeTools";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SQL Compact Edition Repair Tools - IIKO Edition";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SQLCeTools_FormClosed);
            this.Load += new System.EventHandler(this.SQLCeTools_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion








        #endregion 
    }
    /// <summary>
    /// Entry point class that starts the message loop with the repair window.
    /// </summary>
    internal static class Program
    {
        /// <summary> 
        /// The main entry point for the application. 
        /// </summary> 
        [STAThread]
        static void Main()
        {
            //Запускаем программу 
            Application.EnableVisualStyles();
            // Must be called before any window is created, so it comes before the form is
            // constructed.
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until the loop ends; SQLCeTools_FormClosed ends it by calling ExitThread.
            Application.Run(new SQLCeTools());
        }
    }
}
