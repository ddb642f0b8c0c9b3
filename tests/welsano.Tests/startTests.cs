/*
 * Checks what secondInit builds from the shipped settings: one message listing every missing
 * setting, one data container per file kind, and eight comment writers. A file kind with no record
 * layout opens exactly one form at start and gets a table with no columns.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using welsano;
using Xunit;

namespace welsano.Tests
{
    public class startTests
    {
        [Fact]
        public void SecondInitReportsMissingSettingsAndBuildsOneContainerPerKind()
        {
            using (var tf = new testFolder())
            {
                var hami = tf.Start();

                // All four missing settings arrive in one message, each line ending in CRLF.
                Assert.Equal("IDを設定して下さい。\r\n会員パスワードを設定して下さい。\r\n作業用フォルダを設定して下さい。\r\n" +
                    "ターゲットがインストールされているフォルダを設定して下さい。\r\n", tf.Messages.Single());
                Assert.Equal(new[] { "KY", "BA", "OZ", "TY" }, hami.dicDatacontainer.Keys);
                Assert.Contains("馬名", hami.dicDatacontainer["KY"].TableAFile.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(2 + 18 + 18 + 153, hami.dicDatacontainer["OZ"].TableAFile.Columns.Count);
                Assert.Equal(8, hami.ListCommentWrite.Count);
            }
        }

        [Fact]
        public void AKindWithoutARecordLayoutIsShownAtStart()
        {
            using (var tf = new testFolder())
            {
                // Appends a Sed kind to the kind list; its container key becomes SE.
                File.WriteAllText("jrdbconf.xml", File.ReadAllText("jrdbconf.xml").Replace("</getfilekind>", "<file kind=\"uma\" description=\"成績\" isdown=\"n\">Sed</file></getfilekind>"));
                int shown = 0;
                var open = Application.OpenForms.Cast<Form>().ToList();
                // Every 200 ms the timer closes and counts any form that was not open before
                // Start.
                var closer = new Timer() { Interval = 200 };
                closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Except(open).ToList().ForEach(f => { shown++; f.Close(); });
                closer.Start();
                var hami = tf.Start();
                closer.Stop();
                Assert.Equal(1, shown);
                Assert.Empty(hami.dicDatacontainer["SE"].TableAFile.Columns);
            }
        }
    }
}
