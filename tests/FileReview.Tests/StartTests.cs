/*
 * Tests the app's startup through a Harness that records each message shown in Said, answers
 * prompts scripted with On and gives access to the database, controls and servers. Each test
 * starts the app one or more times inside one harness, so the installed schema and saved reviews
 * carry over from one start to the next.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FileReview.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartInstallsTheDatabase()
        {
            using (var h = new Harness())
            {
                // When the install prompt is declined, Start hands back a form that is already
                // disposed.
                h.On("Install FileReview db?", "No");
                Assert.True(h.Start().IsDisposed);
                h.On("Install FileReview db?", "Yes");
                h.Start();
                Assert.Contains(h.Said, s => s.Contains("Database is ready"));
                Assert.Contains(h.Said, s => s.Contains("No prior review found"));
                Assert.DoesNotContain(h.Said, s => s.Contains("New version available"));
                // Only the two tables in the fre schema are expected, listed in name order.
                var tables = h.Query("select TABLE_NAME from INFORMATION_SCHEMA.TABLES where TABLE_SCHEMA = 'fre' order by TABLE_NAME");
                Assert.Equal(new[] { "Project", "Review" }, tables.Rows.Cast<DataRow>().Select(r => (string)r[0]));
                // Clearing Said lets the next assert see only what the second start showed.
                h.Said.Clear();
                h.Start();
                Assert.DoesNotContain(h.Said, s => s.Contains("Install FileReview db?"));
            }
        }

        [Fact]
        public void FailingInstallBatchShowsItsLineAndError()
        {
            using (var h = new Harness())
            {
                h.Query("create schema fre");
                Assert.True(h.Start().IsDisposed);
                Assert.Contains(h.Said, s => s.StartsWith("Warning: Error in installation script.\nLine: 1 \nError: ") && s.Contains("SQL Command: \n-- Creates the FileReview"));
                Assert.Contains(h.Said, s => s.Contains("Since installing the db failed"));
            }
        }

        [Fact]
        public void UnreachableDatabaseShowsTheConfigMessage()
        {
            using (var h = new Harness())
            {
                h.StopSqlServer();
                // With SQL Server stopped, Start throws, but the config message has already been
                // shown.
                Assert.ThrowsAny<Exception>(() => h.Start());
                Assert.Contains(h.Said, s => s.StartsWith("Config issue: Error trying to connect to database"));
            }
        }

        [Fact]
        public void LastReviewerIsPrefilled()
        {
            using (var h = new Harness())
            {
                h.Start();
                h.Get<TextBox>("txtReviewerName").Text = "Ann";
                h.OpenFolder("a.sql");
                // Saving a review stores the reviewer name, and the next start prefills it and
                // finds a prior review.
                h.Click("btnOKSeeNext");
                h.Said.Clear();
                h.Start();
                Assert.Equal("Ann", h.Get<TextBox>("txtReviewerName").Text);
                Assert.DoesNotContain(h.Said, s => s.Contains("No prior review found"));
            }
        }

        [Fact]
        public void HigherVersionOffersTheDownloadPageAndAnUnreachableServerIsSkipped()
        {
            // The harness is built with "0.2", the version the update message then reports as
            // available.
            using (var h = new Harness("0.2"))
            {
                h.Start();
                Assert.Contains(h.Said, s => s.StartsWith("New version available: Version 0.2 is available."));
                // With the update server stopped, the version check is skipped and the form still
                // shows.
                h.StopUpdateServer();
                Assert.True(h.Start().Visible);
            }
        }
    }
}
