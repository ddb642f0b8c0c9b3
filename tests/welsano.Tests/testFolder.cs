using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using welsano;
using Xunit;

namespace welsano.Tests
{
    /// <summary>
    /// A working folder of its own holding the shipped settings files and sampledata/, made the
    /// current directory as the program expects.
    /// </summary>
    public class testFolder : IDisposable
    {
        public static readonly string Bin = Path.GetDirectoryName(typeof(testFolder).Assembly.Location);
        public readonly string Dir;
        public readonly List<string> Messages = new List<string>();
        private readonly string oldDir;

        public testFolder()
        {
            Dir = Path.Combine(Path.GetTempPath(), "welsano-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Dir, "sampledata"));
            foreach (var f in new[] { "user.xml", "jrdbconf.xml", "code.xml" })
                File.Copy(Path.Combine(Bin, f), Path.Combine(Dir, f));
            foreach (var f in Directory.GetFiles(Path.Combine(Bin, "sampledata")))
                File.Copy(f, Path.Combine(Dir, "sampledata", Path.GetFileName(f)));
            oldDir = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Dir;
        }

        public string Sub(string name)
        {
            string d = Path.Combine(Dir, name);
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>Writes the settings FstgFolder and FstgidPass would store.</summary>
        public void SetUser(params string[] pairs)
        {
            var doc = XDocument.Load("user.xml");
            for (int i = 0; i < pairs.Length; i += 2)
                doc.Descendants(pairs[i]).First().Value = pairs[i + 1];
            doc.Save("user.xml");
        }

        public string UserValue(string name)
        {
            return XDocument.Load("user.xml").Descendants(name).First().Value;
        }

        /// <summary>Work and target folders and the stand-in's ID and password, as フォルダ設定 and 取得設定 store them.</summary>
        public supervisor StartMember(string work, string target)
        {
            SetUser("tempdir", work, "outdir", target, "memid", memberServer.Id, "mempass", memberServer.Pass);
            return Start();
        }

        /// <summary>supervisor wired as Fmain.init wires it.</summary>
        public supervisor Start()
        {
            var hami = new supervisor();
            hami.onPublishMessage += m => { lock (Messages) Messages.Add(m); };
            hami.onGetDowndata += m => { lock (Messages) Messages.Add(m); };
            hami.secondInit();
            return hami;
        }

        /// <summary>Adds the items one after another and saves them, as コメント設定 does.</summary>
        public static userWedgeController SetComment(supervisor hami, TGCommentKind kind, string file, params string[] items)
        {
            var uwc = hami.ListUserWedgeController.First(u => u.TgCommentName == kind);
            for (int i = 0; i < items.Length; i++)
                uwc.AddITem(file, " ", items[i], i);
            uwc.SaveSetting();
            return uwc;
        }

        /// <summary>Downloads, unpacks and writes the date range as Fmain's handlers do.</summary>
        public static void Convert(supervisor hami, string start, string end)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            bool done = false;
            Action all = null;
            all = () => { hami.doMelt(); hami.onDownCompletedAll -= all; hami.DoMakeComment(); done = true; };
            hami.onDownCompletedAll += all;
            Assert.NotNull(hami.getCheckFileList());
            hami.DoDownLoard(start, end);
            testFolder.PumpUntil(() => done);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>Pumps the form's messages until the condition holds.</summary>
        public static void PumpUntil(Func<bool> done)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.Elapsed.TotalSeconds < 60, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// The member server stand-in (stubs/jrdbserver.py) on a free port of 127.0.0.1, reached as
    /// the proxy of every WebClient.
    /// </summary>
    public class memberServer : IDisposable
    {
        public const string Id = "tester";
        public const string Pass = "secret";
        /// <summary>The stand-in's request log, one line a request.</summary>
        public readonly List<string> Log = new List<string>();
        private readonly Process proc;

        public memberServer(string data)
        {
            proc = Process.Start(new ProcessStartInfo("python3",
                "\"" + Path.Combine(testFolder.Bin, "jrdbserver.py") + "\" --id " + Id + " --password " + Pass + " --port 0 --data \"" + data + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            proc.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (Log) Log.Add(e.Data); };
            proc.BeginErrorReadLine();
            string line = proc.StandardOutput.ReadLine();
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", int.Parse(line.Substring(line.LastIndexOf(':') + 1)));
        }

        public void Dispose()
        {
            proc.Kill();
            proc.WaitForExit();
        }
    }
}
