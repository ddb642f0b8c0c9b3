/*
 * Tests for fetching the date list and downloading data files from a member server. Each test
 * builds a testFolder, starts the application object from it, and runs a memberServer over a data
 * directory inside a using block. Disposing that server is how a test makes the server
 * unreachable. Results are checked through returned values, the server's request log, the messages
 * the fixture collects, and the files left in the work and target folders.
 */
using System.IO;
using System.Linq;
using welsano;
using Xunit;

namespace welsano.Tests
{
    public class webTests
    {
        [Fact]
        public void DateListIsNewestFirstAndNullWhenTheServerIsDown()
        {
            using (var tf = new testFolder())
            {
                // The login is built from memberServer.Id and memberServer.Pass, so it is accepted
                // while the server runs.
                tf.SetUser("memid", memberServer.Id, "mempass", memberServer.Pass);
                var hami = tf.Start();
                using (new memberServer(Path.Combine(tf.Dir, "sampledata")))
                {
                    Assert.Equal(new[] { "20240107", "20240106" }, hami.getCheckFileList());
                }
                // Messages are cleared first, so Single() counts only the message from the call
                // below, made after the server was disposed.
                tf.Messages.Clear();
                Assert.Null(hami.getCheckFileList());
                Assert.NotEmpty(tf.Messages.Single());
            }
        }

        [Fact]
        public void WrongPasswordGetsNoDateList()
        {
            using (var tf = new testFolder())
            using (new memberServer(Path.Combine(tf.Dir, "sampledata")))
            {
                // The password differs from memberServer.Pass, so the login is refused.
                tf.SetUser("memid", memberServer.Id, "mempass", "wrong");
                Assert.Null(tf.Start().getCheckFileList());
            }
        }

        [Fact]
        public void OnTheRaceDayTybComesFromTheTyokuzenAddressAndIsRead()
        {
            using (var tf = new testFolder())
            {
                // today is in yyMMdd form, and prefixing "20" gives the yyyyMMdd dates that
                // Convert takes.
                string today = System.DateTime.Now.ToString("yyMMdd"), data = tf.Sub("data"), target = tf.Sub("target");
                // The 240106 samples are copied under today's date, so the server holds KYI and
                // TYB files for today.
                foreach (var kind in new[] { "KYI", "TYB" })
                    File.Copy(Path.Combine(tf.Dir, "sampledata", kind + "240106.txt"), Path.Combine(data, kind + today + ".txt"));
                var hami = tf.StartMember(tf.Sub("work"), target);
                testFolder.SetComment(hami, TGCommentKind.YOSOUCOME, "KY", "馬名").AddITem("TY", " ", "パドック指数", 1);
                hami.commentWriteSwitch(TGCommentKind.YOSOUCOME, true);
                using (var srv = new memberServer(data))
                {
                    testFolder.Convert(hami, "20" + today, "20" + today);
                    // The log must show a request for today's TYB archive under the tyokuzen path
                    // that ended with status 200.
                    lock (srv.Log) Assert.Contains(srv.Log, l => l.Contains("GET http://www.jrdb.com/member/20" + today + "/tyokuzen/TYB" + today + ".lzh ") && l.EndsWith(" 200 -"));
                }
                Assert.StartsWith("0624110101,シンボリアオバ  50.5 \r\n", File.ReadAllText(
                    Path.Combine(target, "MY_DATA", "YOS_COM", "20" + today.Substring(0, 2), "YC062411.dat"), System.Text.Encoding.GetEncoding(932)));
            }
        }

        [Fact]
        public void AKindMissingOnTheServerIsReportedAndNotUnpacked()
        {
            using (var tf = new testFolder())
            {
                // Removing the OZ file for 240107 makes that one download fail.
                File.Delete(Path.Combine(tf.Dir, "sampledata", "OZ240107.txt"));
                string work = tf.Sub("work");
                var hami = tf.StartMember(work, tf.Sub("target"));
                using (new memberServer(Path.Combine(tf.Dir, "sampledata")))
                {
                    testFolder.Convert(hami, "20240106", "20240107");
                }
                Assert.Contains("Oz240107ダウンロード失敗！", tf.Messages);
                // Four kinds (BAC, KYI, OZ, TYB) over two days give 8 files, minus the missing
                // OZ240107, which leaves 7.
                Assert.Equal(7, hami.WBC.ListDownedFilenames.Count);
                Assert.Equal(new[] { "BAC240106.txt", "BAC240107.txt", "KYI240106.txt", "KYI240107.txt", "OZ240106.txt", "TYB240106.txt", "TYB240107.txt" },
                    Directory.GetFiles(work, "*.txt").Select(Path.GetFileName).OrderBy(n => n));
            }
        }
    }
}
