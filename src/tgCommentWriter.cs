/*
 * Writes rows read through userWedgeController.DoRead into files under the folders held by
 * settingControler. The folder, file prefix, key length and writer method are chosen once in the
 * constructor from the controller's comment kind, and MakeCommentFile runs that writer for a year
 * string. The five comment kinds group rows by a column-0 prefix into one .dat file per prefix,
 * merge each with the file already on disk by row id (replacing or appending text), and write
 * id,value lines. The other kinds write an odds-matrix CSV, one index CSV per item in d_N folders,
 * or a header plus raw lines. Every file is written in code page 932, and most write errors reach
 * onError subscribers as messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace welsano
{
    public class tgCommentWriter
    {
        private settingControler stc;
        private userWedgeController uwc;
        private string tgOutDir;
        private string preFileName;
        /// <summary>
        /// Takes the first 5 or 6 characters of a row's column 0; rows sharing that prefix go to
        /// one file, e.g. with length 6 "2401011201" goes to key "240101".
        /// </summary>
        private Func<string, string> getFileNameKey;
        /// <summary>
        /// Set again on each makeCommentForTF call from uwc.WireMode, so a mode change takes effect
        /// on the next call.
        /// </summary>
        private Func<DataTable, DataTable, DataTable> wirteModeExecuter;
        /// <summary>
        /// Picks the column whose text becomes the line id in writeToFile. It is the same column
        /// that idComp compares for the kind, and readExistingFile puts a read id into both
        /// columns, so an id written and read back matches a new row with that id.
        /// </summary>
        private Func<DataRow, string> idtypeManager;
        /// <summary>
        /// Replaced by each writer with a fresh DoRead result on every call.
        /// </summary>
        private DataTable currentReadDt;
        private bool isWrite;
        private Action<string> doMakeComment;

        /// <summary>
        /// Set only for the five comment kinds; the merges use it in Except/Intersect so rows match
        /// on id text alone, not on their values.
        /// </summary>
        private IEqualityComparer<DataRow> idComp;

        // error
        private Action<string> errorHandler;
        public event Action<string> onError
        {
            add { this.errorHandler += value; }
            remove { this.errorHandler -= value; }
        }

        public tgCommentWriter(settingControler stc, userWedgeController uwc)
        {
            this.stc = stc;
            this.uwc = uwc;
            this.isWrite = false;

            this.init();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void init()
        {
            // A kind not listed leaves every delegate unset.
            switch (this.uwc.TgCommentName)
            {
                case TGCommentKind.RACECOME:
                    this.tgOutDir = "\\MY_DATA\\RACE_COM\\";
                    this.preFileName = "RC";
                    this.getFileNameKey = s => { return s.Substring(0, 5); };
                    this.doMakeComment = this.makeCommentForTF;
                    this.idtypeManager = r => { return r[0].ToString(); };
                    this.idComp = new CommentRowComparerOldID();
                    break;
                case TGCommentKind.KEKKACOME:
                    this.tgOutDir = "\\MY_DATA\\KEK_COM\\";
                    this.preFileName = "KC";
                    this.getFileNameKey = s => { return s.Substring(0, 6); };
                    this.doMakeComment = this.makeCommentForTF;
                    this.idtypeManager = r => { return r[0].ToString(); };
                    this.idComp = new CommentRowComparerOldID();
                    break;
                case TGCommentKind.KOLCOME:
                    this.tgOutDir = "\\MY_DATA\\KOL1_COM\\";
                    this.preFileName = "K1";
                    this.getFileNameKey = s => { return s.Substring(0, 6); };
                    this.doMakeComment = this.makeCommentForTF;
                    this.idtypeManager = r => { return r[1].ToString(); };
                    this.idComp = new CommentRowComparerNewID();
                    break;
                case TGCommentKind.JISOUCOME:
                    this.tgOutDir = "\\MY_DATA\\KOL2_COM\\";
                    this.preFileName = "K2";
                    this.getFileNameKey = s => { return s.Substring(0, 6); };
                    this.doMakeComment = this.makeCommentForTF;
                    this.idtypeManager = r => { return r[1].ToString(); };
                    this.idComp = new CommentRowComparerNewID();
                    break;
                case TGCommentKind.YOSOUCOME:
                    this.tgOutDir = "\\MY_DATA\\YOS_COM\\";
                    this.preFileName = "YC";
                    this.getFileNameKey = s => { return s.Substring(0, 6); };
                    this.doMakeComment = this.makeCommentForTF;
                    this.idtypeManager = r => { return r[0].ToString(); };
                    this.idComp = new CommentRowComparerOldID();
                    break;
                // No id column or comparer here because makeOZZCSV writes whole races without
                // merging with an existing file.
                case TGCommentKind.OZZ:
                    this.tgOutDir = "\\HY_DATA\\";
                    this.preFileName = "OD";
                    this.getFileNameKey = s => { return s.Substring(0, 5); };
                    this.doMakeComment = this.makeOZZCSV;
                    break;
                case TGCommentKind.GAIBUSISU:
                    this.tgOutDir = "\\JRDB_DATA\\";
                    this.preFileName = "JD";
                    this.getFileNameKey = s => { return s.Substring(0, 6); };
                    this.doMakeComment = this.makeOuterIndex;
                    this.idtypeManager = r => { return r[0].ToString(); };
                    break;
                case TGCommentKind.USERCSV:
                    // Empty because makeCSVFile builds its path from stc.CsvOutDir instead.
                    this.tgOutDir = "";
                    this.preFileName = "JC";
                    this.getFileNameKey = s => { return s.Substring(0, 5); };
                    this.doMakeComment = this.makeCSVFile;
                    break;
                default: break;
            }
        }

        public TGCommentKind Tgcomekind
        {
            get { return this.uwc.TgCommentName; }
        }

        public bool IsWrite
        {
            get
            {
                return this.isWrite;
            }
            set
            {
                this.isWrite = value;
            }
        }

        /// <summary>
        /// The comment and index writers use the first two characters of year as the folder "20yy";
        /// the OZZ and CSV writers append the whole string to the file name.
        /// </summary>
        public void MakeCommentFile(string year)
        {
            this.doMakeComment(year);
        }

        #region 出力制御

        /// <summary>
        /// OZZ-快速度指数
        /// </summary>
        /// <param name="year"></param>
        private void makeOZZCSV(string year)
        {
            this.checkYearFolder(this.stc.OutDir + this.tgOutDir);
            this.currentReadDt = this.uwc.DoRead();

            // When nothing is read, no file is written and any earlier output stays as it was.
            if (this.currentReadDt == null || currentReadDt.Rows.Count < 1)
            { return; }

            var dataList = this.currentReadDt.Rows.Cast<DataRow>().ToList();
            var sb = new StringBuilder();

            dataList.ForEach(r =>
            {
                // A failing race reports its message and the loop goes on with the next race.
                try
                {
                    // One DataRow holds a whole race: head count, win and place odds per horse,
                    // and the flat list of pair odds.
                    var tousu = int.Parse(r["登録頭数"].ToString());
                    var raceid = r["oldracekey"].ToString();
                    var ozz = this.initListOzz(tousu);
                    // Trace with tousu 3: makeListOzz reads pair odds 0–16 for horse 1, 17–32 for
                    // horse 2 and 33–47 for horse 3. The loop below inserts list i at index i+1 of
                    // an 18-slot "0.0" row, so ozz[i][j] for j>i holds pair (i,j) and ozz[i][i]
                    // stays "0.0"; e.g. ozz[0][1] = odds 0 and ozz[1][2] = odds 17.
                    var tanpuku = this.makeListOzz(tousu, r);

                    //code 単勝と複勝を先頭に連結
                    for (int i = 0; i < ozz.Count; i++)
                    { ozz[i].InsertRange(i + 1, tanpuku[i]); }

                    //code 対角線から右を複写
                    for (int i = 1; i < ozz.Count; i++)
                    {
                        // Fills the lower triangle from the upper one, e.g. ozz[1][0] = ozz[0][1].
                        // Only entries placed by the insert step are read, so the row order does
                        // not matter.
                        var tempList = ozz[i];
                        for (int j = 0; j < i; j++)
                        {
                            tempList[j] = ozz[j][i];
                        }
                    }

                    //出力
                    for (int i = 0; i < tousu; i++)
                    {
                        var outList = new List<string>();
                        // Line layout: race key plus two-digit horse number, head count, 5 and an
                        // empty field, horse number and two empty fields, win odds, place odds and
                        // an empty field, then 17 pair odds. Each item gets a trailing comma, so
                        // every line ends with a comma.
                        outList.Add(raceid + (i + 1).ToString("00"));
                        outList.Add(tousu.ToString());
                        outList.Add("5,");
                        outList.Add((i + 1).ToString() + ",,");
                        outList.Add(r["単勝オッズ" + i.ToString()].ToString());
                        outList.Add(r["複勝オッズ" + i.ToString()].ToString() + ",");
                        outList.AddRange(ozz[i].GetRange(0, 17));
                        outList.ForEach(ou => sb.Append(ou).Append(","));
                        sb.Append("\r\n");
                    }

                }
                catch (Exception ex)
                { this.errorHandler(ex.Message); }
            });

            // The single file, prefix + year + ".csv", is replaced on each call.
            try
            { File.WriteAllText(this.stc.OutDir + this.tgOutDir + this.preFileName + year + ".csv", sb.ToString(), Encoding.GetEncoding(932)); }
            catch (Exception ex)
            { this.errorHandler(ex.Message); }
        }

        /// <summary>
        /// リストの初期化
        /// </summary>
        /// <param name="tosu"></param>
        /// <returns></returns>
        private List<List<string>> initListOzz(int tosu)
        {
            var ret = new List<List<string>>();

            for (int i = 0; i < tosu; i++)
            {
                var temp = new List<string>();

                // 18 slots per horse; pairs the row does not supply stay "0.0".
                for (int ii = 0; ii < 18; ii++)
                { temp.Add("0.0"); }

                ret.Add(temp);
            }
            return ret;
        }

        /// <summary>
        /// 組み合わせ列挙
        /// </summary>
        /// <param name="tosu"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private List<List<string>> makeListOzz(int tosu, DataRow row)
        {
            var ret = new List<List<string>>();
            var wrnum = 0;

            for (int i = 0; i < tosu; i++)
            {
                var tempList = new List<string>();
                // Horse i has 17-i partners after it, so the counter walks an 18-horse upper
                // triangle whatever tousu is, and horse i's list always starts at the same column
                // number.
                int count = 17 - i;

                for (int ii = 0; ii < count; ii++)
                {
                    tempList.Add(row["連勝オッズ" + wrnum.ToString()].ToString());
                    wrnum++;
                }
                ret.Add(tempList);
            }
            return ret;
        }

        /// <summary>
        /// 外部指数
        /// </summary>
        /// <param name="year"></param>
        private void makeOuterIndex(string year)
        {
            // E.g. year "2401" gives folder "2024".
            var yy = "20" + year.Substring(0, 2);
            string preFoldername = this.checkYearFolder(this.stc.OutDir + this.tgOutDir + yy);

            this.currentReadDt = this.uwc.DoRead();

            if (this.currentReadDt == null || currentReadDt.Rows.Count < 1)
            { return; }

            // For this kind the key is the first 6 characters of column 0, one output file per key
            // in each item folder.
            var keylist = this.currentReadDt.Rows.OfType<DataRow>().Select(r => { return this.getFileNameKey(r[0].ToString()); }).Distinct().ToList();
            var arGSWedege = new string[] { userWedgeController.gaibusisuWedegeStr };

            //分割数(項目ごとに区切りが付くので、最後の空の分を除く。空の値も1項目に数える)
            var buntai = this.currentReadDt.Rows[0][2].ToString().Split(arGSWedege, StringSplitOptions.None).Length - 1;
            // Item count comes from the first row only; e.g. "a S b S S" with separator S splits
            // into 4 pieces, giving 3 items, with the empty one counted.
            if (buntai < 1) { return; }
            for (int i = 0; i < buntai; i++)
            {
                keylist.ForEach(r => {
                    // One folder per item index: item 0 goes to d_1, item 1 to d_2.
                    string preFS = "d_" + (i + 1).ToString() + "\\";
                    if (!Directory.Exists(preFoldername + preFS))
                        Directory.CreateDirectory(preFoldername + preFS);
                    
                    var sb = new StringBuilder();
                    // Each distinct 8-character prefix of column 0 under this key becomes one
                    // line.
                    var openkeys = this.currentReadDt.Rows.OfType<DataRow>().Where(fr => this.getFileNameKey(fr[0].ToString()) == r).Select(fr => fr[0].ToString().Substring(0, 8)).Distinct().ToList();
                    openkeys.ForEach(ru => {
                        sb.Append(ru);
                        // Rows in the group are ordered by the rest of column 0 as text, which
                        // fixes the column order of their values on the line.
                        var rowdatas = this.currentReadDt.Rows.OfType<DataRow>().Where(fr => fr[0].ToString().Substring(0, 8) == ru).OrderBy(fr => fr[0].ToString().Substring(8)).ToList();

                        rowdatas.ForEach(udata => {
                            string val = udata[2].ToString().Split(arGSWedege, StringSplitOptions.None)[i];
                            // Only item i of each row is written, trimmed and with periods
                            // removed, e.g. " 12.5" becomes "125".
                            sb.Append(",").Append(val.Trim().Replace(".",""));
                        });
                        sb.Append("\r\n");
                    });

                    try
                    {
                        // The file is named by the 6-character key and replaced on each call.
                        File.WriteAllText(preFoldername + preFS + r + ".csv", sb.ToString(), Encoding.GetEncoding(932));
                    }
                    catch (Exception ex)
                    {
                        this.errorHandler(ex.Message);
                    }
                });
            }
        }

        /// <summary>
        /// 汎用csv
        /// </summary>
        /// <param name="year"></param>
        private void makeCSVFile(string year)
        {
            // The name is "JC" + year + ".csv" in the CSV folder; unlike the other writers, a
            // write error here reaches the caller rather than onError.
            string preFolder = this.checkYearFolder(this.stc.CsvOutDir);
            string writeFilename = preFolder + this.preFileName + year;

            this.currentReadDt = this.uwc.DoRead();

            if (this.currentReadDt == null || currentReadDt.Rows.Count < 1)
            { return; }

            var sb = new StringBuilder();

            //code ヘッダの追加
            this.uwc.ListWedgeSetting.ForEach(ls => {
                // Settings named "----" add no header column.
                if (ls.ItemName != "----")
                { sb.Append(ls.ItemName).Append(","); }
            });
            sb.Append("\r\n");

            //code 平文データの追加
            (from DataRow dr in this.currentReadDt.Rows select dr).ToList().ForEach(dr => sb.Append(dr[2]).Append("\r\n"));

            // Column 2 of each row is written verbatim as a line, so it must already be
            // comma-separated text.
            File.WriteAllText(writeFilename + ".csv", sb.ToString(), Encoding.GetEncoding(932));
        }

        /// <summary>
        /// Matches rows on column 1 text; the hash uses the same text so Except and Intersect group
        /// equal ids.
        /// </summary>
        private class CommentRowComparerNewID : IEqualityComparer<DataRow>
        {
            #region IEqualityComparer<DataRow> メンバ

            public bool Equals(DataRow x, DataRow y)
            {
                return x[1].ToString() == y[1].ToString();
            }

            public int GetHashCode(DataRow obj)
            {
                return obj[1].ToString().GetHashCode();
            }

            #endregion
        }
        /// <summary>
        /// Same as above but keyed on column 0 text.
        /// </summary>
        private class CommentRowComparerOldID : IEqualityComparer<DataRow>
        {
            #region IEqualityComparer<DataRow> メンバ

            public bool Equals(DataRow x, DataRow y)
            {
                return x[0].ToString() == y[0].ToString();
            }

            public int GetHashCode(DataRow obj)
            {
                return obj[0].ToString().GetHashCode();
            }

            #endregion
        }

        private void makeCommentForTF(string year)
        {
            // With fewer than two wedge settings nothing is read or written.
            if (this.uwc.ListWedgeSetting.Count < 2)
            { return; }

            if (this.uwc.WireMode == WriteMode.OVERWRITE)
            {
                this.wirteModeExecuter = this.margeTableOverwrite;
            }
            else
            {
                this.wirteModeExecuter = this.margeTableAddwrite;
            }

            string yy = "20" + year.Substring(0, 2);
            string preFoldername = this.checkYearFolder(this.stc.OutDir + this.tgOutDir + yy);

            this.currentReadDt = this.uwc.DoRead();

            if (this.currentReadDt == null || currentReadDt.Rows.Count < 1)
            { return; }

            // One .dat file per distinct key prefix in the read rows.
            var keylist = this.currentReadDt.Rows.Cast<DataRow>().Select(r => { return this.getFileNameKey(r[0].ToString()); }).Distinct().ToList();

            //出力準備
            keylist.ForEach(fv =>
            {
                //存在チェック（存在する場合はそのテーブルを読み取り＆新規データテーブルに読み替え）
                var existDt = this.readExistingFile(preFoldername + this.preFileName + fv + ".dat");
                // Starting with the key selects the same rows that produced it, because the key is
                // a prefix of column 0.
                var selectRow = this.currentReadDt.AsEnumerable().Where(r => r.ItemArray[0].ToString().StartsWith(fv));
                var temDt = this.makeTempTable();

                // Copies by position, so the read table's first three columns land in key, nkey
                // and val.
                foreach (DataRow wd in selectRow)
                { temDt.Rows.Add(wd.ItemArray); }

                // The merged table fully replaces the file.
                this.writeToFile(this.wirteModeExecuter(existDt, temDt), preFoldername + this.preFileName + fv + ".dat", "20" + year);
            });
        }

        /// <summary>
        /// Example: existing ids A,B and new ids B,C give A (old), then B and C (new). Except
        /// yields distinct ids, so duplicate existing ids collapse to the first one.
        /// </summary>
        private DataTable margeTableOverwrite(DataTable exestingdt, DataTable newdt)
        {
            var tempdt = this.makeTempTable();
            
            //既存のものから新規のものを引く。（完全一致）
            var exetinglist = exestingdt.AsEnumerable().Except(newdt.AsEnumerable(), this.idComp);
            foreach (DataRow dr in exetinglist)
            { tempdt.Rows.Add(dr.ItemArray); }

            newdt.Rows.OfType<DataRow>().ToList()
                .ForEach(r =>
                {
                    tempdt.Rows.Add(r.ItemArray);
                });

            return tempdt;
        }

        /// <summary>
        /// Example: existing A:"x", B:"y" and new B:"z", C:"w" give A:"x", B:"yz", C:"w", in that
        /// order: existing-only rows, joined rows, new-only rows.
        /// </summary>
        private DataTable margeTableAddwrite(DataTable exestingdt, DataTable newdt)
        {
            var tempdt = this.makeTempTable();

            //comment IDが重複しているものを取得
            var commentid = exestingdt.AsEnumerable().Intersect(newdt.AsEnumerable(), this.idComp);

            //既存のものから新規のものを引く。
            var exetinglist = exestingdt.AsEnumerable().Except(newdt.AsEnumerable(), this.idComp);
            foreach (DataRow dr in exetinglist)
            { tempdt.Rows.Add(dr.ItemArray); }

            //それぞれのアイテムをくっつける
            foreach (var exdr in commentid)
            {
                // Only the first new row with this id is joined; the joined row keeps the existing
                // row's key columns.
                var nwdr = newdt.AsEnumerable().First(r => this.idComp.Equals(r, exdr));
                var val = exdr.ItemArray[2].ToString() + nwdr.ItemArray[2].ToString();
                tempdt.Rows.Add(new object[] { exdr[0], exdr[1], val });
            }


            //くっつけたもの以外の新規のもの
            newdt.AsEnumerable().Except(exestingdt.AsEnumerable(), this.idComp).ToList()
                .ForEach(r =>
                {
                    // New rows whose id is not in the file are added unchanged at the end.
                    tempdt.Rows.Add(r.ItemArray);
                });

            return tempdt;
        }

        /// <summary>
        /// Writes one line per row: the id from idtypeManager, a comma, then the value with its
        /// placeholders restored.
        /// </summary>
        private void writeToFile(DataTable towritede, string fn, string year)
        {
            var sb = new StringBuilder();

            try
            {
                towritede.Rows.OfType<DataRow>().ToList().ForEach(r => {
                    var val =  r[2].ToString();
                    // The placeholders are undone here: "__dott__" becomes a comma, literal quotes
                    // are removed, and "__quote__" becomes a quote. A stored line "A,x,y"
                    // therefore comes back as A,"x,y".
                    sb.Append(this.idtypeManager(r)).Append(",").Append(val.Replace("__dott__", ",").Replace("\"", "").Replace("__quote__", "\"")).Append("\r\n");
                    if (val.StartsWith("\""))
                    { sb.Append("\""); }
                });

                string writeSt = sb.ToString();
                // Each trash word is removed anywhere in the finished text, ids included, after
                // the placeholders are restored.
                this.stc.ListTrashWords.ForEach(tsw => writeSt = writeSt.Replace(tsw, ""));

                File.WriteAllText(fn
                                 ,writeSt
                                 ,Encoding.GetEncoding(932));
            }
            catch (Exception ex)
            {
                // Errors are reported only when something has subscribed to onError.
                if (this.errorHandler != null)
                { this.errorHandler(ex.Message); }
            }
        }
        #endregion

        /// <summary>
        /// フォルダのチェック
        /// </summary>
        /// <param name="dir"></param>
        private string checkYearFolder(string dir)
        {
            // CreateDirectory also creates missing parent folders; the trailing backslash lets
            // callers append a file name directly.
            if (!Directory.Exists(dir))
            { Directory.CreateDirectory(dir); }

            return dir + "\\";
        }

        /// <summary>
        /// ファイルから古いデータを読み取り
        /// </summary>
        /// <param name="fn"></param>
        /// <returns></returns>
        private DataTable readExistingFile(string fn)
        {
            // A missing file gives an empty table, so the merge treats every new row as new.
            var writedt = this.makeTempTable();

            if (!File.Exists(fn))
            { return writedt; }

            //指定するファイルから読む
            try
            {
                var existList = File.ReadAllLines(fn, Encoding.GetEncoding(932));
                foreach (var exr in existList)
                {
                    var rowdt = writedt.NewRow();
                    // The split is on every comma and ignores quotes.
                    var rValues = exr.Split(new string[] { "," }, StringSplitOptions.None);
                    // E.g. "K,1,2,3" gives key K in both id columns and val
                    // "__quote__1__dott__2__dott__3__quote__". A line written earlier as A,"x,y"
                    // reads as '__quote__"x__dott__y"__quote__', and writeToFile strips the
                    // literal quotes, so it is written back identically.
                    if (rValues.Length > 2)
                    {
                        rowdt[0] = rValues[0];
                        rowdt[1] = rValues[0];
                        var sb = new StringBuilder();
                        sb.Append("__quote__");
                        sb.Append(string.Join("__dott__", rValues, 1, rValues.Length - 1));
                        rowdt[2] = sb.Append("__quote__").ToString();

                        writedt.Rows.Add(rowdt);
                    }
                    else if (rValues.Length == 2)
                    {
                        rowdt[0] = rValues[0];
                        rowdt[1] = rValues[0];
                        rowdt[2] = rValues[1];

                        writedt.Rows.Add(rowdt);
                    }
                }
            }
            catch (Exception ex)
            {
                // A read error returns the rows loaded so far.
                if (this.errorHandler != null)
                { this.errorHandler(ex.Message); }
            }


            return writedt;
        }

        /// <summary>
        /// 3項目からなるデータテーブルを作成
        /// </summary>
        /// <returns></returns>
        private DataTable makeTempTable()
        {
            // All three columns are strings: key, nkey and val.
            return new DataTable()
            {
                Columns = { { "key" , typeof(string) } ,
                            { "nkey", typeof(string) } , 
                            { "val" , typeof(string) } }
            };
        }
    }
}
