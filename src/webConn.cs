/*
 * Downloads data files over HTTP with network credentials taken from the settings object, and
 * reports progress as text through the onGetDowndata event. Each public operation first builds a
 * fresh WebClient through initConnection. connectTest and downDataFile return before the transfer
 * finishes and report from completion handlers, while getCheckFileList blocks until the list
 * arrives. downDataFile shares downCounter across calls, so onDownCompletedAll fires once every
 * started download has finished. TgDate and ListDownedFilenames must be set before downloading,
 * because the handlers read and add to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;

namespace welsano
{
    public class webConn
    {
        private const string preurl = "http://www.jrdb.com/member/data/";
        private const string realPreurl = "http://www.jrdb.com/member/";
        private settingControler stc;
        private WebClient wc;
        private string stcCondition;
        public event Action<string> onGetDowndata;
        private string tgdate;
        public event Action onDownCompletedAll;
        private int downCounter = 0;
        private List<string> listDownedFilenames;
        public string TgDate { get { return this.tgdate; } set { this.tgdate = value; } }
        public int DownCounet { get { return this.downCounter; } }
        public List<string> ListDownedFilenames { get { return this.listDownedFilenames; } set { this.listDownedFilenames = value; } }

        public webConn(settingControler stc)
        {
            this.stc = stc;
        }

        /// <summary>
        /// Returns false, leaving a message in stcCondition, when ID or Pass is null or the client
        /// cannot be created. Each call replaces wc, so handlers attached to an earlier client stay
        /// on that client and are not carried over.
        /// </summary>
        private bool initConnection()
        {
            if (stc.ID != null && stc.Pass != null)
            {
                try
                {
                    wc = new WebClient();
                    wc.Credentials = new NetworkCredential(stc.ID, stc.Pass);
                }
                catch (Exception e)
                {
                    stcCondition = e.Message; 
                    return false;
                }
                return true;
            }
            else
            {
                stcCondition = "ＩＤとパスワードが設定されていません。";
                return false;
            }
        }

        /// <summary>
        /// The returned string only says a test is running; the real result comes later through
        /// onGetDowndata, and only if something is subscribed.
        /// </summary>
        public string connectTest()
        {
            if (!initConnection())
            {
                return stcCondition;
            }
            wc.DownloadDataCompleted += (s, e) =>
            {
                if (onGetDowndata != null)
                {
                    if (e.Error != null)
                    {
                        onGetDowndata("接続テストに失敗しました。");
                    }
                    else
                    {
                        string[] bu = Encoding.UTF8.GetString(e.Result).Split(new string[] {"\r\n"},StringSplitOptions.None);
                        // Success means the first line of the downloaded list starts with "JRDB";
                        // any transfer error or other content counts as failure.
                        if (bu[0].StartsWith("JRDB"))
                        {
                            onGetDowndata("接続成功！");
                        }
                        else
                        {
                            onGetDowndata("接続テストに失敗しました。");
                        }
                    }
                }
            };
            Uri u = new Uri("http://www.jrdb.com/member/data/lst/Jrdb.lst");
            wc.DownloadDataAsync(u);
            return "テスト中・・・";
        }

        public List<string> getCheckFileList()
        {
            if (!initConnection())
            {
                return null;
            }
            try
            {
                byte[] ba = wc.DownloadData("http://www.jrdb.com/member/data/lst/Jrdb.lst");
                string[] sa = Encoding.UTF8.GetString(ba).Split(new string[] { "\r\n" }, StringSplitOptions.None);
                // Drops empty lines and names starting with "JRDB9", rewrites each remaining name,
                // e.g. "JRDB123456.lzh" becomes "20123456", and reverses the list order.
                return sa.Where((st) => { return !st.StartsWith("JRDB9") && st != ""; }).Select((st) => { return st.Replace("JRDB", "20").Replace(".lzh", ""); }).Reverse().ToList();
            }
            catch (Exception e)
            {
                onGetDowndata(e.Message);
                return null;
            }
        }

        public void downDataFile(string fn)
        {
            // The count goes up before the connection check, so the failure path below decrements
            // it again to keep the count balanced.
            downCounter++;
            onGetDowndata(fn + tgdate + "ダウンロード開始");
            if (!initConnection())
            {
                onGetDowndata(stcCondition);
                downCounter--;
                return;
            }
            Uri u = null;
            if (fn.ToUpper() == "TYB")
            {
                // Builds today's date as two-digit year, month and day, the same shape as tgdate;
                // only a TYB request for today uses the dated path under realPreurl.
                if (DateTime.Now.Year.ToString().Substring(2) + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00") == tgdate)
                {
                    u = new Uri(realPreurl + "20" + tgdate + "/tyokuzen/TYB" + tgdate + ".lzh");
                }
                else
                {
                    u = new Uri(preurl + fn + "/" + fn.ToUpper() + tgdate + ".lzh");
                }
            }
            else
            {
                u = new Uri(preurl + fn + "/" + fn.ToUpper() + tgdate + ".lzh");
            }
            string tgFname = fn + tgdate;
            wc.DownloadFileCompleted += (s, e) =>
            {
                if (e.Error == null)
                {
                    downCounter--;
                    // Reaching zero means this was the last outstanding download, so the all-done
                    // message and onDownCompletedAll follow.
                    if (downCounter == 0)
                    {
                        onGetDowndata("全ファイルのダウンロード完了");
                        listDownedFilenames.Add(e.UserState.ToString());
                        if (onDownCompletedAll != null)
                        {
                            onDownCompletedAll();
                        }
                    }
                    else
                    {
                        onGetDowndata(tgFname + "ダウンロード完了" + downCounter.ToString());
                        listDownedFilenames.Add(e.UserState.ToString());
                    }
                }
                else
                {
                    // Failed downloads still count down and can trigger completion, but their
                    // names are not added to listDownedFilenames.
                    downCounter--;
                    onGetDowndata(tgFname + "ダウンロード失敗！");
                    if (downCounter == 0)
                    {
                        onGetDowndata("それでも全ファイルのダウンロード完了");
                        if (onDownCompletedAll != null)
                        {
                            onDownCompletedAll();
                        }
                    }
                }
            };
            // The local path is passed again as the user state, and the handler reads it back from
            // e.UserState to record the downloaded file.
            wc.DownloadFileAsync(u, stc.TempDir + "/" + fn.ToUpper() + tgdate + ".lzh",stc.TempDir + "/" + fn.ToUpper() + tgdate + ".lzh");
        }
    }
}
