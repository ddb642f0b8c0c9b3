/*
 * Checks that the folder and member-ID dialogs write to user.xml only through their save-and-close
 * button, and that saved values show again in a new dialog. The ID dialog's connection test runs
 * against a memberServer process and reports in the dialog's message box, while plain close stores
 * nothing.
 */
using System.Windows.Forms;
using welsano;
using Xunit;

namespace welsano.Tests
{
    public class settingTests
    {
        [Fact]
        public void FolderDialogSavesFoldersAndActionAndCloseWithoutSavingKeepsThem()
        {
            using (var tf = new testFolder())
            {
                tf.SetUser("tempdir", tf.Sub("work"));
                // The empty memid element is turned into its self-closing form before the dialog
                // starts.
                System.IO.File.WriteAllText("user.xml", System.IO.File.ReadAllText("user.xml").Replace("<memid></memid>", "<memid />"));
                var dlg = new FstgFolder(tf.Start());
                dlg.Show();
                testFolder.Field<TextBox>(dlg, "txtbOut").Text = "/data/target";
                testFolder.Field<TextBox>(dlg, "txtbCsvOut").Text = "/data/csv";
                // This choice is stored as tempaction "3", which on close keeps archives and
                // deletes text files.
                testFolder.Field<RadioButton>(dlg, "rbTxtDel").Checked = true;
                testFolder.Field<Button>(dlg, "btCloseSave").PerformClick();

                Assert.Equal("/data/target", tf.UserValue("outdir"));
                Assert.Equal("/data/csv", tf.UserValue("csvoutdir"));
                Assert.Equal("3", tf.UserValue("tempaction"));

                var again = new FstgFolder(tf.Start());
                again.Show();
                Assert.Equal("/data/target", testFolder.Field<TextBox>(again, "txtbOut").Text);
                Assert.True(testFolder.Field<RadioButton>(again, "rbTxtDel").Checked);
                testFolder.Field<TextBox>(again, "txtbOut").Text = "/elsewhere";
                testFolder.Field<RadioButton>(again, "rbAlldel").Checked = true;
                // Plain close discards the edited folder and action, leaving the values saved
                // before.
                testFolder.Field<Button>(again, "btClose").PerformClick();

                Assert.Equal("/data/target", tf.UserValue("outdir"));
                Assert.Equal("3", tf.UserValue("tempaction"));
            }
        }

        [Fact]
        public void IdDialogTestsTheConnectionAndStoresTheIdOnlyWhenSaved()
        {
            using (var tf = new testFolder())
            using (new memberServer(tf.Dir + "/sampledata"))
            {
                var dlg = new FstgidPass(tf.Start());
                dlg.Show();
                var mess = testFolder.Field<TextBox>(dlg, "txtbMess");
                testFolder.Field<TextBox>(dlg, "txtbId").Text = memberServer.Id;
                testFolder.Field<TextBox>(dlg, "txtbPass").Text = "wrong";
                testFolder.Field<Button>(dlg, "btConnTest").PerformClick();
                // A wrong password gives the failure message; PumpUntil waits up to 60 seconds for
                // it.
                testFolder.PumpUntil(() => mess.Text == "接続テストに失敗しました。");
                testFolder.Field<TextBox>(dlg, "txtbPass").Text = memberServer.Pass;
                testFolder.Field<Button>(dlg, "btConnTest").PerformClick();
                testFolder.PumpUntil(() => mess.Text == "接続成功！");
                testFolder.Field<Button>(dlg, "btClose").PerformClick();
                // A passing connection test alone stores nothing.
                Assert.Equal("", tf.UserValue("memid"));

                var again = new FstgidPass(tf.Start());
                again.Show();
                testFolder.Field<TextBox>(again, "txtbId").Text = memberServer.Id;
                testFolder.Field<TextBox>(again, "txtbPass").Text = memberServer.Pass;
                testFolder.Field<Button>(again, "btCloseSave").PerformClick();
                Assert.Equal(memberServer.Id, tf.UserValue("memid"));
                Assert.Equal(memberServer.Pass, tf.UserValue("mempass"));
            }
        }
    }
}
