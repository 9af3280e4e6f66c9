/*
 * UI tests of projects, each on a fresh Harness whose database starts empty: creating a project,
 * renaming it through the Edit project dialog with Save and with Cancel, and exporting one
 * project's reviews to CSV.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace FileReview.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// Typing a name into the project box and clicking new project adds a project under that
        /// name.
        /// </summary>
        static void NewProject(Harness h, string name)
        {
            h.Project.Text = name;
            h.Click("btnNewProj");
        }

        [Fact]
        public void NewProjectIsInTheList()
        {
            using (var h = new Harness())
            {
                h.Start();
                NewProject(h, "Alpha");
                Assert.Equal(new[] { "Alpha" }, h.Projects);
            }
        }

        [Fact]
        public void EditedProjectKeepsItsReviewsAndCancelChangesNothing()
        {
            using (var h = new Harness())
            {
                h.Start();
                NewProject(h, "Alpha");
                h.Project.Text = "Alpha";
                h.OpenFolder("a.sql");
                h.Click("btnOKSeeNext");
                // Registered before the click, because the harness timer answers the modal dialog
                // while the click waits.
                h.On("Edit project", f =>
                {
                    Assert.Equal("Alpha", Harness.Find<TextBox>(f, "txtProjectName").Text);
                    Harness.Find<TextBox>(f, "txtProjectName").Text = "Beta";
                    Harness.Press(f, "Save");
                });
                h.Click("btnEditProj");
                Assert.Equal(new[] { "Beta" }, h.Projects);
                // The review made under Alpha is found by ProjectId under the new name: 1 row.
                Assert.Equal(1, h.Query("select r.id from fre.Review r join fre.Project p on p.id = r.ProjectId where p.Name = 'Beta'").Rows.Count);
                // Cancel keeps the name Beta, even though the box was changed to Gamma.
                h.On("Edit project", f =>
                {
                    Harness.Find<TextBox>(f, "txtProjectName").Text = "Gamma";
                    Harness.Press(f, "Cancel");
                });
                h.Project.Text = "Beta";
                h.Click("btnEditProj");
                Assert.Equal(new[] { "Beta" }, h.Projects);
            }
        }

        [Fact]
        public void ExportWritesTheProjectsReviews()
        {
            using (var h = new Harness())
            {
                // A unique name keeps the CSV, written to the Personal folder as <project>.csv,
                // apart from other files there; it is deleted after reading.
                string project = "Export" + Guid.NewGuid().ToString("N");
                h.Start();
                NewProject(h, project);
                NewProject(h, "Other");
                h.Project.Text = project;
                h.OpenFolder("a.sql", "b.sql");
                h.Get<TextBox>("txtFeedbackTitle").Text = "Naming";
                h.Get<TextBox>("txtFeedback").Text = "rename a, b";
                h.Click("btnSubmitSeeNext");
                h.Click("btnOKSeeNext");
                h.Project.Text = "Other";
                // Going back to b.sql and pressing OK under Other adds a review the export must
                // leave out. The file should then hold a header plus the reviews of a.sql and
                // b.sql.
                h.Click("btnSkipToPrior");
                h.Click("btnOKSeeNext");
                h.Project.Text = project;
                h.Click("btnExport");
                string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), project + ".csv");
                string[] lines = File.ReadAllLines(file);
                File.Delete(file);
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("id,ProjectId,ReviewerName,FilePath,FileName,", lines[0]);
                // Notes with a comma come quoted. b.sql's review keeps the title Naming still in
                // the box, with level 0 and empty notes.
                Assert.Contains(",Naming,\"rename a, b\",", lines[1]);
                Assert.Contains(",0,Naming,,", lines[2]);
            }
        }
    }
}
