/*
 * Coordinates the settings, web downloads, LZH extraction, per-kind data containers and comment
 * writers behind a WinForms front end, and relays their messages through its own events. The
 * constructor forwards events from settingControler and webConn, but secondInit has to run after
 * the form has subscribed, because it loads the settings and reports problems at once. The calls
 * depend on each other in order: getCheckFileList fills listDate, DoDownLoard filters it and
 * downloads every enabled kind per day, doMelt extracts what was downloaded, and DoMakeComment
 * reads the day's text files into containers and runs the enabled writers. OnClosing cleans the
 * working folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace welsano
{
    public class supervisor
    {

        public readonly settingControler SettingCont;
        public readonly utilLZH utlzh;
        private webConn wbc;

        public webConn WBC
        {
            get
            {
                return wbc;
            }
        }
        /// <summary>
        /// Filled only by getCheckFileList, so DoDownLoard cannot run before it.
        /// </summary>
        private List<string> listDate;
        /// <summary>
        /// Dates from listDate within the requested range with their first two characters removed,
        /// set by DoDownLoard; DoMakeComment iterates this, so it needs a download call first.
        /// </summary>
        private List<string> listdaterange;
        /// <summary>
        /// Keyed by each file kind's KindName. DoMakeComment looks files up by the upper-cased
        /// first two characters of their names, so a file reaches a container only when those
        /// characters equal a key.
        /// </summary>
        public readonly Dictionary<String, dataContainer> dicDatacontainer;

        private List<userWedgeController> listUserWedgeController;
        public List<userWedgeController> ListUserWedgeController
        {
            get
            {
                return listUserWedgeController;
            }
        }
        private List<tgCommentWriter> listCommentWriter;
        public List<tgCommentWriter> ListCommentWrite
        {
            get
            {
                return listCommentWriter;
            }
        }
        /// <summary>
        /// winformに伝えるデリゲート
        /// </summary>
        public event Action<string> onPublishMessage;
        public event Action<string> onGetDowndata;
        public event Action onDownCompletedAll;

        /// <summary>
        /// Each relay checks for subscribers first, so events raised before the form subscribes are
        /// dropped instead of throwing.
        /// </summary>
        public supervisor()
        {
            SettingCont = new settingControler();
            SettingCont.onError += new Action<string>((string mess) =>
            {
                if (onPublishMessage != null)
                {
                    onPublishMessage.Invoke(mess);
                }
            });
            utlzh = new utilLZH();

            wbc = new webConn(SettingCont);
            wbc.onDownCompletedAll += new Action(() =>
            {
                if (onDownCompletedAll != null)
                {
                    onDownCompletedAll.Invoke();
                }
            });
            wbc.onGetDowndata += new Action<string>((string mess) =>
            {
                if (onGetDowndata != null)
                {
                    onGetDowndata.Invoke(mess);
                }
            });
            dicDatacontainer = new Dictionary<string, dataContainer>();

        }

        /// <summary>
        /// Mainformからしか呼ばれない。new後マネージャがイベント受け取るのに時差があるので
        /// </summary>
        public void secondInit()
        {
            // Settings must be loaded before the kind list is read, since the containers are built
            // from it.
            SettingCont.loadSetting();
            SettingCont.ListDownFileKind.ForEach((settingControler.fileKind getfn) =>
            {
                // The kind named "Pach" gets no data container. Two kinds with the same KindName
                // would make Add throw.
                if (getfn.Name != "Pach")
                {
                    dicDatacontainer.Add(getfn.KindName, new dataContainer(getfn.Name, SettingCont));
                }
            });

            dicDatacontainer.Values.ToList().ForEach((dtc) =>
            {
                dtc.onError += new Action<string>((string mess) =>
                {
                    if (onPublishMessage != null)
                    {
                        onPublishMessage.Invoke(mess);
                    }
                });

            });





            // The writers are built from the wedge controllers, so this assignment must come
            // before initTgCommentWriter runs.
            listUserWedgeController = initUserWedge();
            listCommentWriter = initTgCommentWriter();
            checkSetting();

        }

        private void checkSetting()
        {
            string mess = "";
            if (SettingCont.ID == "")
            {
                mess += "IDを設定して下さい。\r\n";
            }
            if (SettingCont.Pass == "")
            {
                mess += "会員パスワードを設定して下さい。\r\n";
            }
            if (SettingCont.TempDir == "")
            {
                mess += "作業用フォルダを設定して下さい。\r\n";
            }
            if (SettingCont.OutDir == "")
            {
                mess += "ターゲットがインストールされているフォルダを設定して下さい。\r\n";
            }
            // Raised even when every setting is present, in which case the message is an empty
            // string.
            onPublishMessage.Invoke(mess);
        }

        public void commentWriteSwitch(TGCommentKind tk,bool iswrite)
        {
            // There is one writer per comment kind, so the first match is the only one.
            listCommentWriter.Find((e)=> {
               return e.Tgcomekind == tk;
            }).IsWrite = iswrite;
        }

        public string connectTest()
        {
            return wbc.connectTest();
        }


        public List<string> getCheckFileList()
        {
            listDate = wbc.getCheckFileList();
            return listDate;
        }

        private void downDataFile(string fn)
        {
            wbc.downDataFile(fn);
        }

        /// <summary>
        /// Dates are compared as integers, so listDate entries and both bounds must be numeric
        /// strings or int.Parse throws FormatException. Bounds are inclusive.
        /// </summary>
        public void DoDownLoard(string startday, string endday)//日々DL用
        {
            //hanteiでlistDateからdate抽出済み
            listdaterange = listDate.Where<string>((d) =>
            {
                return int.Parse(d) >= int.Parse(startday) &&
                int.Parse(d) <= int.Parse(endday);
            })
            .Select((d) =>
            {
                return d.Substring(2);
            }).ToList<string>();
            // Cleared on each run so doMelt extracts only this run's archives.
            wbc.ListDownedFilenames = new List<string>();
            listdaterange.ForEach((s) =>
            {
                SettingCont.ListDownFileKind.Where((fk) =>
                {
                    return fk.IsDown;
                }).ToList().ForEach((k) =>
                {
                    // The target day is passed through the TgDate property rather than as an
                    // argument, so it is set again before every downDataFile call.
                    wbc.TgDate = s;
                    wbc.downDataFile(k.Name);
                });
            });
        }

        public void DoMakeComment()//日々コメ生成
        {
            onGetDowndata.Invoke("書き込み開始");
            listdaterange.ForEach((d) =>
            {
                // Picks every text file in TempDir whose name ends with the day string, one per
                // data kind.
                List<string> tempkinds = Directory.GetFiles(SettingCont.TempDir + "\\", "*" + d + ".txt").ToList<string>();
                dicDatacontainer.Values.ToList<dataContainer>().ForEach((dc) =>
                {
                    // Flags are reset per day so a container that finds no file for this day is
                    // not taken as having data from the previous day.
                    dc.HasData = false;
                });
                tempkinds.ForEach((e) =>
                {
                    // A file name shorter than two characters makes Substring throw; names with
                    // unknown prefixes are skipped.
                    if (dicDatacontainer.ContainsKey(Path.GetFileNameWithoutExtension(e).Substring(0, 2).ToUpper()))
                    {
                        // The "20" removed in DoDownLoard is put back before the date is handed to
                        // DoRead.
                        dicDatacontainer[Path.GetFileNameWithoutExtension(e).Substring(0, 2).ToUpper()].DoRead(e, "20" + d);
                    }
                });
                onGetDowndata.Invoke(d + "日開始");
                listCommentWriter.ForEach((cw) =>
                {
                    // Only writers switched on through commentWriteSwitch produce files, each
                    // reporting its kind when done.
                    if (cw.IsWrite)
                    {
                        cw.MakeCommentFile(d);
                        onGetDowndata.Invoke(cw.Tgcomekind + "終了");
                    }

                });
                onGetDowndata.Invoke(d + "日終了");
            });
        }

        public void OnClosing()
        {
            tempAction();
        }

        private void tempAction()
        {
            // "1" deletes every file in TempDir, "2" only .lzh archives, "3" only .txt files, and
            // any other value keeps everything. The extension test is case-sensitive, so ".LZH"
            // files survive case "2".
            switch (SettingCont.TempAction)
            {
                case "1":
                    Directory.GetFiles(SettingCont.TempDir).ToList<string>()
                        .ForEach((f) =>
                        {
                            File.Delete(f);
                        });
                    break;
                case "2":
                    Directory.GetFiles(SettingCont.TempDir).Where((f) =>
                    {
                        return Path.GetExtension(f) == ".lzh";
                    }).ToList<string>()
                        .ForEach((f) =>
                        {
                            File.Delete(f);
                        });

                    break;
                case "3":
                    Directory.GetFiles(SettingCont.TempDir).Where((f) =>
                    {
                        return Path.GetExtension(f) == ".txt";
                    }).ToList<string>()
                        .ForEach((f) =>
                        {
                            File.Delete(f);
                        });
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Extracts each archive recorded by the last DoDownLoard into TempDir and publishes the
        /// text DoMeltLZH returns for each.
        /// </summary>
        public void doMelt()
        {
            wbc.ListDownedFilenames.ForEach((fn) => {
                onPublishMessage.Invoke(utlzh.DoMeltLZH(fn, SettingCont.TempDir + "\\"));
                });

        }

        /// <summary>
        /// Same extraction for any list of archives into a chosen folder; a backslash is appended
        /// to outdir.
        /// </summary>
        public void doMelt(List<string> listfns , string outdir)
        {
            listfns.ForEach((fn) => {

                onPublishMessage.Invoke(utlzh.DoMeltLZH(fn, outdir + "\\"));
            });

        }

        /// <summary>
        /// Builds one wedge controller per comment kind, eight in all, all sharing the settings and
        /// the container dictionary, so data read in DoMakeComment is visible to every one.
        /// </summary>
        private List<userWedgeController> initUserWedge()
        {
            return new List<userWedgeController>() {
                new userWedgeController(TGCommentKind.RACECOME,SettingCont,dicDatacontainer),
                new userWedgeController(TGCommentKind.KEKKACOME,SettingCont,dicDatacontainer),
                new userWedgeController(TGCommentKind.JISOUCOME,SettingCont,dicDatacontainer),
                new userWedgeController(TGCommentKind.KOLCOME,SettingCont,dicDatacontainer),
                new userWedgeController(TGCommentKind.YOSOUCOME,SettingCont,dicDatacontainer),
                new userWedgeController(TGCommentKind.OZZ,SettingCont,dicDatacontainer),
                new userWedgeController(TGCommentKind.GAIBUSISU,SettingCont,dicDatacontainer),
                new userWedgeController(TGCommentKind.USERCSV,SettingCont,dicDatacontainer)
            };
        }
        /// <summary>
        /// Creates one writer per wedge controller in the same order and forwards each writer's
        /// errors to onPublishMessage.
        /// </summary>
        private List<tgCommentWriter> initTgCommentWriter()
        {
            List<tgCommentWriter> listtgcomwr = new List<tgCommentWriter>();
            listUserWedgeController.ForEach((uw) =>
            {
                listtgcomwr.Add(new tgCommentWriter(SettingCont, uw));
            });
            listtgcomwr.ForEach((e) =>
            {
                e.onError += new Action<string>((s) =>
                {
                    if (onPublishMessage != null)
                    {
                        onPublishMessage.Invoke(s);
                    }
                });
            });
            return listtgcomwr;
        }



    }
}
