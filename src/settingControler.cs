/*
 * Loads settings from three XML files in the working directory into properties, lists and a code
 * table, and writes user values back to user.xml. loadSetting reads user.xml, then jrdbconf.xml,
 * then code.xml, and each reader reports its exceptions through onError. SaveUserBaseSetting and
 * SaveUserWedgeSetting reload user.xml from disk, patch it in place and save it. The base save
 * only updates elements that already exist, while the wedge save appends a missing one.
 * getCodeContent answers lookups from the table that loadCodeConv fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
//XML設定ファイルの操作をするクラス
using System.Data;

namespace welsano
{
    public class settingControler
    {
        #region Proterty
        private string tempdir;
        public string TempDir
        {
            get { return tempdir; }
            set { this.tempdir = value; }
        }
        private string outdir;
        public string OutDir
        {
            get { return outdir; }
            set { outdir = value; }
        }
        private string csvoutdir;
        public string CsvOutDir
        {
            get { return csvoutdir; }
            set { csvoutdir = value; }
        }
        private string tempaction;
        public string TempAction { 
            get{return tempaction ;} 
            set{tempaction = value;} 
        }
        private string id;
        public string ID 
        {
            get { return id; }
            set { id = value; }
        }
        private string pass;
        public string Pass 
        {
            get { return pass; }
            set { pass = value; }
        }
        /// <summary>
        /// Replaced with a new list each time a getfilekind element is read, so only the last such
        /// element in jrdbconf.xml survives.
        /// </summary>
        private List<fileKind> listDownFileKind;
        public List<fileKind> ListDownFileKind
        {
            get { return listDownFileKind; }
        }

        /// <summary>
        /// One entry of the download file list, built from an element's text and its kind,
        /// description and isdown attributes.
        /// </summary>
        public class fileKind
        {
            #region Property
            private string name;
            public string Name { get { return name; } }
            private FileKind kind;
            public FileKind Kind { get { return kind; } }
            private string description;
            public string Description { get { return description; } }

            private string kindname;
            public string KindName
            {
                get { return kindname; }
            }

            private bool isDown;
            public bool IsDown { get { return isDown; } }
            #endregion

            public fileKind(string name,string kind,string desc,string isdown)
            {
                this.name = name;
                // Only the texts race, uma and hi are recognised; any other value, including
                // upper-case forms, falls back to UMA.
                switch(kind )
                {
                    case "race":
                        this.kind = FileKind.RACE;
                        break;
                    case "uma":
                        this.kind = FileKind.UMA;
                        break;
                    case "hi":
                        this.kind = FileKind.HI;
                        break;
                    default:
                        this.kind = FileKind.UMA;
                        break;
                }
                this.description = desc;
                // Takes the first two characters of name and upper-cases them, so a name of
                // abc.txt gives AB; a name shorter than two characters makes Substring throw.
                this.kindname = name.Substring(0, 2).ToUpper();
                this.isDown = isdown=="y";
            }
        }

        /// <summary>
        /// Rows of domain, cd and cont strings. loadCodeConv only appends, so loading twice leaves
        /// duplicate rows, and lookups use the first match.
        /// </summary>
        private DataTable codeDt;
        public DataTable CodeTable { get { return codeDt; } }

        private List<string> listTrashWords;
        public List<string> ListTrashWords
        {
            get { return listTrashWords; }
        }
        #endregion

        #region constractor
        public settingControler()
        {
            listDownFileKind = new List<fileKind>();
            listTrashWords = new List<string>();
            codeDt = initCodeTable();
        }
        private DataTable initCodeTable()
        {
            return new DataTable() { Columns = { { "domain", typeof(string) }, { "cd", typeof(string) }, { "cont", typeof(string) } } };
        }
        #endregion
        
        #region Event
        public event Action<string> onError;
        #endregion

        #region method
        /// <summary>
        /// The three readers run in this order and each catches its own errors, so a failure in
        /// user.xml still lets jrdbconf.xml and code.xml load.
        /// </summary>
        public void loadSetting()
        {
            loadUserSetting();
            loadJrdbSetting();
            loadCodeConv();
        }

        private void loadUserSetting()
        {
            try
            {
                XDocument doc=XDocument.Load("user.xml");
                // Descendants walks every level, so an element with a matching name anywhere in
                // the file is applied; a later one overwrites an earlier one.
                //空要素(<memid />)も""として読む。飛ばすとnullが残り、保存で書き込めなくなる
                List<XElement> elment = doc.Descendants().ToList();
                elment.ForEach(e =>
                    {
                        switch (e.Name.ToString())
                        {
                           
                            case "tempdir":TempDir = e.Value; break;
                            case "outdir": OutDir = e.Value; break;
                            case "tempaction": TempAction = e.Value; break;
                            case "memid": ID = e.Value; break;
                            case "mempass": Pass = e.Value; break;
                            case "csvoutdir": CsvOutDir = e.Value; break;
                            // Reloads the trash word list from this element; a second trashwords
                            // element replaces the words of the first.
                            case "trashwords": loadTrashWords(e); break;
                            default:
                                break;
                        }
                    });
            }
            catch (Exception ex)
            {
                this.onError.Invoke(ex.Message + ex.Source + ex.StackTrace);
            }

        }
        private void loadTrashWords(XElement elm)
        {
            listTrashWords.Clear();
            // Picks item elements at any depth under the element. Self-closing items and items
            // with empty text are skipped, so they never reach the list.
            var items = from wi in elm.Descendants() where wi.IsEmpty == false && wi.Name == "item" select wi;
            foreach (var item in items)
            {
                if (item.Value != "")
                {
                    listTrashWords.Add(item.Value);
                }
            }
        }
        private void loadJrdbSetting()
        {
            try
            {
                XDocument doc = XDocument.Load("jrdbconf.xml");
                // Self-closing elements are left out, so an empty getfilekind leaves the current
                // file kind list as it was.
                List<XElement> elment = doc.Descendants().Where(e => e.IsEmpty == false).ToList();
                elment.ForEach(e =>
                {
                    switch (e.Name.ToString())
                    {

                        case "getfilekind": loadFileKind(e);
                            break;
                        default:
                            break;
                    }
                });
            }
            catch (Exception ex)
            {
                this.onError.Invoke(ex.Message + ex.Source + ex.StackTrace);
            }
        }
        /// <summary>
        /// コード変換テーブルの読み込み
        /// </summary>
        private void loadCodeConv()
        {
            try
            {
                XDocument doc = XDocument.Load("code.xml");
                // First throws when no non-empty codeconv element exists; the catch reports it and
                // no rows are added.
                XElement elm = (from e in doc.Descendants() where e.IsEmpty == false && e.Name == "codeconv" select e).First();
                List<XNode> nodes = elm.Nodes().ToList();
                nodes.ForEach(e =>
                    {
                        // Each child element of codeconv names a domain, and every non-empty item
                        // below it becomes one row. For example, a child named kind holding an
                        // item with cd 1 and cont x adds the row kind, 1, x.
                        if (e is XElement)
                        {
                            
                            XElement key = e as XElement;

                            var items = from ee in key.Descendants() where ee.IsEmpty == false && ee.Name=="item" select ee;
                            foreach (var item in items)
                            {
                                // Uses the first cd and the first cont under each item. An item
                                // lacking either makes First throw, which stops all remaining
                                // rows.
                                codeDt.Rows.Add(key.Name, item.Descendants("cd").First().Value, item.Descendants("cont").First().Value);
                            }
                            
                        }
                    });
            }
            catch (Exception ex)
            {
                this.onError.Invoke(ex.Message+ex.Source +ex.StackTrace);
            }
        }

        /// <summary>
        /// user情報を保存
        /// </summary>
        public void SaveUserBaseSetting()
        {
            try
            {
                XDocument doc = XDocument.Load("user.xml");
                // Only direct children of the first setting element are updated. A field with no
                // element in the file is not written, because no element is created.
                List<XElement> elment = doc.Descendants("setting").First().Elements().ToList();
                elment.ForEach(e =>
                {
                    switch (e.Name.ToString())
                    {
                        case "tempdir": e.Value = this.TempDir;
                            break;
                        case "outdir": e.Value = this.OutDir;
                            break;
                        case "csvoutdir": e.Value = this.CsvOutDir;
                            break;
                        case "tempaction": e.Value = this.TempAction;
                            break;
                        case "memid": e.Value = ID;
                            break;
                        case "mempass": e.Value = Pass;
                            break;
                        case "trashwords": saveTrashWords(e);
                            break;
                        default:
                            break;
                    }
                });
                doc.Save("user.xml");
            }
            catch (Exception ex)
            {
                this.onError.Invoke(ex.Message);
            }
        }
        private void saveTrashWords(XElement elm)
        {
            // RemoveAll drops both the old items and any attributes of trashwords. One item per
            // word is then added, empty words included, although the loader skips those again.
            elm.RemoveAll();
            listTrashWords.ForEach(ws =>
            {
                elm.Add(new XElement("item", ws));
            });
        }
        /// <summary>
        /// Stores one comment setting under the first commentsetting element, keyed by the element
        /// name of uwedge, and records writemode as an attribute on it.
        /// </summary>
        public void SaveUserWedgeSetting(XElement uwedge,string  writemode)
        {
            try
            {
                XDocument doc = XDocument.Load("user.xml");
                //空要素(<commentsetting />)も置き場とする。飛ばすと保存も読み込みも失敗する
                XElement elm = (from e in doc.Descendants() where e.Name == "commentsetting" select e).First();

                List<XElement> elmlist = (from e in doc.Descendants() where e.Name == "commentsetting" select e).First().Descendants().ToList();

                // An element with that name at any depth has its attributes and content replaced
                // by all descendant elements of uwedge; otherwise uwedge itself is appended.
                if (elmlist.Exists(el => el.Name == uwedge.Name))
                {
                    (from e in elm.Descendants(uwedge.Name) select e).First().ReplaceAll(uwedge.Descendants());
                }
                else
                {

                    elm.Add(uwedge);
                }
                // The attribute is written after the replace or the add because ReplaceAll also
                // removes attributes. The loaders treat only the text OVERWRITE as overwrite.
                if ((from e in elm.Descendants(uwedge.Name) select e).First().Attribute("writemode")!=null)
                {
                    (from e in elm.Descendants(uwedge.Name) select e).First().Attribute("writemode").Value = writemode;
                }
                else
                {
                    (from e in elm.Descendants(uwedge.Name) select e).First().SetAttributeValue("writemode", writemode);
                }
                doc.Save("user.xml");
            }
            catch (Exception ex)
            {
                this.onError.Invoke(ex.Message);
            }

        }
        /// <summary>
        /// Fills each controller from its saved element. Unlike the save methods there is no catch,
        /// so a missing file or a missing commentsetting element throws to the caller.
        /// </summary>
        public void LoadUserWedgeSetting(List<userWedgeController> listwedge)
        {
            XDocument doc = XDocument.Load("user.xml");
            XElement elm = (from e in doc.Descendants() where e.Name == "commentsetting" select e).First();
            
            listwedge.ForEach(w =>
            {
                //保存されていない種類は、1つを読む方と同じく飛ばす
                if (!elm.Descendants().Any(te => te.Name == w.TgCommentName.ToString())) { return; }
                XElement tmpelm = (from te in elm.Descendants() where te.Name == w.TgCommentName.ToString() select te).First();
                if (tmpelm.Attribute("writemode") != null)
                {
                    // Only the exact text OVERWRITE selects overwrite; any other value, such as 0
                    // or overwrite, gives ADDWRITE. Without the attribute the controller's mode is
                    // left unchanged.
                    w.WireMode = tmpelm.Attribute("writemode").Value == WriteMode.OVERWRITE.ToString() ? WriteMode.OVERWRITE : WriteMode.ADDWRITE;
                }
                // Each descendant's text is split on commas, and the rows are passed in reverse
                // document order. Every row needs at least three parts: a,b,c passes a, b and c,
                // and any extra parts are ignored.
                var noderows = ((from ie in tmpelm.Descendants() select ie.Value.Split(',')).Reverse()).ToList();
                noderows.ForEach(ar => {
                    w.AddITem(ar[0],ar[1],ar[2],0)
                        ;
                });
            });
        }

        public void LoadUserWedgeSetting(userWedgeController uwc)
        {
            XDocument doc = XDocument.Load("user.xml");
            XElement elm = (from e in doc.Descendants() where e.Name == "commentsetting" select e).First();
            if (!elm.Descendants().Any(te => te.Name == uwc.TgCommentName.ToString())) { return; }
            XElement tmpelm = (from te in elm.Descendants() where te.Name == uwc.TgCommentName.ToString() select te).First();
            if (tmpelm.Attribute("writemode") != null)
            {
                uwc.WireMode = tmpelm.Attribute("writemode").Value == WriteMode.OVERWRITE.ToString() ? WriteMode.OVERWRITE : WriteMode.ADDWRITE;
            }
            var noderows = ((from ie in tmpelm.Descendants() select ie.Value.Split(',')).Reverse()).ToList();
            // The text 1,x,y,2 splits into four parts and passes 1, the joined middle x,y, and 2.
            // A text with no comma gives Join a count of -1, which throws.
            noderows.ForEach(ar =>
            {
                // 区切り文字に","があっても、最初と最後の","の間を区切り文字とする
                uwc.AddITem(ar[0], string.Join(",", ar, 1, ar.Length - 2), ar[ar.Length - 1], 0)
                    ;
            });
        }

        private void loadFileKind(XElement xe)
        {
            listDownFileKind = new List<fileKind>();
            // Every non-empty descendant at any depth becomes an entry, with its text as the name.
            // A missing kind, description or isdown attribute throws to the catch in
            // loadJrdbSetting, and entries added before it stay in the new list.
            List<XElement> eList=xe.Descendants().Where(el=>!el.IsEmpty).ToList();
           
            eList.ForEach(el =>
            {
                listDownFileKind.Add(new fileKind(el.Value,
                    el.Attribute("kind").Value,
                    el.Attribute("description").Value,
                    el.Attribute("isdown").Value));
            });
        }
        #endregion

        #region codeconv

        /// <summary>
        /// Doubles single quotes so the value stays inside the quoted literal of a DataTable.Select
        /// filter; O'Neil becomes O''Neil.
        /// </summary>
        private static string escapeFilter(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Looks up cont for domain and cd. If no row matches, it falls back to the domain's row
        /// whose cd is none, and if that is missing too it returns key unchanged. With only the row
        /// x, none, other, asking for domain x and key 5 gives other, while domain y with key 5
        /// gives 5.
        /// </summary>
        public string getCodeContent(string domain,string key)
        {
            List<DataRow> drs = (codeDt.Select("domain ='" + escapeFilter(domain) + "' and cd = '" + escapeFilter(key) +"'")).ToList();
            if (drs.Count>0)
            {
                return drs[0]["cont"].ToString();
            }
            else
            {
                //NONEを検索
                List<DataRow> drs2= (codeDt.Select("domain ='" + escapeFilter(domain) + "' and cd = 'none'")).ToList();
                if (drs2.Count >0)
                {
                    // Only the first matching row's cont is used.
                    return drs2[0]["cont"].ToString();
                }
                else
                {
                    return key;
                }
            }
        }
        #endregion
    }
}
