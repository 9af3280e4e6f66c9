/*
 * UI tests of walking through a folder's files and storing reviews. Each test starts Form1 on a
 * fresh Harness and reads txtInfo, which starts with "File n of m" or a message and shows the
 * file's last review.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace FileReview.Tests
{
    public class ReviewTests
    {
        [Fact]
        public void FolderFilesByFilterNextAndPrior()
        {
            using (var h = new Harness())
            {
                h.Start();
                // c.txt is left out by the file-end filter, so two files count; the reminder comes
                // because no project is set.
                h.OpenFolder("a.sql", "b.sql", "c.txt");
                Assert.Contains(h.Said, s => s.Contains("Remember to set Project first"));
                Assert.StartsWith("File 1 of 2", h.Info);
                h.Click("btnSkip");
                Assert.StartsWith("File 2 of 2", h.Info);
                h.Click("btnSkip");
                // Skipping past the last file leaves none, and prior returns to that last file.
                Assert.StartsWith("No more files available", h.Info);
                h.Click("btnSkipToPrior");
                Assert.StartsWith("File 2 of 2", h.Info);
                // OpenFolder with no names makes an empty folder.
                h.OpenFolder();
                Assert.Equal("No files found in folder.", h.Info);
            }
        }

        [Fact]
        public void ReviewIsStoredAndShownOnComingBack()
        {
            using (var h = new Harness())
            {
                h.Start();
                h.Click("btnOKSeeNext");
                Assert.Equal("No files found in folder.", h.Info);
                h.Project.Text = "Alpha";
                h.Click("btnNewProj");
                h.Project.Text = "Alpha";
                h.OpenFolder("a.sql", "b.sql");
                h.Get<TextBox>("txtFeedbackTitle").Text = "Naming";
                // The newline comes back as <br/> in the shown notes.
                h.Get<TextBox>("txtFeedback").Text = "Use" + Environment.NewLine + "schema";
                h.Click("btnSubmitSeeNext");
                Assert.StartsWith("File 2 of 2", h.Info);
                h.Get<TextBox>("txtFeedbackTitle").Text = "Fine";
                h.Click("btnOKSeeNext");
                h.Click("btnSkipToPrior");
                // Fine was stored with OK, so it shows level 0 and no notes; Naming was submitted
                // with notes at level 1.
                Assert.Contains("Last review title:Fine\nLast issue level: 0\nLast review notes: \n", h.Info);
                h.Click("btnSkipToPrior");
                Assert.Contains("Last review title:Naming\nLast issue level: 1\nLast review notes: Use<br/>schema\n", h.Info);
                // Submit high stores a level-2 review of a.sql and moves on, so prior brings a.sql
                // back with that review as its last one.
                h.Click("btnSubmitHigh");
                h.Click("btnSkipToPrior");
                Assert.Contains("Last issue level: 2", h.Info);
            }
        }

        [Fact]
        public void SkipDoneReviewsLandsOnTheFirstFileWithoutOne()
        {
            using (var h = new Harness())
            {
                h.Start();
                h.OpenFolder("a.sql", "b.sql", "c.sql");
                h.Click("btnOKSeeNext");
                h.Click("btnOKSeeNext");
                h.Click("btnSkipToPrior");
                h.Click("btnSkipToPrior");
                // a.sql and b.sql have reviews and c.sql has none, so from a.sql, skip done
                // reviews lands on file 3.
                h.Click("btnSkipDoneReviews");
                Assert.StartsWith("File 3 of 3", h.Info);
                Assert.Contains("Last review not found.", h.Info);
            }
        }

        [Fact]
        public void ReformatShowsSqlReformattedOnlyForSqlFiles()
        {
            using (var h = new Harness())
            {
                h.Start();
                var reformat = h.Get<CheckBox>("chkReformat");
                var file = h.Get<TextBox>("txtFile");
                h.Get<TextBox>("txtFileEndFilter").Text = "txt";
                // With the filter txt, n.txt opens and Reformat stays disabled; it becomes enabled
                // only for the sql file.
                h.OpenFolder("n.txt");
                Assert.False(reformat.Enabled);
                h.Get<TextBox>("txtFileEndFilter").Text = "sql";
                h.OpenFolder("q.sql");
                Assert.True(reformat.Enabled);
                reformat.Checked = true;
                Assert.StartsWith("SELECT q", file.Text);
                // Unchecking shows the file as OpenFolder wrote it; the button then reformats it
                // without the check box.
                reformat.Checked = false;
                Assert.Equal("select q from t", file.Text);
                h.Click("btnReformat");
                Assert.StartsWith("SELECT q", file.Text);
            }
        }
    }
}
