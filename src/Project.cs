/*
 * Dialog that renames one project. It opens showing the current name. Save sets the fre.Project
 * row holding the old name to the typed text and closes the dialog. Cancel closes it through its
 * DialogResult with no update.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace FileReview
{
    public partial class Project : Form
    {
        string ProjectName;
        SqlConnection cn;
        public Project(string pProjectName, SqlConnection pCn)
        {
            InitializeComponent();
            ProjectName = pProjectName;
            cn = pCn;
            this.txtProjectName.Text = pProjectName;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Reviews keep the project's id, so renaming the project keeps its reviews.
            SqlCommand cmd = new SqlCommand("update fre.Project set Name = @Name where Name = @OldName", cn);
            cmd.Parameters.AddWithValue("@Name", this.txtProjectName.Text);
            cmd.Parameters.AddWithValue("@OldName", ProjectName);
            // The connection is opened and closed here, so the caller must hand it over closed.
            cmd.Connection.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                cmd.Connection.Close();
            }
            this.Close();
        }
    }
}
