/*
 * Exercises userWedgeController directly and through the FstgComment dialog, each test in a fresh
 * testFolder whose supervisor comes from testFolder.Start. The tests cover how comment rows are
 * ordered, saved and reloaded with their write mode, and how trash words are stored at once. They
 * also cover what the preview and DoRead produce from the sample files, that the placeholder stays
 * last, how horses are joined to their race, and what comes back with no data or no item.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using welsano;
using Xunit;

namespace welsano.Tests
{
    public class commentTests
    {
        private static userWedgeController wedge(supervisor hami, TGCommentKind kind)
        {
            // First throws if the supervisor holds no controller for the kind.
            return hami.ListUserWedgeController.First(u => u.TgCommentName == kind);
        }

        /// <summary>Reads every sample file as 表示テスト does.</summary>
        private static void readSamples(supervisor hami)
        {
            // The container key is the file name's first two letters upper-cased, so
            // "KYI240107.txt" feeds "KY"; a prefix with no container throws.
            foreach (var f in Directory.GetFiles("sampledata", "*.txt"))
                hami.dicDatacontainer[Path.GetFileName(f).Substring(0, 2).ToUpper()].DoRead(f);
        }

        [Fact]
        public void CommentRowsAreSavedInOrderWithTheModeAndUnsavedEditsAreDropped()
        {
            using (var tf = new testFolder())
            {
                // The empty commentsetting element is rewritten in its self-closing form, so the
                // save and reload below start from that form.
                File.WriteAllText("user.xml", File.ReadAllText("user.xml").Replace("<commentsetting></commentsetting>", "<commentsetting />"));
                var uwc = wedge(tf.Start(), TGCommentKind.KEKKACOME);
                // Starting from [----], these calls give [馬名, ----], then [馬名, IDM, ----], then
                // [馬名, 情報指数, IDM, ----]. Index 3 then puts レース名 before the placeholder, and
                // delItem(1) drops 情報指数.
                uwc.AddITem("KY", " ", "馬名", 0);      // 追加↓ on the placeholder
                uwc.AddITem("KY", " ", "IDM", 1);       // 追加↓ on 馬名
                uwc.AddITem("KY", " ", "情報指数", 1);  // 追加↑ on IDM
                uwc.AddITem("BA", " ", "レース名", 3);  // 追加↓ on IDM
                uwc.delItem(1);
                // Stored as "KY,,,馬名" and expected back unchanged after the reload.
                uwc.ListWedgeSetting[0].Separator = ",";  // a separator that is the stored field separator too
                uwc.WireMode = WriteMode.ADDWRITE;
                uwc.SaveSetting();

                // A second supervisor reads user.xml again, so the assertions check only what was
                // saved.
                var hami = tf.Start();
                var again = wedge(hami, TGCommentKind.KEKKACOME);
                Assert.Equal(new[] { "KY,,,馬名", "KY, ,IDM", "BA, ,レース名" },
                    again.ListWedgeSetting.Where(w => !w.IsTerminal).Select(w => w.FileName + "," + w.Separator + "," + w.ItemName));
                Assert.Equal(WriteMode.ADDWRITE, again.WireMode);
                // Loading once more through the list overload takes this kind from four rows to
                // seven, three more than the reload gave.
                hami.SettingCont.LoadUserWedgeSetting(hami.ListUserWedgeController);  // the kinds never saved are skipped
                Assert.Equal(7, again.ListWedgeSetting.Count);

                again.AddITem("KY", " ", "脚質", 0);
                again.WireMode = WriteMode.OVERWRITE;
                // LoardUserSetting rebuilds the list from the stored rows. The unsaved 脚質 and the
                // extra rows are gone, leaving three rows and the placeholder, and the mode
                // returns to the stored ADDWRITE.
                again.LoardUserSetting();
                Assert.Equal(4, again.ListWedgeSetting.Count);
                Assert.Equal("馬名", again.ListWedgeSetting[0].ItemName);
                Assert.Equal(WriteMode.ADDWRITE, again.WireMode);
            }
        }

        [Fact]
        public void TrashWordsAreStoredAtOnceAndTheLastOneCanBeDeleted()
        {
            using (var tf = new testFolder())
            {
                var dlg = new FstgComment(tf.Start());
                dlg.Show();
                var words = testFolder.Field<ListBox>(dlg, "lsbNoWords");
                foreach (var w in new[] { "ZZ", "YY" })
                {
                    testFolder.Field<TextBox>(dlg, "txtbTrashWord").Text = w;
                    testFolder.Field<Button>(dlg, "btNGWAdd").PerformClick();
                }
                // A fresh supervisor already sees both words in click order, so each add is
                // written at once.
                Assert.Equal(new[] { "ZZ", "YY" }, tf.Start().SettingCont.ListTrashWords);
                words.SelectedIndex = 1;
                testFolder.Field<Button>(dlg, "btNGWDell").PerformClick();
                Assert.Equal(new[] { "ZZ" }, words.Items.Cast<string>());
                Assert.Equal(new[] { "ZZ" }, tf.Start().SettingCont.ListTrashWords);
                // Deleting the only word left must empty both the list box and the stored list.
                words.SelectedIndex = 0;
                testFolder.Field<Button>(dlg, "btNGWDell").PerformClick();
                Assert.Empty(words.Items);
                Assert.Empty(tf.Start().SettingCont.ListTrashWords);
            }
        }

        [Fact]
        public void PreviewGivesOneLinePerHorseAndOnePerRace()
        {
            using (var tf = new testFolder())
            {
                var hami = tf.Start();
                readSamples(hami);
                var kekka = testFolder.SetComment(hami, TGCommentKind.KEKKACOME, "KY", "馬名", "脚質");
                var race = testFolder.SetComment(hami, TGCommentKind.RACECOME, "BA", "レース名", "芝ダ障害コード");

                // Column 2 is val, the joined values.
                var horses = kekka.DoRead().Rows.Cast<System.Data.DataRow>().Select(r => r[2].ToString()).ToList();
                // One value per KY row; each is a katakana name, a space, a running-style word and
                // the trailing separator.
                Assert.Equal(hami.dicDatacontainer["KY"].TableAFile.Rows.Count, horses.Count);
                Assert.Matches("^[ァ-ヶー]+ (逃げ|先行|差し|追込|好位差し|自在) $", horses[0]);
                // Three races, with 芝ダ障害コード shown as ダート, 芝 or 障害.
                Assert.Equal(new[] { "3歳未勝利 ダート ", "ニューイヤーステークス 芝 ", "障害4歳以上未勝利 障害 " },
                    race.DoRead().Rows.Cast<System.Data.DataRow>().Select(r => r[2].ToString()));
            }
        }

        [Fact]
        public void PreviewButtonJoinsEachHorseWithItsOwnDaysTyb()
        {
            using (var tf = new testFolder())
            {
                var hami = tf.Start();
                // The TY item goes in at index 1, after 馬名, so each line pairs a horse with its
                // own パドック指数.
                testFolder.SetComment(hami, TGCommentKind.YOSOUCOME, "KY", "馬名").AddITem("TY", " ", "パドック指数", 1);
                var dlg = new FstgComment(hami);
                dlg.Show();
                testFolder.Field<Button>(dlg, "btDispTest").PerformClick();  // no kind chosen yet: nothing to show
                testFolder.Field<Button>(dlg, "btYosouC").PerformClick();
                testFolder.Field<Button>(dlg, "btDispTest").PerformClick();
                // Lines are split on CRLF with empty entries dropped, so a trailing line break
                // adds no line.
                var shown = testFolder.Field<TextBox>(dlg, "txtbDispTest").Text.Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
                // Eight lines, each a katakana name, spaces, a one-decimal number and the trailing
                // space.
                Assert.Equal(8, shown.Length);
                Assert.All(shown, l => Assert.Matches("^[ァ-ヶー]+ +[0-9]+\\.[0-9] $", l));
            }
        }

        [Fact]
        public void ChoosingAKindShowsItsFilesItemsAndAddsOnlyAnItemChosenForIt()
        {
            using (var tf = new testFolder())
            {
                var hami = tf.Start();
                var dlg = new FstgComment(hami);
                dlg.Show();
                var items = testFolder.Field<ListBox>(dlg, "lsbItems");
                var after = testFolder.Field<Button>(dlg, "btAddToTableAfter");
                testFolder.Field<Button>(dlg, "btKekkaC").PerformClick();
                testFolder.Field<ListBox>(dlg, "lsbInputFile").SelectedIndex = 1;
                // 馬名 is chosen while the 結果 kind is shown, then the kind switches to the race
                // comment.
                items.SelectedItem = "馬名";
                testFolder.Field<Button>(dlg, "btRaceC").PerformClick();
                // Switching kinds replaces the item list with BA's headers.
                Assert.Equal(hami.dicDatacontainer["BA"].ListHeaders, items.Items.Cast<string>());
                // The stale 馬名 choice adds nothing, leaving only the placeholder.
                after.PerformClick();
                var race = wedge(hami, TGCommentKind.RACECOME);
                Assert.Single(race.ListWedgeSetting);
                items.SelectedItem = "レース名";
                // With no current grid cell the chosen item still goes in, before the placeholder.
                testFolder.Field<DataGridView>(dlg, "dgvItem").CurrentCell = null;
                after.PerformClick();
                Assert.Equal(new[] { "レース名", "----" }, race.ListWedgeSetting.Select(w => w.ItemName));
            }
        }

        [Fact]
        public void TheListAlwaysEndsWithThePlaceholder()
        {
            using (var tf = new testFolder())
            {
                var uwc = wedge(tf.Start(), TGCommentKind.YOSOUCOME);
                uwc.AddITem("KY", " ", "馬名", 0);
                uwc.AddITem("KY", " ", "IDM", 2);  // 追加↓ with the placeholder's 項目名 cell current
                // After the clamp put IDM at index 1, index 2 is the placeholder's, so delItem
                // ignores it.
                uwc.delItem(2);
                Assert.Equal(new[] { "馬名", "IDM", "----" }, uwc.ListWedgeSetting.Select(w => w.ItemName));
                Assert.True(uwc.ListWedgeSetting.Last().IsTerminal);
            }
        }

        [Fact]
        public void EachHorseGetsTheValuesOfItsOwnRace()
        {
            using (var tf = new testFolder())
            {
                var hami = tf.Start();
                // Both files are read for the same date.
                hami.dicDatacontainer["KY"].DoRead("sampledata/KYI240107.txt", "20240107");
                hami.dicDatacontainer["BA"].DoRead("sampledata/BAC240107.txt", "20240107");
                var uwc = wedge(hami, TGCommentKind.KOLCOME);
                // kskey from KY comes first, then the race name from BA, found by key prefix.
                uwc.AddITem("KY", " ", "kskey", 0);
                uwc.AddITem("BA", " ", "レース名", 1);
                var rows = uwc.DoRead().Rows.Cast<System.Data.DataRow>().ToList();

                // The key is KY's first column and nkey its second. val starts with the kskey and
                // ends with the race name and its separator.
                Assert.Equal("0624120101", rows[0][0]);
                Assert.Equal("202401070601020101", rows[0][1]);
                Assert.Equal("202401070601020101 3歳未勝利 ", rows[0][2]);
                // The fourth and the last horse pick up the names of their own races.
                Assert.Equal("202401070601020201 ニューイヤーステークス ", rows[3][2]);
                Assert.Equal("202401070801020102 障害4歳以上未勝利 ", rows.Last()[2]);
            }
        }

        [Fact]
        public void NothingIsMadeWithoutDataOrWithoutItems()
        {
            using (var tf = new testFolder())
            {
                var hami = tf.Start();
                // Before any file is read the base file has no data, so DoRead gives an empty
                // table, while OZZ gives null.
                Assert.Equal(0, testFolder.SetComment(hami, TGCommentKind.KEKKACOME, "KY", "馬名").DoRead().Rows.Count);
                Assert.Null(wedge(hami, TGCommentKind.OZZ).DoRead());
                readSamples(hami);
                // With data but no items, YOSOUCOME still gives no rows.
                Assert.Equal(0, wedge(hami, TGCommentKind.YOSOUCOME).DoRead().Rows.Count);
                // After reading, OZZ returns the OZ container's table instance itself.
                Assert.Equal(hami.dicDatacontainer["OZ"].TableAFile, wedge(hami, TGCommentKind.OZZ).DoRead());
            }
        }
    }
}
