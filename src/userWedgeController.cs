/*
 * Keeps, for one comment kind, an ordered list of output items (file key, separator, column name)
 * that is kept ending in a placeholder row, and turns the data containers into a key/nkey/val
 * table. The constructor loads the stored list at once. AddITem and delItem never move the
 * placeholder from the end. SaveSetting stores the other rows together with the write mode. DoRead
 * walks the rows of the first item's file and joins rows of the other files by key prefix.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Xml.Linq;

namespace welsano
{
    /// <summary>
    /// コメント種類ごとの出力項目(ファイル種類・区切り文字・項目名)の並びを持ち、
    /// データコンテナの内容からコメントのテーブルを作る。
    /// </summary>
    public class userWedgeController
    {
        /// <summary>
        /// 外部指数の項目どうしの区切り。tgCommentWriter.makeOuterIndexがこれで分割する。
        /// </summary>
        public static readonly string gaibusisuWedegeStr = "|";

        private TGCommentKind tgCommentName;
        public TGCommentKind TgCommentName
        {
            get { return tgCommentName; }
        }

        /// <summary>
        /// Reset to OVERWRITE on every reload before the stored settings are read, and saved as its
        /// enum name.
        /// </summary>
        private WriteMode wireMode;
        public WriteMode WireMode
        {
            get { return wireMode; }
            set { wireMode = value; }
        }

        private wedgeSettingList listWedgeSetting;
        public wedgeSettingList ListWedgeSetting
        {
            get { return listWedgeSetting; }
        }

        private settingControler stc;
        /// <summary>
        /// Shared with the caller and keyed by two-letter file keys such as "KY"; DoRead throws
        /// KeyNotFoundException for an item whose file key is not in it.
        /// </summary>
        private Dictionary<string, dataContainer> dicDatacontainer;

        /// <summary>
        /// グリッドで区切り文字を編集できるようにBindingListにする(Monoは素のListを読み取り専用で表示する)
        /// </summary>
        public class wedgeSettingList : BindingList<wedgeSetting>
        {
            /// <summary>
            /// BindingList has no ForEach of its own; this walks the rows in list order.
            /// </summary>
            public void ForEach(Action<wedgeSetting> action)
            {
                foreach (wedgeSetting w in this) { action(w); }
            }
        }

        /// <summary>
        /// コメント設定の1行。グリッドには宣言順に列が並ぶ。
        /// </summary>
        public class wedgeSetting
        {
            private string fileName;
            public string FileName { get { return fileName; } }
            private string separator;
            /// <summary>
            /// The only member the grid can change; the other three are fixed at construction.
            /// </summary>
            public string Separator
            {
                get { return separator; }
                set { separator = value; }
            }
            private string itemName;
            public string ItemName { get { return itemName; } }
            private bool isTerminal;
            public bool IsTerminal { get { return isTerminal; } }

            public wedgeSetting(string file, string separator, string itemName, bool isTerminal)
            {
                this.fileName = file;
                this.separator = separator;
                this.itemName = itemName;
                this.isTerminal = isTerminal;
            }
        }

        /// <summary>
        /// Loads the stored list at once, so the controller is usable right after construction.
        /// </summary>
        public userWedgeController(TGCommentKind tgk, settingControler stc, Dictionary<string, dataContainer> dicDatacontainer)
        {
            this.tgCommentName = tgk;
            this.stc = stc;
            this.dicDatacontainer = dicDatacontainer;
            LoardUserSetting();
        }

        /// <summary>
        /// 保存されている設定で読み直す(保存していない編集は捨てる)
        /// </summary>
        public void LoardUserSetting()
        {
            // The placeholder is created before the stored rows are read, so the list is never
            // empty.
            wireMode = WriteMode.OVERWRITE;
            //最終行は新規追加用の行
            listWedgeSetting = new wedgeSettingList() { new wedgeSetting("新規追加", "--", "----", true) };
            stc.LoadUserWedgeSetting(this);
        }

        /// <summary>
        /// The index is clamped to Count - 1, so any index at or past the placeholder inserts just
        /// before it: with [馬名, ----], an index of 2 becomes 1 and gives [馬名, IDM, ----]. Added
        /// rows are never terminal, and a negative index throws from Insert.
        /// </summary>
        public void AddITem(string file, string separator, string itemName, int index)
        {
            // 新規追加用の行より後ろには入れない
            listWedgeSetting.Insert(Math.Min(index, listWedgeSetting.Count - 1), new wedgeSetting(file, separator, itemName, false));
        }

        public void delItem(int index)
        {
            // An index at or past the placeholder does nothing, so the placeholder cannot be
            // deleted.
            if (index < listWedgeSetting.Count - 1)
            {
                listWedgeSetting.RemoveAt(index);
            }
        }

        public void SaveSetting()
        {
            // The root element is named after the kind. It gets one item child per non-placeholder
            // row, in list order, holding file, separator and item joined by commas; a separator
            // of "," is stored as "KY,,,馬名".
            XElement uwedge = new XElement(tgCommentName.ToString());
            listWedgeSetting.Where(w => !w.IsTerminal).ToList().ForEach(w =>
            {
                uwedge.Add(new XElement("item", w.FileName + "," + w.Separator + "," + w.ItemName));
            });
            // The write mode goes along as its enum name.
            stc.SaveUserWedgeSetting(uwedge, wireMode.ToString());
        }

        /// <summary>
        /// 現在のデータからコメントのテーブル(key,nkey,val)を作る
        /// </summary>
        public DataTable DoRead()
        {
            // The OZ kind ignores the item list and returns the OZ container's own table, or null
            // when that container is missing or has no data.
            if (tgCommentName == TGCommentKind.OZZ)
            {
                return dicDatacontainer.ContainsKey("OZ") && dicDatacontainer["OZ"].HasData ? dicDatacontainer["OZ"].TableAFile : null;
            }

            DataTable ret = new DataTable() { Columns = { { "key", typeof(string) }, { "nkey", typeof(string) }, { "val", typeof(string) } } };
            List<wedgeSetting> items = listWedgeSetting.Where(w => !w.IsTerminal).ToList();
            // No items, or a base file without data, gives the table with its three columns and no
            // rows.
            if (items.Count == 0 || !dicDatacontainer[items[0].FileName].HasData)
            {
                return ret;
            }

            // One output row per row of the first item's file, in that table's order.
            foreach (DataRow baserow in dicDatacontainer[items[0].FileName].TableAFile.Rows)
            {
                string basekey = baserow[0].ToString();
                string val = "";
                items.ForEach(w =>
                {
                    DataRow dr = baserow;
                    // Items of other files use the first row whose first column is a prefix of the
                    // base key, e.g. race key "06241201" for horse key "0624120101". With no match
                    // or no data the value is empty, but its separator is still added.
                    if (w.FileName != items[0].FileName)
                    {
                        //レースのレコードは馬のキーの先頭と一致する
                        dr = dicDatacontainer[w.FileName].HasData ? dicDatacontainer[w.FileName].TableAFile.AsEnumerable()
                            .FirstOrDefault(r => basekey.StartsWith(r[0].ToString())) : null;
                    }
                    // Every value is followed by a separator, so val always ends in one: "|" for
                    // GAIBUSISU, "," for USERCSV, and otherwise the row's own. For example, 馬名 and
                    // IDM with space separators give "シンボリアオバ  32.9 ".
                    val += (dr == null ? "" : dr[w.ItemName].ToString())
                        + (tgCommentName == TGCommentKind.GAIBUSISU ? gaibusisuWedegeStr
                        //CSVはヘッダと同じく","で区切る
                        : tgCommentName == TGCommentKind.USERCSV ? "," : w.Separator);
                });
                // The row holds the base key, the base row's second column as nkey, and the joined
                // values.
                ret.Rows.Add(basekey, baserow[1], val);
            }
            return ret;
        }
    }
}
