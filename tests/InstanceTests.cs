/*
 * Checks the life of instances: the tray menu opens new ones and exits, closing a form asks before
 * deleting its instance, and Exit saves every open instance into Settings.Default.Instances for
 * the next Start to restore. Tests run their steps inside Run, find controls by field name and
 * answer dialogs through Answer. Settings.Default.Reload rereads the stored settings, so the
 * asserts after it see what Exit wrote rather than values still held in memory.
 */
using System.Linq;
using System.Windows.Forms;
using dummyReader.Properties;
using Xunit;
using static dummyReader.Tests.Ui;

namespace dummyReader.Tests
{
    public class InstanceTests
    {
        [Fact]
        public void StartWithNothingSavedOpensOneInstanceAndTheTrayAddsMore()
        {
            Run(() =>
            {
                // With no saved list, Start still opens one form for a new instance.
                Settings.Default.Instances = null;
                TrayContext tray = Start();
                Assert.Single(Forms);
                // New Instance is at index 0 and Exit at index 1, the indexes the tests below
                // click.
                Assert.Equal(new[] { "New Instance", "Exit" }, Menu(tray).Cast<ToolStripItem>().Select(i => i.Text));

                Menu(tray)[0].PerformClick();
                Assert.Equal(2, Forms.Count);
                Forms.ForEach(Loaded);
                Menu(tray)[1].PerformClick();
                // Exit closes every open form.
                Assert.Empty(Forms);
            });
        }

        [Fact]
        public void ExitSavesEveryOpenInstanceAndTheNextStartRestoresThem()
        {
            Run(() =>
            {
                Instance beta = Saved("Beta", "wrong", "s2", "s3");
                beta.MySQLServer = "127.0.0.1";
                beta.DatabaseName = "otherdb";
                // Alpha and Beta are saved; a third instance added through the tray is then closed
                // with Yes, so it is deleted and not saved.
                TrayContext tray = Start(Saved("Alpha", "wrong", "s1"), beta);
                Menu(tray)[0].PerformClick();
                FormMain deleted = Forms.Last();
                Loaded(deleted);
                Answer("Yes");
                deleted.Close();
                Assert.Equal(2, Forms.Count);
                Menu(tray)[1].PerformClick();

                Settings.Default.Reload();
                // Only the two kept instances come back, in saved order, with Beta's sheet IDs,
                // server and database intact.
                Assert.Equal(new[] { "Alpha", "Beta" }, Settings.Default.Instances.Select(i => i.name));
                Assert.Equal(new[] { "s2", "s3" }, Settings.Default.Instances[1].sheetIDs);
                Assert.Equal("otherdb", Settings.Default.Instances[1].DatabaseName);
                Assert.Equal("127.0.0.1", Settings.Default.Instances[1].MySQLServer);

                // Start with no arguments reads the saved list, and each form's title is its
                // instance name.
                Start();
                Assert.Equal(new[] { "Alpha", "Beta" }, Forms.Select(f => f.Text));
                Telerik.WinControls.UI.RadGridView grid = Field<Telerik.WinControls.UI.RadGridView>(Forms[1], "radGridSheets");
                // Rows.Count leaves out the grid's empty new-entry row, so only the two sheet IDs
                // are compared.
                Assert.Equal(new[] { "s2", "s3" }, Enumerable.Range(0, grid.Rows.Count).Select(i => grid.Rows[i].Cells[0].Value));
            });
        }

        [Fact]
        public void ClosingAnInstanceAsksAndOnlyYesDeletesIt()
        {
            Run(() =>
            {
                TrayContext tray = Start(Saved("Alpha", "wrong"));
                FormMain form = Forms.Single();
                var asked = Answer("No");
                // The form's Exit menu item asks the delete question; No keeps the form open.
                Field<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "Are you sure you want to delete this instance?" }, asked);
                Assert.Single(Forms);

                Answer("Yes");
                form.Close();
                Assert.Empty(Forms);
                Menu(tray)[1].PerformClick();
                Settings.Default.Reload();
                // After Yes and Exit the saved list is empty rather than null.
                Assert.Empty(Settings.Default.Instances);
            });
        }

        [Fact]
        public void TypingTheInstanceNameSetsTheTitleAndIsSaved()
        {
            Run(() =>
            {
                TrayContext tray = Start(Saved("Alpha", "wrong"));
                // The title follows the instance name as it is typed, and Exit stores the new name
                // in Globals.instances.
                Field<TextBox>(Forms[0], "textBoxInstance").Text = "Gamma";
                Assert.Equal("Gamma", Forms[0].Text);
                Menu(tray)[1].PerformClick();
                Assert.Equal("Gamma", Globals.instances.Single().name);
            });
        }

        [Fact]
        public void HelpAboutShowsTheAboutDialog()
        {
            Run(() =>
            {
                Start(Saved("Alpha", "wrong"));
                var shown = Answer("OK");
                Field<ToolStripMenuItem>(Forms[0], "aboutToolStripMenuItem").PerformClick();
                // The About form's title is About, and shown records it just as it records message
                // boxes.
                Assert.Equal(new[] { "About" }, shown);
            });
        }
    }
}
