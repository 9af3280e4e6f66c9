/*
 * Drives a review pass over the files of one folder, with every verdict stored in a SQL Server
 * database through the connection string from the app config. At start the form checks that the
 * fre schema exists, offering to run the embedded install script, then loads projects, the last
 * reviewer and a remote version check. The user picks a folder, and each matching file is shown
 * with its last stored review; the OK, Minor and High buttons save a review with issue level 0, 1
 * or 2 and move on. The file index, the list of paths and the original file text are the state
 * shared by navigation, saving and the reformat options.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace FileReview
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Compared with the number returned by the check-in URL and shown in the window title.
        /// </summary>
        double Version = .1;
        FolderBrowserDialog folderPathDialog;
        /// <summary>
        /// Full paths of the files in the open folder, in the order the directory listing returned
        /// them.
        /// </summary>
        List<string> fileList = new List<string>();
        string fileName = "";
        /// <summary>
        /// Index into fileList; it can reach fileList.Count, meaning past the last file, and is
        /// briefly -1 after skipping back from the first file.
        /// </summary>
        int currentFileIndex;
        string connectionstring = string.Empty;
        DateTime fileLastChanged;
        string folderPathLastSelect = "";
        bool ProjectHasBeenSet;
        /// <summary>
        /// Set by ReviewGetLastFromPath each time a file is shown; SkipToTheNextNeededReview loops
        /// while it is true.
        /// </summary>
        bool HasPastReview;
        /// <summary>
        /// Passed to ReformatSql with the text so the reformatter can act on the file size.
        /// </summary>
        long FileSize;
        Reformat refSql = new Reformat();
        /// <summary>
        /// Trimmed text of the current file as read from disk; the reformat checkbox always works
        /// from this, not from what is on screen.
        /// </summary>
        string OriginalSqlFile = string.Empty;
        string ReformatSqlFile = string.Empty;
        string LastSessionFileDirectory = string.Empty;
        public Form1()
        {
            InitializeComponent();
            // Must be read before the database check, because every query builds its connection
            // from this field through GetCon.
            connectionstring = ConfigurationSettings.AppSettings["connectionstring"];
            
            // Runs before the queries below, since they read the fre.Project and fre.Review tables
            // that the install script creates.
            FileReviewInstalledOnDbCheck();
            // A declined or failed install closes, and so disposes, the form before it is shown.
            if (this.IsDisposed)
                return;
            ProjectRefresh();
            ReviewerGetLast();
            this.Text = "FileReview " + Version;
            CheckIn();

        }

        /// <summary>
        /// Takes the newest review by id; its reviewer name fills the reviewer box and the folder
        /// of its file path becomes the starting folder for the folder picker.
        /// </summary>
        private void ReviewerGetLast()
        {
            DataTable dt = GetDt("select top 1 ReviewerName, FilePath from fre.Review order by id desc", "Review");
            if (dt != null && dt.Rows.Count > 0)
            {
                this.txtReviewerName.Text = dt.Rows[0][0].ToString();
                var fi = new System.IO.FileInfo(dt.Rows[0][1].ToString());
                folderPathLastSelect = fi.DirectoryName;
            }
            else
            {
                MessageBox.Show("No prior review found in database. Please enter name of reviewer.");
                this.txtReviewerName.Focus();
            }

        }
        private void CheckIn()
        {
            string sUrl = "https://updates.example/index.php/filereview";
            WebClient wc = new WebClient();
            // The reply must be a bare number, for example "0.2". Any other reply skips the
            // prompt.
            // An unreachable update server skips the check.
            string s;
            try
            {
                s = wc.DownloadString(ConfigurationSettings.AppSettings["checkinurl"]);
            }
            catch (WebException)
            {
                return;
            }
            if (s != null && s.Length > 0)
            {
                double curVer = 10;
                // Parsing with the invariant culture reads a dot as the decimal mark whatever the
                // user's locale is.
                if (Double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out curVer))
                {
                    // Prompts only when the server reports a higher number than Version; answering
                    // Yes opens the update page with the system's default handler.
                    if (curVer > this.Version && MessageBox.Show(String.Format("Version {0} is available. Do you want to visit {1} to get the new version?", curVer, sUrl), "New version available", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Process.Start(sUrl);
                    }
                }
            }
        }
        private void FileReviewInstalledOnDbCheck()
        {
            var cn = GetCon();
            if (!FileReviewIsInstalled())
            {
                // Answering No closes the form, which the constructor and Main detect through
                // IsDisposed.
                if (MessageBox.Show(String.Format("FileReview db has not been configured on database {0}. Do you want that done now? If no this application will close.", cn.Database), "Install FileReview db?", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    this.Close();
                    return;
                }
                // The script is run batch by batch by runSqlScriptFile.
                var sql = Properties.Resources.FileReviewDbInstall;
                if (!runSqlScriptFile(sql))
                {
                    MessageBox.Show("Since installing the db failed, this application will close now.");
                    this.Close();
                    return;
                }
                MessageBox.Show("Database is ready. Suggestion is to start by creating a project, simply write the name into the combobox and hit 'New project'");
            }
        }
        private bool runSqlScriptFile(string pSql)
        {
            try
            {
                // Multiline makes ^ and $ match at each line, so the script is cut at every line
                // holding only GO, in any case; for example "create schema fre", a GO line, then
                // "create table ..." gives two batches.
                IEnumerable<string> commands = Regex.Split(pSql, @"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);

                using (var cn = GetCon())
                {
                    cn.Open();
                    foreach (string command in commands)
                    {
                        // Empty pieces, such as the text after a final GO, are not sent.
                        if (command.Trim() != "")
                        {
                            using (var comm = new SqlCommand(command, cn))
                            {
                                try
                                {
                                    comm.ExecuteNonQuery();
                                }
                                catch (SqlException ex)
                                {
                                    // Only the first 100 characters of the failing batch are
                                    // shown; batches that ran before it have already been applied
                                    // and are not rolled back here.
                                    string sql = command.Length > 100 ? command.Substring(0, 100) + " ...\n..." : command;
                                    MessageBox.Show(string.Format("Error in installation script.\nLine: {0} \nError: {1} \nSQL Command: \n{2}", ex.LineNumber, ex.Message, sql), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return false;
                                }
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
        }
        /// <summary>
        /// Returns true only if a table fre.Review exists, read from INFORMATION_SCHEMA.TABLES.
        /// </summary>
        private bool FileReviewIsInstalled()
        {
            var cn = GetCon();
            SqlDataAdapter da = new SqlDataAdapter(
                       new SqlCommand("select t.TABLE_NAME" +
                           " from INFORMATION_SCHEMA.TABLES t" +
                           " where t.TABLE_SCHEMA = 'fre' and t.TABLE_NAME = 'Review'", cn));
            DataTable dt = new DataTable("TABLES");
            try
            {
                da.Fill(dt);
            }
            catch(Exception ex)
            {
                // A failed query is taken to mean the database cannot be reached: the form is
                // closed and the exception is thrown again to the caller.
                MessageBox.Show("Error trying to connect to database - check your .config file and the connection string there. Closing the app now.", "Config issue");
                this.Close();
                throw ex;
            }

            if (dt != null && dt.Rows.Count > 0)
            {
                return true;
            }
            return false;

        }
        private void btnPath_Click(object sender, EventArgs e)
        {
            // With no project chosen, answering Yes moves focus to the project box and opens no
            // folder; answering No opens the folder picker anyway.
            if (!ProjectHasBeenSet && MessageBox.Show("Remember to set Project first. Do you want to do so now?", "Project set?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                cmbProject.Focus();
                if (cmbProject.Text.Length > 0)
                    ProjectHasBeenSet = true;
                return;
            }
            folderPathDialog = new FolderBrowserDialog();
            folderPathDialog.SelectedPath = folderPathLastSelect;
            if (folderPathDialog.ShowDialog() != DialogResult.Cancel)
            {
                folderPathLastSelect = folderPathDialog.SelectedPath;
                FileListRefresh(folderPathDialog.SelectedPath);
                // Opening a folder always restarts at its first file.
                currentFileIndex = 0;
                FileRefresh();
                this.Text = "FileReview " + Version + " " + folderPathLastSelect ;
            }
        }
        private void FileListRefresh(string sPath)
        {
            DirectoryInfo di = new DirectoryInfo(sPath);
            System.IO.FileInfo[] files = null;
            // The filter box gives the extension, so "sql" becomes the pattern "*.sql"; the list
            // is rebuilt from scratch each time.
            files = di.GetFiles("*." + this.txtFileEndFilter.Text);
            if (files != null)
            {
                fileList = new List<string>();
                foreach (FileInfo fi in files)
                {
                    fileList.Add(fi.FullName);
                }
            }

        }
        private void ProjectRefresh()
        {
            DataTable dt = GetDt("select * from fre.Project", "Project");
            this.cmbProject.DataSource = dt;
            this.cmbProject.DisplayMember = "Name";
            // Cleared so that btnPath_Click asks again until the project text changes.
            ProjectHasBeenSet = false;
        }
        /// <summary>
        /// The adapter opens and closes the connection itself while filling.
        /// </summary>
        private DataTable GetDt(string pSql, string pTblName)
        {
            SqlDataAdapter da = new SqlDataAdapter(
                       new SqlCommand(pSql, GetCon()));
            DataTable dt = new DataTable(pTblName);
            da.Fill(dt);
            return dt;

        }
        private void  FileRefresh()
        {

            // Stepping back from the first file gives -1; the index is reset to 0 and the screen
            // keeps showing the first file.
            if(currentFileIndex < 0)
            {
                currentFileIndex = 0;
                return;
            }

            if (fileList.Count < 1)
            {
                this.txtInfo.Text = "No files found in folder.";
                return;
            }

            // For example with 5 files, index 5 is past the end; the last file's text stays on
            // screen and only the info box changes.
            if (fileList.Count < currentFileIndex + 1)
            {
                this.txtInfo.Text = "No more files available. You are done reviewing this folder!";
                return;
            }
            var fi = new System.IO.FileInfo(fileList[currentFileIndex]);
            fileName = fi.Name;
            FileSize = fi.Length; //getting file size so reformat will skip large files. Suggest www.poorsql.com for large files
            // Reformatting is offered only for .sql files, whatever the filter box says.
            if (fi.Extension.ToLower() != ".sql")
            {
                this.chkReformat.Checked = false;
                this.chkReformat.Enabled = false;
            }
            else
            {
                if (!this.chkReformat.Enabled)
                    this.chkReformat.Enabled = true;
            }
            fileLastChanged = fi.LastWriteTime;


            this.txtInfo.Text = "File " + (currentFileIndex + 1) + " of " + fileList.Count
                + System.Environment.NewLine;
            txtInfo.Text +=  "Current file last changed: " + fileLastChanged.ToShortDateString() + " "
                         + fileLastChanged.ToShortTimeString()
                         + System.Environment.NewLine; 
            txtInfo.Text +=  "Current file name: " + fileName
                        +  System.Environment.NewLine
                        +  System.Environment.NewLine;
            // One million bytes, the same size shown as the limit on the reformat checkbox.
            if (FileSize > 1000000)
            {
                txtInfo.Text += "File is over 1mb and will not be reformatted. Use something like www.poorsql.com instead." + System.Environment.NewLine;
            }
            // Also sets HasPastReview for the skip-done-reviews loop.
            txtInfo.Text += ReviewGetLastFromPath(fileList[currentFileIndex], out HasPastReview);

            this.OriginalSqlFile = System.IO.File.ReadAllText(fileList[currentFileIndex]).Trim();

            // The checkbox state carries over from file to file, so each new file is reformatted
            // while it stays checked.
            if (chkReformat.Checked)
            {
                this.txtFile.Text = refSql.ReformatSql(this.OriginalSqlFile, FileSize);
            }
            else
            {
                this.txtFile.Text = this.OriginalSqlFile;
            }

            this.txtFeedbackTitle.Focus();
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            SeeNextFile();
        }

        private void btnOKSeeNext_Click(object sender, EventArgs e)
        {
            ReviewAdd(0, string.Empty);
            SeeNextFile();
        }
        private SqlConnection GetCon()
        {
            return new SqlConnection(this.connectionstring);

        }
        /// <summary>
        /// HasIssues is 0 for OK, 1 for Minor and 2 for High, as passed by the three submit
        /// buttons; the notes have their line breaks turned into &lt;br/&gt; before saving.
        /// </summary>
        private void ReviewAdd(int HasIssues, string sFeedback)
        {
            // Before a folder is opened or past the last file there is no file to review.
            if (currentFileIndex >= fileList.Count)
                return;
            // The title, reviewer and project are taken from the form as they stand at the time of
            // the click.
            SqlCommand spCommand = new SqlCommand("fre.ReviewAdd", GetCon())
            {
                Parameters =
                             {
                                new SqlParameter("@issue", HasIssues),
                                new SqlParameter("@reviewTitle", this.txtFeedbackTitle.Text),
                                new SqlParameter("@reviewNotes", sFeedback.Replace(System.Environment.NewLine, "<br/>")),
                                new SqlParameter("@FileModified", fileLastChanged),
                                new SqlParameter("@FilePath", fileList[currentFileIndex]),
                                new SqlParameter("@FileName", FileNameFromPath(fileList[currentFileIndex])),
                                new SqlParameter("@ReviewerName",this.txtReviewerName.Text),
                                new SqlParameter("@Project", this.cmbProject.Text),
                             },
                CommandType = CommandType.StoredProcedure
            };

            // Each call opens its own connection and closes it after the procedure runs or fails.
            spCommand.Connection.Open();
            try
            {
                spCommand.ExecuteNonQuery();
            }
            finally
            {
                spCommand.Connection.Close();
            }
        }

        private string FileNameFromPath(string sPath)
        {
            FileInfo fi = new FileInfo(sPath);
            return fi.Name;
            
        }

        private void btnNewProj_Click(object sender, EventArgs e)
        {

            // Adds a project named by the text typed into the combo box, then reloads the list so
            // the new name can be chosen.
            SqlCommand spCommand = new SqlCommand("fre.ProjectAdd", GetCon())
            {
                Parameters =
                             {
                                new SqlParameter("@Project", this.cmbProject.Text),
                             },
                CommandType = CommandType.StoredProcedure
            };
            spCommand.Connection.Open();
            try
            {
                spCommand.ExecuteNonQuery();
            }
            finally
            {
                spCommand.Connection.Close();
            }
            ProjectRefresh();

        }

        private void btnSubmitSeeNext_Click(object sender, EventArgs e)
        {
            ReviewAdd(1, this.txtFeedback.Text);
            SeeNextFile();
        }
        /// <summary>
        /// Advancing past the last file leaves the index at fileList.Count, where FileRefresh shows
        /// the finished message.
        /// </summary>
        private void SeeNextFile()
        {
            currentFileIndex++;
            FileRefresh();
        }

        private void btnSubmitHigh_Click(object sender, EventArgs e)
        {
            ReviewAdd(2, this.txtFeedback.Text);
            SeeNextFile();

        }
        private void SkipToTheNextNeededReview()
        {
            // Reformat is turned off while files are skipped, so files already reviewed are not
            // reformatted on the way. The saved state is restored once the loop ends.
            bool chkReformatState = chkReformat.Checked;
            // Setting Checked fires chkReformat_CheckedChanged, which puts the original text of
            // the current file back on screen.
            chkReformat.Checked = false;
            // Past the end FileRefresh returns before looking up a review, so HasPastReview keeps
            // its last value and the index test is what ends the loop.
            while (HasPastReview && currentFileIndex < fileList.Count)
            {
                SeeNextFile();
                FileRefresh();
            }
            // Restoring a checked state fires the handler again and reformats the file the loop
            // stopped on.
            chkReformat.Checked = chkReformatState;
        }
        /// <summary>
        /// Looks up the newest review stored for this exact path and formats its date, title, issue
        /// level and notes as lines for the info box.
        /// </summary>
        private string ReviewGetLastFromPath(string sPath, out bool pReviewFound)
        {
            SqlCommand cmd = new SqlCommand(
                    @"select top 1 * from fre.Review r
                    where r.FilePath = @FilePath order by id desc", GetCon());
            cmd.Parameters.AddWithValue("@FilePath", sPath);
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable("Review");
            da.Fill(dt);
            if (dt == null || dt.Rows.Count == 0)
            {
                pReviewFound = false;
                return "Last review not found.";
            }
            else
            {
                pReviewFound = true;
                // Placeholder {4} is the title, placed second, and {1} is the line break used
                // between each pair.
                return String.Format("Last reviewed: {0}{1}Last review title:{4}{1}Last issue level: {2}{1}Last review notes: {3}{1}", dt.Rows[0]["CreatedDt"], Environment.NewLine, dt.Rows[0]["HasIssue"], dt.Rows[0]["ReviewNotes"], dt.Rows[0]["ReviewTitle"]);
            }
        }
        private void btnFile_Click(object sender, EventArgs e)
        {
        }

        private void btnSkipToPrior_Click(object sender, EventArgs e)
        {
            currentFileIndex--;
            FileRefresh();
        }

        private void cmbProject_TextChanged(object sender, EventArgs e)
        {
            ProjectHasBeenSet = true;
        }

        private void btnSkipDoneReviews_Click(object sender, EventArgs e)
        {
            SkipToTheNextNeededReview();
        }

        private void btnEditProj_Click(object sender, EventArgs e)
        {

            // The project dialog gets the current project name and a new connection; the list is
            // reloaded after it closes so changes show up.
            Project frmProj = new Project(this.cmbProject.Text, GetCon());
            frmProj.ShowDialog();
            ProjectRefresh();

        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Exports every review of the project whose name is in the combo box, oldest id first.
            SqlCommand cmd = new SqlCommand(
                    @"select r.* from fre.Review r
                    join fre.Project p on p.id = r.ProjectId
                    where p.Name = @Project order by r.id", GetCon());
            cmd.Parameters.AddWithValue("@Project", this.cmbProject.Text);
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable("Review");
            da.Fill(dt);
            DataTableToCSV(dt);
        }
        private void DataTableToCSV(DataTable dtDataTable)
        {
            // Writes to the user's Personal folder as the project name plus .csv, replacing any
            // file of that name.
            StreamWriter sw = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + this.cmbProject.Text + @".csv", false);
            //headers
            for (int i = 0; i < dtDataTable.Columns.Count; i++)
            {
                sw.Write(dtDataTable.Columns[i]);
                if (i < dtDataTable.Columns.Count - 1)
                {
                    sw.Write(",");
                }
            }
            sw.Write(sw.NewLine);
            foreach (DataRow dr in dtDataTable.Rows)
            {
                for (int i = 0; i < dtDataTable.Columns.Count; i++)
                {
                    // A database null is written as an empty field, so the commas still line up
                    // with the headers.
                    if (!Convert.IsDBNull(dr[i]))
                    {
                        string value = dr[i].ToString();
                        // A value holding a comma, quote or line break is wrapped in quotes, its quotes
                        // doubled, so it stays one field.
                        if (value.Contains(',') || value.Contains('"') || value.Contains('\n') || value.Contains('\r'))
                        {
                            // For example a"b becomes "a""b" including the outer quotes.
                            value = String.Format("\"{0}\"", value.Replace("\"", "\"\""));
                            sw.Write(value);
                        }
                        else
                        {
                            sw.Write(dr[i].ToString());
                        }
                    }
                    if (i < dtDataTable.Columns.Count - 1)
                    {
                        sw.Write(",");
                    }
                }
                sw.Write(sw.NewLine);
            }
            sw.Close();

        }

        private void btnReformat_Click(object sender, EventArgs e)
        {
            // Works on whatever is on screen, so a second click reformats text that was already
            // reformatted, unlike the checkbox which starts from the original.
            this.txtFile.Text = refSql.ReformatSql(this.txtFile.Text, FileSize);
        }

        private void chkReformat_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling switches between the reformatted and the untouched text of the current
            // file, always starting from OriginalSqlFile.
            if (this.chkReformat.Checked)
                this.txtFile.Text = refSql.ReformatSql(this.OriginalSqlFile, FileSize);
            else
                this.txtFile.Text = OriginalSqlFile;


        }
    }
}
