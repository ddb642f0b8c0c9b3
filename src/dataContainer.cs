/*
 * Loads fixed-width text records into a DataTable of string columns, with the column layout taken
 * from an XML settings file. The constructor reads jrdbconf.xml, picks the definition whose
 * element name shares its first two letters with the domain file name, turns each item into one or
 * more wedge slices, and builds the table's columns from those slices in the same order. DoRead
 * clears the rows, re-encodes each line of the given file to bytes and cuts every slice by byte
 * offset, so the order of values matches the column order. The overload with a year also rebuilds
 * some key columns from fixed positions in the line. Read errors go to onError when it has a
 * subscriber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Data;
using System.Windows;
using System.IO;

namespace welsano
{
    public class dataContainer
    {
        /// <summary>
        /// Ordered slice definitions, one per table column; loardFromFile fills ItemArray by
        /// position, so this order must stay the same as the column order set in initDataTable.
        /// </summary>
        List<wedge> listCutter;
        settingControler stc;

        public readonly string DomainFileName;
        /// <summary>
        /// Upper-cased first two characters of the domain name; Substring throws when the name is
        /// shorter than two characters.
        /// </summary>
        public readonly string DomeinKindName;
        /// <summary>
        /// Set from the matched element's kind attribute, and left null when that element has no
        /// attributes or the settings lookup fails.
        /// </summary>
        string dataKind;
        /// <summary>
        /// 結果を記憶するテーブル
        /// </summary>
        DataTable dt;

        //ヘッダリストを提供する
        List<String> listHeaders;

        /// <summary>
        /// Used both to read the lines and to turn each line back into bytes, so slice offsets and
        /// lengths count bytes, not characters; a double-byte character takes two positions.
        /// </summary>
        Encoding enc;

        public string DataKind
        {
            get { return dataKind; }
        }
        
        public DataTable TableAFile
        {
            get {return dt;}
        }
        
        public List<String> ListHeaders
        {
            get { return listHeaders;}
        }

        bool hasData = false;
        /// <summary>
        /// Set true by DoRead only when at least one row was added; callers can also overwrite it
        /// through the setter.
        /// </summary>
        public bool HasData
        {
            get { return hasData; }
            set { hasData = value; }
        }

        /// <summary>
        /// エラー時に呼び出してもらう
        /// </summary>
        public event Action<string> onError;

        /// <summary>
        /// 指定したドメインファイルを解析できるように読み込む
        /// </summary>
        /// <param name="domain">ドメインファイルの名前</param>
        public dataContainer(string domain, settingControler stc)
        {
            this.stc = stc;

            this.DomainFileName = domain;
            // For a domain such as "ab_file", this yields "AB".
            this.DomeinKindName = domain.Substring(0,2).ToUpper();
            
            /*
             getStringを使うための設定
             */
            enc = Encoding.GetEncoding(932);

            this.listHeaders = new List<string>();

            this.hasData = false;
            this.dt = new DataTable();
            readCutSetting();
        }

        /// <summary>
        /// 設定ファイルから列の定義を読み込む
        /// </summary>
        private void readCutSetting()
        {
            // The load sits outside the try, so a missing or malformed settings file throws out of
            // the constructor instead of reaching the handler below.
            XDocument readdoc = XDocument.Load(@"jrdbconf.xml");
            listCutter = new List<dataContainer.wedge>();
            try
            {
                // Takes the first non-empty descendant of the first filewedge element whose name
                // starts with the same two letters as the domain name, case ignored; First throws
                // InvalidOperationException when nothing matches, which the catch below handles.
                XElement settingElement = readdoc.Descendants()
                    .Where(e => e.Name == "filewedge").First().Descendants()
                    .Where(e => !e.IsEmpty && e.Name.ToString().ToUpper().Substring(0,2) == DomainFileName.ToUpper().Substring(0,2)).First();

                if (settingElement.HasAttributes)
                {
                    this.dataKind = settingElement.Attribute("kind").Value;

                    var itemList = settingElement.Descendants().Where(e=> !e.IsEmpty && e.Name.ToString() == "item").ToList();

                    // Each item becomes one of three kinds of slice: converter slices keep a
                    // converter name, limit slices repeat a fixed width, and plain slices cut len
                    // bytes at point.
                    Action<XElement> createcut = el =>
                        {
                            //converterに指定したものがある場合は、変換する定義は有効
                            if( el.HasAttributes  && el.Attributes("converter").Count() > 0 
                                && el.Attribute("converter").Value != string.Empty)  
                            {
                                     listCutter.Add(
                                        new wedge(
                                        el.Descendants("name").First().Value,
                                        int.Parse(el.Descendants("len").First().Value),
                                        int.Parse(el.Descendants("point").First().Value),
                                        el.Attribute("converter").Value
                                     ));
                            }
                            else if(  //locationが指定してあるindexでない場合
                                el.HasAttributes && el.Attributes("limit").Count() > 0 
                                && el.Attribute("limit").Value != string.Empty)
                            {
                                // With occur 3, limit 4 and point 10, the loop adds name0 at byte
                                // 10, name1 at 14 and name2 at 18, each 4 bytes long.
                                int loop = int.Parse(el.Attribute("occur").Value);
                                int rem = int.Parse(el.Attribute("limit").Value);

                                for (int i = 0; i < loop; i++)
                                {
                                    listCutter.Add(
                                        new wedge(
                                        el.Descendants("name").First().Value+i.ToString(),
                                        rem,
                                        int.Parse(el.Descendants("point").First().Value) + (i * rem),
                                        "none"
                                     ));
                                    }
                            }
                            else //基本は固定長ファイルなので、指定文字列で切る感じ
                            {
                                listCutter.Add(
                                    new wedge(
                                        el.Descendants("name").First().Value,
                                        int.Parse(el.Descendants("len").First().Value),
                                        int.Parse(el.Descendants("point").First().Value), 
                                        "none"));
                            }
                            // One header is added per item, while a limit item adds several
                            // slices, so ListHeaders can be shorter than the column list.
                            this.listHeaders.Add(el.Descendants("name").First().Value);
                        };

                    // Only InvalidOperationException is caught, so a non-numeric len, point, occur
                    // or limit makes int.Parse throw out of the constructor.
                    itemList.ForEach(createcut);
                }
            }
            catch (InvalidOperationException ex)
            {
                if(onError != null)
                {
                    onError(ex.Message);
                }
                else
                {
                    //コンストラクタから呼ばれるので、まだ受け取り手がいない。黙って列無しにせず知らせる
                    System.Windows.Forms.MessageBox.Show(DomainFileName + "の切り出し設定が読み込めませんでした。" + ex.Message);
                }
                // Returning here skips initDataTable, so the table keeps the unnamed, column-less
                // instance made in the constructor.
                return;
            }

            initDataTable(this.listCutter);
        }

        /// <summary>
        /// データテーブルを初期化する
        /// </summary>
        /// <param name="listW"></param>
        private void initDataTable(List<wedge> listW)
        {
            dt = new DataTable(this.DomainFileName);
            // Every column is a string; two items with the same name make Columns.Add throw,
            // because column names must be unique.
            listW.ForEach(e => dt.Columns.Add(new DataColumn(e.Name, typeof(string))));
        }


        /// <summary>
        /// 指定したファイル名から読み取りを行う
        /// </summary>
        /// <param name="fn">ファイル名</param>
        public void DoRead(string fn)
        {
            this.hasData = false;
            // Clear removes rows but keeps the columns, so one container can read several files
            // with the same layout in turn.
            dt.Clear();
            loardFromFile(fn);
            if(dt.Rows.Count >0)
            { this.hasData = true; }
        }

        public void DoRead(string fn, string year)
        {
            this.hasData = false;
            dt.Clear();
            loardFromFile(fn,year);
            if (dt.Rows.Count > 0)
            { this.hasData = true; }

        }

        /// <summary>
        ///     実際にファイルを読み取る
        /// </summary>
        /// <param name="fn"></param>
        private void loardFromFile(string fn)
        {
            try
            {
                // A line shorter than a slice's start plus length makes GetString throw; the catch
                // then ends the file, while rows added before that line stay in the table.
                string[] lines = File.ReadAllLines(fn, enc);
                DataRow row;

                if (lines.Length == 0 || dt == null)
                {
                    return;
                }

                foreach (string line in lines)
                {
                    byte[] oneline = enc.GetBytes(line);
                    List<string> tempList = new List<string>();
                    listCutter.ForEach(c =>
                        {
                            if (c.converter != "none") //コード変換が必要な場合
                            {
                                // The converter name and the raw slice go to the settings
                                // controller, and its return value is stored in place of the
                                // slice.
                                tempList.Add(stc.getCodeContent(c.converter, enc.GetString(oneline, c.start, c.rlength)));
                            }
                            else if (c.rlength > 30) // ファイルの最後の解析で末尾のスペースを消す？
                            {
                                // Only slices longer than 30 bytes are trimmed; shorter ones keep
                                // their padding spaces.
                                tempList.Add(enc.GetString(oneline, c.start, c.rlength).Trim());
                            }
                            else
                            {
                                tempList.Add(enc.GetString(oneline, c.start, c.rlength));
                            }
                        });
                    row = dt.NewRow();
                    row.ItemArray = tempList.ToArray();
                    dt.Rows.Add(row);

                }
            }
            catch (Exception ex)
            {
                // With no subscriber, the exception is dropped and DoRead sets HasData from
                // whatever rows were added before the failure.
                if (onError != null)
                {
                    onError(ex.Message);
                }
            }
        }

        private void loardFromFile(string fn, string year)
        {
            try
            {
                string[] lines = File.ReadAllLines(fn, enc);
                DataRow row;

                if (lines.Length == 0 || dt == null)
                {
                    return;
                }

                foreach (string line in lines)
                {
                    byte[] oneline = enc.GetBytes(line);
                    List<string> tempList = new List<string>();
                    listCutter.ForEach(c =>
                    {
                        // Converter slices are checked first, so a key column that also has a
                        // converter takes this path instead of the key rebuilding below.
                        if (c.converter != "none") //コード変換が必要な場合
                        {
                            tempList.Add(stc.getCodeContent(c.converter, enc.GetString(oneline, c.start, c.rlength)));
                        }
                        else if (c.Name == "racekey")
                        {
                            // The key ignores the slice's own start and length: bytes 0-1 are
                            // kept, bytes 2-3 are skipped, and the single hex digits at bytes 4
                            // and 5 become two-digit decimals, so "a" gives "10" and "3" gives
                            // "03"; a non-hex byte throws FormatException and ends the file.
                            string buf_a = enc.GetString(oneline, 0, 2);
                            int buf_b = Convert.ToInt32(enc.GetString(oneline, 4, 1), 16);
                            string buf_c = buf_b.ToString("00");
                            int buf_d = Convert.ToInt32(enc.GetString(oneline, 5, 1), 16);
                            string buf_e = buf_d.ToString("00");
                            string buf_f = enc.GetString(oneline, 6, 2);

                            // With bytes 0-1 "06", byte 4 "a", byte 5 "3" and bytes 6-7 "12", the
                            // key is year followed by "06100312".
                            tempList.Add(year + buf_a + buf_c + buf_e + buf_f);
                        }
                        else if(c.Name == "oldracekey")
                        {
                            // Takes the first eight bytes unchanged except for upper-casing, with
                            // no hex conversion.
                            tempList.Add(enc.GetString(oneline, 0, 8).ToUpper());
                        }
                        else if (c.Name == "kskey")
                        {
                            string buf_a = enc.GetString(oneline, 0, 2);
                            int buf_b = Convert.ToInt32(enc.GetString(oneline, 4, 1), 16);
                            string buf_c = buf_b.ToString("00");
                            int buf_d = Convert.ToInt32(enc.GetString(oneline, 5, 1), 16);
                            string buf_e = buf_d.ToString("00");
                            string buf_f = enc.GetString(oneline, 6, 2);
                            // Same layout as racekey with bytes 8-9 appended, making a key two
                            // characters longer.
                            string buf_g = enc.GetString(oneline, 8, 2);

                            tempList.Add(year + buf_a + buf_c + buf_e + buf_f + buf_g);
                        }
                        else if (c.rlength > 30) // ファイルの最後の解析で末尾のスペースを消す？
                        {
                            tempList.Add(enc.GetString(oneline, c.start, c.rlength).Trim());
                        }
                        else
                        {
                            tempList.Add(enc.GetString(oneline, c.start, c.rlength));
                        }
                    });
                    row = dt.NewRow();
                    row.ItemArray = tempList.ToArray();
                    dt.Rows.Add(row);

                }
            }
            catch (Exception ex)
            {
                if (onError != null)
                {
                    onError(ex.Message);
                }
            }
        }

        /// <summary>
        /// 切り出すための情報を記録しておく
        /// </summary>
        private class wedge
        {
            public readonly string Name;
            /// <summary>
            /// Start and rlength are byte positions in the encoded line; converter holds "none"
            /// when no conversion applies, and the readers test for that exact text.
            /// </summary>
            public readonly int start;
            public readonly int rlength;
            public readonly string converter;

            /// <summary>
            /// Parameter order differs from field order: rlength comes before start, so every
            /// caller passes len before point.
            /// </summary>
            public wedge(string name, int rlength, int start, string converter)
            {
                this.Name = name;
                this.rlength = rlength;
                this.start = start;
                this.converter = converter;
            }
        }
    }
}
