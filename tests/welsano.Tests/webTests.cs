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
                tf.SetUser("memid", memberServer.Id, "mempass", memberServer.Pass);
                var hami = tf.Start();
                using (new memberServer(Path.Combine(tf.Dir, "sampledata")))
                {
                    Assert.Equal(new[] { "20240107", "20240106" }, hami.getCheckFileList());
                }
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
                tf.SetUser("memid", memberServer.Id, "mempass", "wrong");
                Assert.Null(tf.Start().getCheckFileList());
            }
        }

        [Fact]
        public void AKindMissingOnTheServerIsReportedAndNotUnpacked()
        {
            using (var tf = new testFolder())
            {
                File.Delete(Path.Combine(tf.Dir, "sampledata", "OZ240107.txt"));
                string work = tf.Sub("work");
                var hami = tf.StartMember(work, tf.Sub("target"));
                using (new memberServer(Path.Combine(tf.Dir, "sampledata")))
                {
                    testFolder.Convert(hami, "20240106", "20240107");
                }
                Assert.Contains("Oz240107ダウンロード失敗！", tf.Messages);
                Assert.Equal(5, hami.WBC.ListDownedFilenames.Count);
                Assert.Equal(new[] { "BAC240106.txt", "BAC240107.txt", "KYI240106.txt", "KYI240107.txt", "OZ240106.txt" },
                    Directory.GetFiles(work, "*.txt").Select(Path.GetFileName).OrderBy(n => n));
            }
        }
    }
}
