using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using welsano;
using Xunit;

namespace welsano.Tests
{
    public class conversionTests
    {
        private static readonly Encoding sjis = Encoding.GetEncoding(932);

        /// <summary>Adds the items one after another and saves them, as コメント設定 does.</summary>
        public static userWedgeController SetComment(supervisor hami, TGCommentKind kind, string file, params string[] items)
        {
            var uwc = hami.ListUserWedgeController.First(u => u.TgCommentName == kind);
            for (int i = 0; i < items.Length; i++)
                uwc.AddITem(file, " ", items[i], i);
            uwc.SaveSetting();
            return uwc;
        }

        [Fact]
        public void MainWindowConvertsTheDateRangeAndClosingDeletesTheArchives()
        {
            using (var tf = new testFolder())
            using (new memberServer(Path.Combine(tf.Dir, "sampledata")))
            {
                string work = tf.Sub("work"), target = tf.Sub("target"), csv = tf.Sub("csv");
                tf.SetUser("tempdir", work, "outdir", target, "csvoutdir", csv, "tempaction", "2",
                    "memid", memberServer.Id, "mempass", memberServer.Pass);
                var setup = tf.Start();
                SetComment(setup, TGCommentKind.KEKKACOME, "KY", "馬名", "IDM");
                SetComment(setup, TGCommentKind.RACECOME, "BA", "レース名", "距離");
                SetComment(setup, TGCommentKind.GAIBUSISU, "KY", "IDM", "総合指数");
                SetComment(setup, TGCommentKind.USERCSV, "KY", "馬名", "IDM");

                var f = new Fmain();
                f.Show();
                foreach (var chk in new[] { "chkKekka", "chkracekome", "chkkijozz", "chkGaibusisu", "chkCSV" })
                    testFolder.Field<CheckBox>(f, chk).Checked = true;
                testFolder.Field<Button>(f, "btGetDateRange").PerformClick();
                var start = testFolder.Field<ComboBox>(f, "cmbStart");
                var end = testFolder.Field<ComboBox>(f, "cmbEnd");
                Assert.Equal(new[] { "20240107", "20240106" }, start.Items.Cast<string>());
                start.SelectedItem = "20240106";
                end.SelectedItem = "20240107";
                var go = testFolder.Field<Button>(f, "btGetFiles");
                Assert.True(go.Enabled);
                go.PerformClick();
                var mess = testFolder.Field<TextBox>(f, "txtbMess");
                testFolder.PumpUntil(() => mess.Text == "240106日終了");

                Assert.Equal(6, Directory.GetFiles(work, "*.txt").Length);
                string kc = Path.Combine(target, "MY_DATA", "KEK_COM", "2024");
                Assert.Equal(new[] { "KC062411.dat", "KC062412.dat", "KC082411.dat", "KC082412.dat" },
                    Directory.GetFiles(kc).Select(Path.GetFileName).OrderBy(n => n));
                Assert.StartsWith("0624110101,シンボリアオバ  32.9 \r\n", File.ReadAllText(Path.Combine(kc, "KC062411.dat"), sjis));
                // 上書き: the second date's races join the first date's in the same file
                Assert.Equal(4, File.ReadAllLines(Path.Combine(target, "MY_DATA", "RACE_COM", "2024", "RC06241.dat"), sjis).Length);
                Assert.StartsWith("0624110101,3,5,,1,,, 18.0,  6.0,,0.0,  82.8, 195.3,",
                    File.ReadAllText(Path.Combine(target, "HY_DATA", "OD240106.csv"), sjis));
                Assert.Equal("06241101,329,315,631\r\n06241102,523,524,339\r\n",
                    File.ReadAllText(Path.Combine(target, "JRDB_DATA", "2024", "d_1", "062411.csv"), sjis));
                Assert.True(File.Exists(Path.Combine(target, "JRDB_DATA", "2024", "d_2", "082412.csv")));
                Assert.StartsWith("馬名,IDM,\r\nシンボリアオバ  32.9 \r\n", File.ReadAllText(Path.Combine(csv, "JC240106.csv"), sjis));

                f.Close();
                Assert.Empty(Directory.GetFiles(work, "*.lzh"));
                Assert.Equal(6, Directory.GetFiles(work, "*.txt").Length);
            }
        }
    }
}
