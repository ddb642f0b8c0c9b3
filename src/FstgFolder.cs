/*
 * A settings dialog lets the user pick three folders and choose what happens to downloaded files
 * after conversion. The three folders are a working folder for downloads, the target's install
 * folder and a CSV output folder. The constructor first takes the shared settings object from the
 * supervisor, then builds the controls, wires the button handlers and fills the controls from
 * stored settings. Each folder button opens the one shared folder browser, starting at the path
 * currently in its text box. Only save-and-close copies the controls back into the settings object
 * and persists them; the plain close button drops any edits.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace welsano
{
    public class FstgFolder : Form
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtbTemp;
        private System.Windows.Forms.Button btTemp;
        private System.Windows.Forms.TextBox txtbOut;
        private System.Windows.Forms.Button btOut;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btCloseSave;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.FolderBrowserDialog fbDialog;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btCsvOut;
        private System.Windows.Forms.TextBox txtbCsvOut;
        private System.Windows.Forms.GroupBox gpbTempAction;
        private System.Windows.Forms.RadioButton rbRemain;
        private System.Windows.Forms.RadioButton rbTxtDel;
        private System.Windows.Forms.RadioButton rbLZHDel;
        private System.Windows.Forms.RadioButton rbAlldel;
        /// <summary>
        /// Settings object shared through the supervisor: it is read when the dialog opens and
        /// written only by saveSetting.
        /// </summary>
        private settingControler stc;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent部
        private void InitializeComponent()
        {
            this.txtbTemp = new System.Windows.Forms.TextBox();
            this.btTemp = new System.Windows.Forms.Button();
            this.txtbOut = new System.Windows.Forms.TextBox();
            this.btOut = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btCloseSave = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.fbDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.btCsvOut = new System.Windows.Forms.Button();
            this.txtbCsvOut = new System.Windows.Forms.TextBox();
            this.gpbTempAction = new System.Windows.Forms.GroupBox();
            this.rbRemain = new System.Windows.Forms.RadioButton();
            this.rbTxtDel = new System.Windows.Forms.RadioButton();
            this.rbLZHDel = new System.Windows.Forms.RadioButton();
            this.rbAlldel = new System.Windows.Forms.RadioButton();
            this.gpbTempAction.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtbTemp
            // 
            this.txtbTemp.Location = new System.Drawing.Point(12, 32);
            this.txtbTemp.Name = "txtbTemp";
            this.txtbTemp.Size = new System.Drawing.Size(407, 19);
            this.txtbTemp.TabIndex = 0;
            // 
            // btTemp
            // 
            this.btTemp.Location = new System.Drawing.Point(441, 32);
            this.btTemp.Name = "btTemp";
            this.btTemp.Size = new System.Drawing.Size(105, 19);
            this.btTemp.TabIndex = 1;
            this.btTemp.Text = "設定";
            this.btTemp.UseVisualStyleBackColor = true;
            // 
            // txtbOut
            // 
            this.txtbOut.Location = new System.Drawing.Point(12, 116);
            this.txtbOut.Name = "txtbOut";
            this.txtbOut.Size = new System.Drawing.Size(407, 19);
            this.txtbOut.TabIndex = 2;
            // 
            // btOut
            // 
            this.btOut.Location = new System.Drawing.Point(441, 116);
            this.btOut.Name = "btOut";
            this.btOut.Size = new System.Drawing.Size(105, 19);
            this.btOut.TabIndex = 3;
            this.btOut.Text = "設定";
            this.btOut.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(257, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "ターゲットがインストールされているフォルダ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(233, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "ファイルのダウンロードの作業用フォルダ";
            // 
            // btCloseSave
            // 
            this.btCloseSave.Location = new System.Drawing.Point(44, 308);
            this.btCloseSave.Name = "btCloseSave";
            this.btCloseSave.Size = new System.Drawing.Size(135, 55);
            this.btCloseSave.TabIndex = 6;
            this.btCloseSave.Text = "設定を保存して閉じる";
            this.btCloseSave.UseVisualStyleBackColor = true;
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(250, 314);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(151, 43);
            this.btClose.TabIndex = 7;
            this.btClose.Text = "設定を変更せずに閉じる";
            this.btClose.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 165);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(173, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "ＣＳＶファイルの出力フォルダ";
            // 
            // btCsvOut
            // 
            this.btCsvOut.Location = new System.Drawing.Point(441, 191);
            this.btCsvOut.Name = "btCsvOut";
            this.btCsvOut.Size = new System.Drawing.Size(105, 19);
            this.btCsvOut.TabIndex = 9;
            this.btCsvOut.Text = "設定";
            this.btCsvOut.UseVisualStyleBackColor = true;
            // 
            // txtbCsvOut
            // 
            this.txtbCsvOut.Location = new System.Drawing.Point(12, 191);
            this.txtbCsvOut.Name = "txtbCsvOut";
            this.txtbCsvOut.Size = new System.Drawing.Size(407, 19);
            this.txtbCsvOut.TabIndex = 8;
            // 
            // gpbTempAction
            // 
            this.gpbTempAction.Controls.Add(this.rbRemain);
            this.gpbTempAction.Controls.Add(this.rbTxtDel);
            this.gpbTempAction.Controls.Add(this.rbLZHDel);
            this.gpbTempAction.Controls.Add(this.rbAlldel);
            this.gpbTempAction.Location = new System.Drawing.Point(27, 238);
            this.gpbTempAction.Name = "gpbTempAction";
            this.gpbTempAction.Size = new System.Drawing.Size(524, 59);
            this.gpbTempAction.TabIndex = 11;
            this.gpbTempAction.TabStop = false;
            this.gpbTempAction.Text = "コメント変換作業終了後のファイル";
            // 
            // rbRemain
            // 
            this.rbRemain.AutoSize = true;
            this.rbRemain.Location = new System.Drawing.Point(432, 27);
            this.rbRemain.Name = "rbRemain";
            this.rbRemain.Size = new System.Drawing.Size(71, 16);
            this.rbRemain.TabIndex = 3;
            this.rbRemain.TabStop = true;
            this.rbRemain.Text = "全て残す";
            this.rbRemain.UseVisualStyleBackColor = true;
            // 
            // rbTxtDel
            // 
            this.rbTxtDel.AutoSize = true;
            this.rbTxtDel.Location = new System.Drawing.Point(250, 27);
            this.rbTxtDel.Name = "rbTxtDel";
            this.rbTxtDel.Size = new System.Drawing.Size(167, 16);
            this.rbTxtDel.TabIndex = 2;
            this.rbTxtDel.TabStop = true;
            this.rbTxtDel.Text = "テキストファイルのみ削除";
            this.rbTxtDel.UseVisualStyleBackColor = true;
            // 
            // rbLZHDel
            // 
            this.rbLZHDel.AutoSize = true;
            this.rbLZHDel.Location = new System.Drawing.Point(92, 27);
            this.rbLZHDel.Name = "rbLZHDel";
            this.rbLZHDel.Size = new System.Drawing.Size(143, 16);
            this.rbLZHDel.TabIndex = 1;
            this.rbLZHDel.TabStop = true;
            this.rbLZHDel.Text = "圧縮ファイルのみ削除";
            this.rbLZHDel.UseVisualStyleBackColor = true;
            // 
            // rbAlldel
            // 
            this.rbAlldel.AutoSize = true;
            this.rbAlldel.Location = new System.Drawing.Point(6, 27);
            this.rbAlldel.Name = "rbAlldel";
            this.rbAlldel.Size = new System.Drawing.Size(71, 16);
            this.rbAlldel.TabIndex = 0;
            this.rbAlldel.TabStop = true;
            this.rbAlldel.Text = "全て削除";
            this.rbAlldel.UseVisualStyleBackColor = true;
            // 
            // FstgFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(568, 375);
            this.ControlBox = false;
            this.Controls.Add(this.gpbTempAction);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btCsvOut);
            this.Controls.Add(this.txtbCsvOut);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btCloseSave);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btOut);
            this.Controls.Add(this.txtbOut);
            this.Controls.Add(this.btTemp);
            this.Controls.Add(this.txtbTemp);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "FstgFolder";
            this.Text = "フォルダ設定";
            this.gpbTempAction.ResumeLayout(false);
            this.gpbTempAction.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #region フォルダ設定画面固有の記述

        public FstgFolder(supervisor hami)
        {
            // This must be assigned before init runs, because loradSetting reads from it.
            this.stc = hami.SettingCont;
            this.InitializeComponent();
            init();
        }

        private void init()
        {

            btClose.Click += (s, e) =>
            {
                Close();
            };
            btCloseSave.Click += (s, e) =>
            {
                saveSetting(); 
                Close();
            };
            btTemp.Click += (s, e) =>
            {
                // Seeding the browser with the box's current path opens it there; on cancel the
                // text box keeps its old value.
                fbDialog.SelectedPath = txtbTemp.Text;
                if (fbDialog.ShowDialog() == DialogResult.OK)
                {
                    txtbTemp.Text = fbDialog.SelectedPath;
                }
            };
            btOut.Click += (s, e) =>
            {
                fbDialog.SelectedPath = txtbOut.Text;
                if (fbDialog.ShowDialog() == DialogResult.OK)
                {
                    txtbOut.Text = fbDialog.SelectedPath;
                }
            };
            btCsvOut.Click += (s, e) =>
            {
                fbDialog.SelectedPath = txtbCsvOut.Text;
                if (fbDialog.ShowDialog() == DialogResult.OK)
                {
                    txtbCsvOut.Text = fbDialog.SelectedPath;
                }
            };

            loradSetting();

        }
        private void loradSetting()
        {
            // With no stored working folder, the default is an lzhtemp folder beside the running
            // assembly, so an assembly at C:\App\x.exe gives C:\App\lzhtemp.
            if (stc.TempDir == null || stc.TempDir == "")
            {
                txtbTemp.Text = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\lzhtemp";
                if (!System.IO.Directory.Exists(this.txtbTemp.Text))
                {
                    if (MessageBox.Show("作業用フォルダを作成しますか？キャンセルを選択すれば、後から選択して設定出来ます。", "作業用フォルダの確認", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        // The folder is created as soon as the user agrees, even if the dialog is
                        // later closed without saving.
                        System.IO.Directory.CreateDirectory(this.txtbTemp.Text);
                    }
                    else
                    {
                        // Declining leaves the box empty so a folder can be chosen later with the
                        // browse button.
                        this.txtbTemp.Text = "";
                    }
                }
            }
            else
            {
                txtbTemp.Text = stc.TempDir;
            }

            txtbOut.Text = stc.OutDir;
            txtbCsvOut.Text = stc.CsvOutDir;
            // Codes "1" to "3" select the three delete options; any other value, including null or
            // "4", falls to keep-all.
            switch (stc.TempAction)
            {
                case "1":
                    rbAlldel.Checked = true;
                    break;
                case "2":
                    rbLZHDel.Checked = true;
                    break;
                case "3":
                    rbTxtDel.Checked = true;
                    break;
                default:
                    rbRemain.Checked = true;
                    break;
            }

        }

        private void saveSetting()
        {
            stc.TempDir = txtbTemp.Text;
            stc.OutDir = txtbOut.Text;
            stc.CsvOutDir = txtbCsvOut.Text;
            // The radio buttons share one group box, so they exclude each other, and loradSetting
            // always checks one, so exactly one code is written. Keep-all stores "4", which
            // loradSetting reads back through its default branch.
            if (rbAlldel.Checked) stc.TempAction = "1";
            if (rbLZHDel.Checked) stc.TempAction = "2";
            if (rbTxtDel.Checked) stc.TempAction = "3";
            if (rbRemain.Checked) stc.TempAction = "4";
            // This is the only place settings are persisted; the plain close button never reaches
            // it.
            stc.SaveUserBaseSetting();
        }

        #endregion

    }
}
