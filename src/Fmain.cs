/*
 * Declares the form's controls and builds them in InitializeComponent. The layout has a read-only
 * message box at the top, a date-list button, two date combo boxes, the download button, a group
 * of eight output checkboxes, and a bottom-docked panel with three settings buttons. Dispose
 * releases the components container before the base form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace welsano
{
    public partial class Fmain : Form
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtbMess;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Docked to the bottom, its three 95-pixel buttons with zero margin fill 285 of the
        /// 286-pixel client width.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel pnl;
        private System.Windows.Forms.Button btSettingFolder;
        private System.Windows.Forms.Button btSettingComment;
        private System.Windows.Forms.Button btSettingID;
        private System.Windows.Forms.GroupBox gpbChkb;
        private System.Windows.Forms.CheckBox chkkoljisou;
        private System.Windows.Forms.CheckBox chkyosou;
        private System.Windows.Forms.CheckBox chkkolkome;
        private System.Windows.Forms.CheckBox chkKekka;
        private System.Windows.Forms.CheckBox chkracekome;
        private System.Windows.Forms.ComboBox cmbStart;
        private System.Windows.Forms.ComboBox cmbEnd;
        private System.Windows.Forms.Button btGetDateRange;
        private System.Windows.Forms.Button btGetFiles;
        private System.Windows.Forms.CheckBox chkkijozz;
        private System.Windows.Forms.CheckBox chkGaibusisu;
        private System.Windows.Forms.CheckBox chkCSV;
         
     


        
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this null check keeps
            // Dispose from throwing.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Fmain));
            this.txtbMess = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pnl = new System.Windows.Forms.FlowLayoutPanel();
            this.btSettingFolder = new System.Windows.Forms.Button();
            this.btSettingComment = new System.Windows.Forms.Button();
            this.btSettingID = new System.Windows.Forms.Button();
            this.gpbChkb = new System.Windows.Forms.GroupBox();
            this.chkCSV = new System.Windows.Forms.CheckBox();
            this.chkGaibusisu = new System.Windows.Forms.CheckBox();
            this.chkkijozz = new System.Windows.Forms.CheckBox();
            this.chkracekome = new System.Windows.Forms.CheckBox();
            this.chkkoljisou = new System.Windows.Forms.CheckBox();
            this.chkyosou = new System.Windows.Forms.CheckBox();
            this.chkkolkome = new System.Windows.Forms.CheckBox();
            this.chkKekka = new System.Windows.Forms.CheckBox();
            this.cmbStart = new System.Windows.Forms.ComboBox();
            this.cmbEnd = new System.Windows.Forms.ComboBox();
            this.btGetDateRange = new System.Windows.Forms.Button();
            this.btGetFiles = new System.Windows.Forms.Button();


            this.pnl.SuspendLayout();
            this.gpbChkb.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtbMess
            // 
            this.txtbMess.Location = new System.Drawing.Point(9, 12);
            this.txtbMess.Multiline = true;
            this.txtbMess.Name = "txtbMess";
            this.txtbMess.ReadOnly = true;
            this.txtbMess.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtbMess.Size = new System.Drawing.Size(268, 45);
            this.txtbMess.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 125);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "取得開始日付";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(165, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "終了日";
            // 
            // pnl
            // 
            this.pnl.Controls.Add(this.btSettingFolder);
            this.pnl.Controls.Add(this.btSettingComment);
            this.pnl.Controls.Add(this.btSettingID);
            this.pnl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl.Location = new System.Drawing.Point(0, 460);
            this.pnl.Name = "pnl";
            this.pnl.Size = new System.Drawing.Size(286, 32);
            this.pnl.TabIndex = 6;
            // 
            // btSettingFolder
            // 
            this.btSettingFolder.Location = new System.Drawing.Point(0, 0);
            this.btSettingFolder.Margin = new System.Windows.Forms.Padding(0);
            this.btSettingFolder.Name = "btSettingFolder";
            this.btSettingFolder.Size = new System.Drawing.Size(95, 32);
            this.btSettingFolder.TabIndex = 7;
            this.btSettingFolder.Text = "フォルダ設定";
            this.btSettingFolder.UseVisualStyleBackColor = true;
            // 
            // btSettingComment
            // 
            this.btSettingComment.Location = new System.Drawing.Point(95, 0);
            this.btSettingComment.Margin = new System.Windows.Forms.Padding(0);
            this.btSettingComment.Name = "btSettingComment";
            this.btSettingComment.Size = new System.Drawing.Size(95, 32);
            this.btSettingComment.TabIndex = 7;
            this.btSettingComment.Text = "コメント設定";
            this.btSettingComment.UseVisualStyleBackColor = true;
            // 
            // btSettingID
            // 
            this.btSettingID.Location = new System.Drawing.Point(190, 0);
            this.btSettingID.Margin = new System.Windows.Forms.Padding(0);
            this.btSettingID.Name = "btSettingID";
            this.btSettingID.Size = new System.Drawing.Size(95, 32);
            this.btSettingID.TabIndex = 7;
            this.btSettingID.Text = "取得設定";
            this.btSettingID.UseVisualStyleBackColor = true;
            // 
            // gpbChkb
            // 
            this.gpbChkb.Controls.Add(this.chkCSV);
            this.gpbChkb.Controls.Add(this.chkGaibusisu);
            this.gpbChkb.Controls.Add(this.chkkijozz);
            this.gpbChkb.Controls.Add(this.chkracekome);
            this.gpbChkb.Controls.Add(this.chkkoljisou);
            this.gpbChkb.Controls.Add(this.chkyosou);
            this.gpbChkb.Controls.Add(this.chkkolkome);
            this.gpbChkb.Controls.Add(this.chkKekka);
            this.gpbChkb.Location = new System.Drawing.Point(9, 266);
            this.gpbChkb.Name = "gpbChkb";
            this.gpbChkb.Size = new System.Drawing.Size(264, 188);
            this.gpbChkb.TabIndex = 7;
            this.gpbChkb.TabStop = false;
            this.gpbChkb.Text = "出力コメント";
            // 
            // chkCSV
            // 
            this.chkCSV.AutoSize = true;
            this.chkCSV.Location = new System.Drawing.Point(33, 164);
            this.chkCSV.Name = "chkCSV";
            this.chkCSV.Size = new System.Drawing.Size(90, 16);
            this.chkCSV.TabIndex = 7;
            this.chkCSV.Text = "CSVファイル";
            this.chkCSV.UseVisualStyleBackColor = true;
            // 
            // chkGaibusisu
            // 
            this.chkGaibusisu.AutoSize = true;
            this.chkGaibusisu.Location = new System.Drawing.Point(33, 130);
            this.chkGaibusisu.Name = "chkGaibusisu";
            this.chkGaibusisu.Size = new System.Drawing.Size(72, 16);
            this.chkGaibusisu.TabIndex = 6;
            this.chkGaibusisu.Text = "外部指数";
            this.chkGaibusisu.UseVisualStyleBackColor = true;
            // 
            // chkkijozz
            // 
            this.chkkijozz.AutoSize = true;
            this.chkkijozz.Location = new System.Drawing.Point(158, 130);
            this.chkkijozz.Name = "chkkijozz";
            this.chkkijozz.Size = new System.Drawing.Size(84, 16);
            this.chkkijozz.TabIndex = 5;
            this.chkkijozz.Text = "基準オッズ";
            this.chkkijozz.UseVisualStyleBackColor = true;
            // 
            // chkracekome
            // 
            this.chkracekome.AutoSize = true;
            this.chkracekome.Location = new System.Drawing.Point(33, 88);
            this.chkracekome.Name = "chkracekome";
            this.chkracekome.Size = new System.Drawing.Size(108, 16);
            this.chkracekome.TabIndex = 4;
            this.chkracekome.Text = "レースコメント";
            this.chkracekome.UseVisualStyleBackColor = true;
            // 
            // chkkoljisou
            // 
            this.chkkoljisou.AutoSize = true;
            this.chkkoljisou.Location = new System.Drawing.Point(158, 55);
            this.chkkoljisou.Name = "chkkoljisou";
            this.chkkoljisou.Size = new System.Drawing.Size(78, 16);
            this.chkkoljisou.TabIndex = 3;
            this.chkkoljisou.Text = "K次走メモ";
            this.chkkoljisou.UseVisualStyleBackColor = true;
            // 
            // chkyosou
            // 
            this.chkyosou.AutoSize = true;
            this.chkyosou.Location = new System.Drawing.Point(33, 56);
            this.chkyosou.Name = "chkyosou";
            this.chkyosou.Size = new System.Drawing.Size(96, 16);
            this.chkyosou.TabIndex = 2;
            this.chkyosou.Text = "予想コメント";
            this.chkyosou.UseVisualStyleBackColor = true;
            // 
            // chkkolkome
            // 
            this.chkkolkome.AutoSize = true;
            this.chkkolkome.Location = new System.Drawing.Point(158, 22);
            this.chkkolkome.Name = "chkkolkome";
            this.chkkolkome.Size = new System.Drawing.Size(90, 16);
            this.chkkolkome.TabIndex = 1;
            this.chkkolkome.Text = "KOLコメント";
            this.chkkolkome.UseVisualStyleBackColor = true;
            // 
            // chkKekka
            // 
            this.chkKekka.AutoSize = true;
            this.chkKekka.Location = new System.Drawing.Point(33, 22);
            this.chkKekka.Name = "chkKekka";
            this.chkKekka.Size = new System.Drawing.Size(96, 16);
            this.chkKekka.TabIndex = 0;
            this.chkKekka.Text = "結果コメント";
            this.chkKekka.UseVisualStyleBackColor = true;
            // 
            // cmbStart
            // 
            this.cmbStart.FormattingEnabled = true;
            this.cmbStart.Location = new System.Drawing.Point(22, 152);
            this.cmbStart.Name = "cmbStart";
            this.cmbStart.Size = new System.Drawing.Size(100, 20);
            this.cmbStart.TabIndex = 10;
            // 
            // cmbEnd
            // 
            this.cmbEnd.FormattingEnabled = true;
            this.cmbEnd.Location = new System.Drawing.Point(168, 152);
            this.cmbEnd.Name = "cmbEnd";
            this.cmbEnd.Size = new System.Drawing.Size(100, 20);
            this.cmbEnd.TabIndex = 11;
            // 
            // btGetDateRange
            // 
            this.btGetDateRange.Location = new System.Drawing.Point(69, 74);
            this.btGetDateRange.Name = "btGetDateRange";
            this.btGetDateRange.Size = new System.Drawing.Size(133, 26);
            this.btGetDateRange.TabIndex = 12;
            this.btGetDateRange.Text = "日付リスト取得";
            this.btGetDateRange.UseVisualStyleBackColor = true;
            // 
            // btGetFiles
            // 
            this.btGetFiles.Location = new System.Drawing.Point(69, 201);
            this.btGetFiles.Name = "btGetFiles";
            this.btGetFiles.Size = new System.Drawing.Size(133, 46);
            this.btGetFiles.TabIndex = 13;
            this.btGetFiles.Text = "コメント変換開始";
            this.btGetFiles.UseVisualStyleBackColor = true;
            // 
            // Fmain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(286, 492);
            this.Controls.Add(this.btGetFiles);
            this.Controls.Add(this.btGetDateRange);
            this.Controls.Add(this.cmbEnd);
            this.Controls.Add(this.cmbStart);
            this.Controls.Add(this.gpbChkb);
            this.Controls.Add(this.pnl);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtbMess);
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Fmain";
            this.Text = "T# JRDBコメント変換ツール";
            this.pnl.ResumeLayout(false);
            this.gpbChkb.ResumeLayout(false);
            this.gpbChkb.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
