/*
 * Lets the user choose a comment kind, build the list of data items that make up that comment, and
 * preview and save it. Each kind button picks the matching userWedgeController from the shared
 * list, fills the file list with the file kinds that comment kind may use, and binds that
 * controller's ListWedgeSetting to the grid. Picking a file and then an item sets currentFileName
 * and currentUnitName, which the add buttons insert at a row relative to the grid's current cell.
 * Each grid edit rebinds the grid, reapplies the column layout and turns the save button khaki
 * until the setting is saved. Unwanted words are kept in settingControler and saved on every add
 * or delete.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace welsano
{
    public partial class FstgComment : Form
    {
        private settingControler stc;
        /// <summary>
        /// Keyed by upper-cased file kind names. initTestData reads sample files into these same
        /// containers.
        /// </summary>
        private Dictionary<string, dataContainer> dicDatacontainer;
        private List<userWedgeController> listUserWedgeController;
        /// <summary>
        /// Stays null until a kind button is clicked. The delete, save and preview handlers return
        /// early on null.
        /// </summary>
        private userWedgeController currentUWC;
        private bool isAdding;
        /// <summary>
        /// Set only after every sample file has been read without an exception, so a failed load is
        /// tried again on the next preview click.
        /// </summary>
        private bool isTestdata;
        private String currentFileName;
        private String currentUnitName;

        /// <summary>
        /// Takes the settings, data containers and controller list from the supervisor, then init
        /// wires all the event handlers.
        /// </summary>
        public FstgComment(supervisor hami)
        {
            InitializeComponent();
            stc = hami.SettingCont;
            dicDatacontainer = hami.dicDatacontainer;
            listUserWedgeController = hami.ListUserWedgeController;

            init();
        }

        private void init()
        {
            isTestdata = false;

            // Each kind button goes through handlerCommentSelecting with its own TGCommentKind.
            btRaceC.Click += (s, e) => 
            {
                handlerCommentSelecting(s, TGCommentKind.RACECOME);
            };

            btKekkaC.Click += (s, e) =>
            {
                handlerCommentSelecting(s, TGCommentKind.KEKKACOME);
            };

            btKolC.Click += (s, e) =>
            {
                handlerCommentSelecting(s, TGCommentKind.KOLCOME);
            };

            btJisouC.Click += (s, e) =>
            {
                handlerCommentSelecting(s, TGCommentKind.JISOUCOME);
            };

            btYosouC.Click += (s, e) =>
            {
                handlerCommentSelecting(s, TGCommentKind.YOSOUCOME);
            };

            btOuterIndex.Click += (s, e) =>
            {
                handlerCommentSelecting(s, TGCommentKind.GAIBUSISU);
                // Runs after handlerCommentSelecting, so it replaces the generic text that
                // anounsComment wrote.
                txtbDispTest.Text = "ターゲットの 「外部指数」 で表示される項目です。選択する項目は複数指定が可能です。\r\n数字のデータのみ指定して下さい。 　例:ＩＤＭ,総合指数,パドック点・・・";
            };

            btCsv.Click += (s, e) =>
            {
                handlerCommentSelecting(s, TGCommentKind.USERCSV);
                txtbDispTest.Text = "エクセル等で見られるCSV形式のファイルで出力します。番組データの項目のみ、全てコードが変換済みで表示されます。";
            };

            lsbInputFile.SelectedIndexChanged += (s, e) => 
            {
                ListBox lsb = s as ListBox;
                if(isAdding && lsb.SelectedItem != null)
                { 
                    settingControler.fileKind kind = lsb.SelectedItem as settingControler.fileKind;
                    // Every listed kind name, once upper-cased, must already be a key in
                    // dicDatacontainer.
                    lsbItems.DataSource = dicDatacontainer[kind.KindName.ToUpper()].ListHeaders;
                    currentFileName = kind.KindName.ToUpper();
                }
            };

            lsbItems.SelectedIndexChanged += (s, e) =>
            {
                if(lsbItems.SelectedItem != null)
                {
                    currentUnitName = lsbItems.SelectedItem.ToString();
                }                
            };

            btAddToTableBefore.Click += (s, e) =>
            {
                if(currentFileName != null && currentUnitName != null)
                {
                    // Inserts at the current row, or at row 0 when there is no current cell (Y is
                    // then -1). With row 3 current, the item goes to index 3 and the old row 3
                    // moves down.
                    currentUWC.AddITem(currentFileName, " ", currentUnitName, 
                        dgvItem.CurrentCellAddress.Y > 0 ? dgvItem.CurrentCellAddress.Y : 0
                        );
                    dgvItem.CurrentCell = dgvItem[0, dgvItem.CurrentCellAddress.Y > 0 ? dgvItem.CurrentCellAddress.Y : 0];
                    // Clearing DataSource first makes the grid rebuild its rows from the changed
                    // list. Rebinding also regenerates the columns, so reDesignDataGridView must
                    // run again afterwards.
                    dgvItem.DataSource = null;
                    dgvItem.DataSource = currentUWC.ListWedgeSetting;

                    reDesignDataGridView();
                    changeBtColorSave();
                }
            };

            btAddToTableAfter.Click += (s, e) =>
            {
                if(currentFileName != null && currentUnitName != null)
                {
                    // On the placeholder row, the item takes that row's position instead of going
                    // after it. With no current cell it goes to the top.
                    if(dgvItem.CurrentCell == null || dgvItem.CurrentCell.Value.ToString().Trim().Equals("--") 
                        || dgvItem.CurrentCell.Value.ToString().Trim().Equals("新規追加"))
                    {

                        currentUWC.AddITem(currentFileName, " ", currentUnitName,
                            dgvItem.CurrentCellAddress.Y > 0 ? dgvItem.CurrentCellAddress.Y : 0
                            );
                    }
                    else
                    {

                        currentUWC.AddITem(currentFileName, " ", currentUnitName,
                            dgvItem.CurrentCellAddress.Y + 1
                            );
                    }

                    // Row count here still comes from the old binding. With row 2 current out of 5
                    // rows, the item is inserted at 3 and the cell moves to row 3. On the last
                    // row, the cell stays where it is.
                    dgvItem.CurrentCell = dgvItem[0,
                        dgvItem.CurrentCellAddress.Y + 1 >= dgvItem.Rows.Count ?
                        dgvItem.CurrentCellAddress.Y : dgvItem.CurrentCellAddress.Y + 1];
                    dgvItem.DataSource = null;
                    dgvItem.DataSource = currentUWC.ListWedgeSetting;

                    reDesignDataGridView();
                    changeBtColorSave();
                }
            };

            btDelFromTable.Click += (s, e) =>
            {
                if (currentUWC == null) return;

                // Removes the current row, or row 0 when there is no current cell.
                currentUWC.delItem(dgvItem.CurrentCellAddress.Y > 0 ? dgvItem.CurrentCellAddress.Y : 0);
                dgvItem.DataSource = null;
                dgvItem.DataSource = currentUWC.ListWedgeSetting;
                
                reDesignDataGridView();
                changeBtColorSave();
            };

            btDispTest.Click += (s, e) =>
            {
                // Sample data is read only on the first successful click. Later clicks only
                // refresh the preview.
                initTestData();
                dispTest();
            };

            btSaveSetting.Click += (s, e) =>
            {
                if (currentUWC != null)
                {
                    // The radio buttons reach the controller only here, so changing the mode
                    // without saving does not alter it.
                    currentUWC.WireMode = rdbOverWrite.Checked ? WriteMode.OVERWRITE : WriteMode.ADDWRITE;
                    currentUWC.SaveSetting();
                    // Clears the khaki marking set by changeBtColorSave.
                    btSaveSetting.BackColor = SystemColors.Control;
                }
            };

            lsbNoWords.DataSource = stc.ListTrashWords;

            btNGWAdd.Click += (s, e) =>
            {
                // Only empty text is refused. Whitespace-only words are accepted.
                if(!string.IsNullOrEmpty(txtbTrashWord.Text))
                {
                    // A word already in the list is added again.
                    stc.ListTrashWords.Add(txtbTrashWord.Text);
                }

                // Saves even when nothing was added.
                stc.SaveUserBaseSetting();
                lsbNoWords.DataSource = null;
                lsbNoWords.DataSource = stc.ListTrashWords;
                changeBtColorSave();
            };

            btNGWDell.Click += (s, e) =>
            {
                if (lsbNoWords.SelectedIndex >= 0)
                {
                    // The selected index is read before the list is rebound.
                    stc.ListTrashWords.RemoveAt(lsbNoWords.SelectedIndex);
                }

                stc.SaveUserBaseSetting();
                // Monoは同じリストに前の選択位置を残すので、削除後の件数に合わせ直してから結び直す
                ((CurrencyManager)lsbNoWords.BindingContext[stc.ListTrashWords]).Refresh();
                lsbNoWords.DataSource = null;
                lsbNoWords.DataSource = stc.ListTrashWords;
                changeBtColorSave();
            };

            btClose.Click += (s, e) =>
            {
                this.Close();
            };

            this.FormClosing += (s, e) =>
            {
                // Calls LoardUserSetting on every controller, not only on the one edited in this
                // form.
                listUserWedgeController.ForEach((w)=>
                {
                    w.LoardUserSetting();
                });       
            };

        }

        private void anounsComment(String btname)
        {
            // Uses the clicked button's text as the name of the target comment.
            txtbDispTest.Text = "ターゲットの 「" + btname + "」" +
                " に表示されるコメントを設定します。\r\n" +
                "ファイルの種類を選択すると、その中の項目が表示されます。\r\n" +
                "コメントに入れたい項目を追加して下さい。\r\n" +
                "区切り文字はデフォルトでは半角スペースになっています。";
        }

        /// <summary>
        /// Also called from handlerCommentSelecting before currentUWC is set for the new kind.
        /// </summary>
        private void setLsbFile(TGCommentKind tgk)
        {
            // This keeps the lsbInputFile handler from loading item headers while the DataSource
            // is being cleared below.
            isAdding = false;
            lsbInputFile.DataSource = null;
            lsbInputFile.DisplayMember = "Description";
            List<settingControler.fileKind> kinds = new List<settingControler.fileKind>();

            // RACECOME lists only RACE files and GAIBUSISU lists only UMA files. Every other kind
            // lists both, with the RACE files first.
            switch (tgk)
            {
                case TGCommentKind.RACECOME:
                    kinds.AddRange(selectUseFilenamesByKind(FileKind.RACE));
                    break;

                case TGCommentKind.GAIBUSISU:
                    kinds.AddRange(selectUseFilenamesByKind(FileKind.UMA));
                    break;

                default:
                    kinds.AddRange(selectUseFilenamesByKind(FileKind.RACE));
                    kinds.AddRange(selectUseFilenamesByKind(FileKind.UMA));
                    break;
            }

            //結び付けで選ばれる最初のファイルの項目も表示するよう、結び付ける前に有効にする
            isAdding = true;
            lsbInputFile.DataSource = kinds;
            // Clears the item selection so that a stale item is not taken as chosen.
            lsbItems.SelectedIndex = -1;
            //項目は選び直すまで追加しない(前のコメント種類で選んだ項目を持ち越さない)
            currentUnitName = null;
        }

        private void initTestData()
        {
            if (!isTestdata)
            {
                try
                {
                    // This relative path is resolved against the process working directory, not
                    // the executable folder.
                    //名前順に読み、どの種類にも同じ(最後の)日付のファイルが残るようにする
                    List<string> files = Directory.GetFiles(@"sampledata", "*.txt", SearchOption.TopDirectoryOnly).OrderBy(f => f).ToList<string>();
                    files.ForEach(
                    (e) =>
                    {
                        // The container key is the first two characters of the file name,
                        // upper-cased. A name shorter than two characters, or a key with no
                        // container, throws. The exception is caught below, and files read before
                        // it stay loaded.
                        dicDatacontainer[Path.GetFileNameWithoutExtension(e).Substring(0,2).ToUpper()].DoRead(e);
                    }
                    );

                    isTestdata = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show("サンプルデータが読み込めませんでした。" + ex.Message);
                }
            }
        }

        private void dispTest()
        {
            // The preview does nothing until the sample data has been loaded and a comment kind
            // has been chosen.
            if (!isTestdata || currentUWC == null) return;

            // Column 2 of each row holds the built comment text. Each row becomes one preview
            // line.
            DataTable dt = currentUWC.DoRead();
            IEnumerable<DataRow> rows = dt.Rows.OfType<DataRow>();

            txtbDispTest.Text = "";
            foreach (DataRow dr in rows)
            {
                txtbDispTest.Text += dr[2].ToString() + "\r\n";
            }
            

        }

        private List<settingControler.fileKind> selectUseFilenamesByKind(FileKind fk)
        {
            // Keeps the order of ListDownFileKind.
            return stc.ListDownFileKind.Where(e => e.Kind == fk).ToList();
        }

        private void changeBtColorSave()
        {
            btSaveSetting.BackColor = Color.Khaki;
        }

        private void handlerCommentSelecting(object s, TGCommentKind cmk)
        {
            lbTgComment.Text = ((Button)s).Text;
            anounsComment(((Button)s).Text);
            lsbItems.DataSource = null;
            lsbInputFile.DataSource = null;
            setLsbFile(cmk);
            // First throws if no controller has this TGCommentKind, so each kind button needs a
            // matching controller in the list.
            currentUWC = listUserWedgeController.Where(u => u.TgCommentName == cmk).First();
            dgvItem.DataSource = currentUWC.ListWedgeSetting;

            // Shows the controller's saved write mode. Any earlier unsaved radio choice is
            // dropped.
            if (currentUWC.WireMode == WriteMode.OVERWRITE)
            {
                rdbOverWrite.Checked = true;
            }
            else
            {
                rdbAddWrite.Checked = true;
            }

            reDesignDataGridView();
        }

        private void reDesignDataGridView()
        {
            // The column indexes assume the bound items expose four properties in this order: file
            // kind, separator, item name and a hidden fourth. Only the separator column is left
            // editable. AddITem always supplies a single space as the separator.
            dgvItem.Columns[0].Width = 100;
            dgvItem.Columns[0].HeaderText = "ファイル種類";
            dgvItem.Columns[0].ReadOnly = true;

            dgvItem.Columns[1].Width = 150;
            dgvItem.Columns[1].HeaderText = "区切り文字名";

            dgvItem.Columns[2].Width = 160;
            dgvItem.Columns[2].ReadOnly = true;
            dgvItem.Columns[2].HeaderText = "項目名";

            // Without this, the grid's blank new row would allow rows to be added outside AddITem.
            dgvItem.AllowUserToAddRows = false;

            dgvItem.Columns[3].Visible = false;
        }

    }
}
