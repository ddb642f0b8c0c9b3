/*
 * Runs the conversion end to end against a memberServer process serving the sample files. It
 * covers the date-range download and unpacking, and writing every comment kind along with the
 * odds, outer-index and CSV outputs. It also covers the work-folder action applied on close.
 * Output files are read back as Shift_JIS and compared by line or by prefix. Each test builds its
 * own testFolder, and the nested using disposes the server before the folder.
 */
using System.Collections.Generic;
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
        /// <summary>
        /// Code page 932, Shift_JIS, is used both to read outputs and to rewrite the sample TYB
        /// file.
        /// </summary>
        private static readonly Encoding sjis = Encoding.GetEncoding(932);

        private static string[] lines(string path)
        {
            return File.ReadAllLines(path, sjis);
        }

        [Fact]
        public void MainWindowConvertsTheDateRangeAndClosingDeletesTheArchives()
        {
            using (var tf = new testFolder())
            using (new memberServer(Path.Combine(tf.Dir, "sampledata")))
            {
                string work = tf.Sub("work"), target = tf.Sub("target"), csv = tf.Sub("csv");
                // tempaction "2" deletes archives and keeps text files on close, as
                // ClosingAppliesTheWorkFolderAction shows.
                tf.SetUser("tempdir", work, "outdir", target, "csvoutdir", csv, "tempaction", "2",
                    "memid", memberServer.Id, "mempass", memberServer.Pass);
                var setup = tf.Start();
                // Each SetComment call also saves its rows to user.xml before the window below is
                // opened.
                var kekka = testFolder.SetComment(setup, TGCommentKind.KEKKACOME, "KY", "馬名", "IDM");
                kekka.WireMode = WriteMode.ADDWRITE;  // a second run of the writers would add the text twice
                kekka.SaveSetting();
                testFolder.SetComment(setup, TGCommentKind.RACECOME, "BA", "レース名", "距離");
                var gaibu = testFolder.SetComment(setup, TGCommentKind.GAIBUSISU, "KY", "IDM");
                // パドック指数 from TY goes after IDM, and the second SaveSetting stores both.
                gaibu.AddITem("TY", " ", "パドック指数", 1);
                gaibu.SaveSetting();
                // the first horse of 240106 has no 直前情報
                string tyb = Path.Combine(tf.Dir, "sampledata", "TYB240106.txt");
                // Skip(1) drops the file's first line, and the rest is rewritten in the same
                // encoding.
                File.WriteAllLines(tyb, lines(tyb).Skip(1), sjis);
                testFolder.SetComment(setup, TGCommentKind.USERCSV, "KY", "馬名", "IDM");

                var f = new Fmain();
                f.Show();
                // Five output check boxes are switched on before the date list is fetched.
                foreach (var chk in new[] { "chkKekka", "chkracekome", "chkkijozz", "chkGaibusisu", "chkCSV" })
                    testFolder.Field<CheckBox>(f, chk).Checked = true;
                testFolder.Field<Button>(f, "btGetDateRange").PerformClick();
                var start = testFolder.Field<ComboBox>(f, "cmbStart");
                var end = testFolder.Field<ComboBox>(f, "cmbEnd");
                var go = testFolder.Field<Button>(f, "btGetFiles");
                start.SelectedIndex = -1;  // a typed date that is not in the list
                go.PerformClick();
                // Starting with a date not in the list leaves the start button disabled.
                Assert.False(go.Enabled);
                // Fetching the range again lists the dates newest first; once both ends are chosen
                // from it, the button is enabled again.
                testFolder.Field<Button>(f, "btGetDateRange").PerformClick();
                Assert.Equal(new[] { "20240107", "20240106" }, start.Items.Cast<string>());
                start.SelectedItem = "20240106";
                end.SelectedItem = "20240107";
                Assert.True(go.Enabled);
                go.PerformClick();
                var mess = testFolder.Field<TextBox>(f, "txtbMess");
                // PumpUntil keeps the window's messages flowing, for up to 60 seconds, until the
                // finishing message for 240106 appears.
                testFolder.PumpUntil(() => mess.Text == "240106日終了");

                // Eight unpacked text files are in the work folder.
                Assert.Equal(8, Directory.GetFiles(work, "*.txt").Length);
                string kc = Path.Combine(target, "MY_DATA", "KEK_COM", "2024");
                // Four 結果 comment files, compared after sorting by name.
                Assert.Equal(new[] { "KC062411.dat", "KC062412.dat", "KC082411.dat", "KC082412.dat" },
                    Directory.GetFiles(kc).Select(Path.GetFileName).OrderBy(n => n));
                // 馬名 and IDM with space separators follow the horse key, one CRLF line per horse.
                Assert.StartsWith("0624110101,シンボリアオバ  32.9 \r\n", File.ReadAllText(Path.Combine(kc, "KC062411.dat"), sjis));
                // 上書き: the second date's races join the first date's in the same file
                Assert.Equal(4, File.ReadAllLines(Path.Combine(target, "MY_DATA", "RACE_COM", "2024", "RC06241.dat"), sjis).Length);
                // The odds table goes out as a CSV named after the date.
                Assert.StartsWith("0624110101,3,5,,1,,, 18.0,  6.0,,0.0,  82.8, 195.3,",
                    File.ReadAllText(Path.Combine(target, "HY_DATA", "OD240106.csv"), sjis));
                // The first outer-index item, IDM, lands under d_1 without its point: 32.9 on the
                // 結果 line above becomes 329 here.
                Assert.Equal("06241101,329,315,631\r\n06241102,523,524,339\r\n",
                    File.ReadAllText(Path.Combine(target, "JRDB_DATA", "2024", "d_1", "062411.csv"), sjis));
                Assert.True(File.Exists(Path.Combine(target, "JRDB_DATA", "2024", "d_2", "082412.csv")));
                // Under d_2 the first horse's value is empty, matching the TYB line removed above.
                Assert.StartsWith("06241101,,", File.ReadAllText(Path.Combine(target, "JRDB_DATA", "2024", "d_2", "062411.csv"), sjis));
                // The CSV gets a header of item names, then values joined by commas, each line
                // ending in one.
                Assert.StartsWith("馬名,IDM,\r\nシンボリアオバ, 32.9,\r\n", File.ReadAllText(Path.Combine(csv, "JC240106.csv"), sjis));

                // Closing applies tempaction 2: archives go and text files stay.
                f.Close();
                Assert.Empty(Directory.GetFiles(work, "*.lzh"));
                Assert.Equal(8, Directory.GetFiles(work, "*.txt").Length);
            }
        }

        [Fact]
        public void CheckedKindsWriteTheirCommentsWithoutTrashWords()
        {
            using (var tf = new testFolder())
            using (new memberServer(Path.Combine(tf.Dir, "sampledata")))
            {
                string target = tf.Sub("target");
                var hami = tf.StartMember(tf.Sub("work"), target);
                testFolder.SetComment(hami, TGCommentKind.YOSOUCOME, "KY", "馬名");
                testFolder.SetComment(hami, TGCommentKind.KOLCOME, "KY", "IDM");
                testFolder.SetComment(hami, TGCommentKind.JISOUCOME, "KY", "総合指数");
                testFolder.SetComment(hami, TGCommentKind.RACECOME, "BA", "レース名");
                testFolder.SetComment(hami, TGCommentKind.KEKKACOME, "KY", "馬名");
                // The trash word is taken out of written text, so ニューイヤーステークス is written as
                // ニューイヤー.
                hami.SettingCont.ListTrashWords.Add("ステークス");
                // 結果 is not switched on, so no KEK_COM folder is made even though its rows are
                // set.
                foreach (var k in new[] { TGCommentKind.YOSOUCOME, TGCommentKind.KOLCOME, TGCommentKind.JISOUCOME, TGCommentKind.RACECOME })
                    hami.commentWriteSwitch(k, true);
                testFolder.Convert(hami, "20240107", "20240107");

                string my = Path.Combine(target, "MY_DATA");
                var ky = hami.dicDatacontainer["KY"].TableAFile.Rows[0];
                // 予想 comments are keyed by KY's first column, while the KOL1 and KOL2 lines below
                // use the long second key, the same value DoRead puts in nkey.
                Assert.Equal("0624120101," + ky["馬名"] + " ", lines(Path.Combine(my, "YOS_COM", "2024", "YC062412.dat"))[0]);
                Assert.Equal("202401070601020101," + ky["IDM"] + " ", lines(Path.Combine(my, "KOL1_COM", "2024", "K1062412.dat"))[0]);
                Assert.Equal("202401070601020101," + ky["総合指数"] + " ", lines(Path.Combine(my, "KOL2_COM", "2024", "K2062412.dat"))[0]);
                // The race file holds one line per race, keyed by the race key.
                Assert.Equal(new[] { "06241201,3歳未勝利 ", "06241202,ニューイヤー " }, lines(Path.Combine(my, "RACE_COM", "2024", "RC06241.dat")));
                Assert.False(Directory.Exists(Path.Combine(my, "KEK_COM")));
            }
        }

        [Fact]
        public void OverwriteReplacesTheSameIdAndAddAppendsToIt()
        {
            using (var tf = new testFolder())
            using (new memberServer(Path.Combine(tf.Dir, "sampledata")))
            {
                string target = tf.Sub("target");
                var hami = tf.StartMember(tf.Sub("work"), target);
                testFolder.SetComment(hami, TGCommentKind.KEKKACOME, "KY", "馬名");
                // ADDWRITE is set in memory only, without SaveSetting, and still governs the
                // write.
                testFolder.SetComment(hami, TGCommentKind.KOLCOME, "KY", "IDM").WireMode = WriteMode.ADDWRITE;
                hami.commentWriteSwitch(TGCommentKind.KEKKACOME, true);
                hami.commentWriteSwitch(TGCommentKind.KOLCOME, true);
                string kc = Path.Combine(tf.Sub("target/MY_DATA/KEK_COM/2024"), "KC062412.dat");
                string k1 = Path.Combine(tf.Sub("target/MY_DATA/KOL1_COM/2024"), "K1062412.dat");
                // Seeds a line for another key holding a comma, and an old line for the first
                // horse, before conversion.
                File.WriteAllText(kc, "0624129901,残す,x\r\n0624120101,古い\r\n", sjis);
                File.WriteAllText(k1, "202401070601020101,古い \r\n", sjis);
                testFolder.Convert(hami, "20240107", "20240107");

                var ky = hami.dicDatacontainer["KY"].TableAFile.Rows[0];
                var kcLines = lines(kc);
                // The other key's line survives, its text now quoted because it holds a comma.
                Assert.Equal("0624129901,\"残す,x\"", kcLines[0]);
                // Overwrite leaves one line for the key, holding only the new text.
                Assert.Equal(new[] { "0624120101," + ky["馬名"] + " " }, kcLines.Where(l => l.StartsWith("0624120101,")));
                // Add mode appends the new text after the old on the same line.
                Assert.Equal(new[] { "202401070601020101,古い " + ky["IDM"] + " " }, lines(k1).Where(l => l.StartsWith("202401070601020101,")));
                Assert.Equal(6, lines(k1).Length);
            }
        }

        [Fact]
        public void DownloadedArchiveIsUnpackedIntoTheWorkFolder()
        {
            using (var tf = new testFolder())
            using (new memberServer(Path.Combine(tf.Dir, "sampledata")))
            {
                string work = tf.Sub("work");
                tf.SetUser("tempdir", work, "memid", memberServer.Id, "mempass", memberServer.Pass);
                var hami = tf.Start();
                bool done = false;
                hami.onDownCompletedAll += () => done = true;
                // The downloaded-name list must exist before downloading; doMelt unpacks each name
                // in it.
                hami.WBC.ListDownedFilenames = new List<string>();
                hami.WBC.TgDate = "240106";
                // Only the Kyi kind for 240106 is fetched.
                hami.WBC.downDataFile("Kyi");
                testFolder.PumpUntil(() => done);
                hami.WBC.ListDownedFilenames.Add(work + "/BAC240106.lzh");  // not downloaded
                hami.doMelt();

                // Each archive gets its own message: success for KYI and an error for the BAC name
                // that was never downloaded.
                Assert.Contains(work + "/KYI240106.lzh解凍終了", tf.Messages);
                Assert.Contains(work + "/BAC240106.lzh解凍中にエラー発生", tf.Messages);
                // The unpacked text matches the sample byte for byte.
                Assert.Equal(File.ReadAllBytes(Path.Combine(tf.Dir, "sampledata", "KYI240106.txt")), File.ReadAllBytes(Path.Combine(work, "KYI240106.txt")));
            }
        }

        /// <summary>
        /// Checks each tempaction value against the files it leaves: 1 deletes both, 2 keeps text,
        /// 3 keeps archives, and 4 keeps both.
        /// </summary>
        [Theory]
        [InlineData("1", new string[0])]
        [InlineData("2", new[] { "a.txt" })]
        [InlineData("3", new[] { "a.lzh" })]
        [InlineData("4", new[] { "a.lzh", "a.txt" })]
        public void ClosingAppliesTheWorkFolderAction(string action, string[] left)
        {
            using (var tf = new testFolder())
            {
                string work = tf.Sub("work");
                tf.SetUser("tempdir", work, "tempaction", action);
                File.WriteAllText(Path.Combine(work, "a.lzh"), "");
                File.WriteAllText(Path.Combine(work, "a.txt"), "");
                // OnClosing is called directly, without a window.
                tf.Start().OnClosing();
                Assert.Equal(left, Directory.GetFiles(work).Select(Path.GetFileName).OrderBy(n => n));
            }
        }
    }
}
