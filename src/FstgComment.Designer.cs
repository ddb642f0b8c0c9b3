namespace welsano
{
    partial class FstgComment
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btRaceC = new System.Windows.Forms.Button();
            this.btKekkaC = new System.Windows.Forms.Button();
            this.btYosouC = new System.Windows.Forms.Button();
            this.btKolC = new System.Windows.Forms.Button();
            this.btJisouC = new System.Windows.Forms.Button();
            this.btOuterIndex = new System.Windows.Forms.Button();
            this.btCsv = new System.Windows.Forms.Button();
            this.gpbWriteMode = new System.Windows.Forms.GroupBox();
            this.rdbAddWrite = new System.Windows.Forms.RadioButton();
            this.rdbOverWrite = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.lbTgComment = new System.Windows.Forms.Label();
            this.txtbDispTest = new System.Windows.Forms.TextBox();
            this.btDispTest = new System.Windows.Forms.Button();
            this.lsbInputFile = new System.Windows.Forms.ListBox();
            this.lsbItems = new System.Windows.Forms.ListBox();
            this.dgvItem = new System.Windows.Forms.DataGridView();
            this.btSaveSetting = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btAddToTableBefore = new System.Windows.Forms.Button();
            this.btDelFromTable = new System.Windows.Forms.Button();
            this.lsbNoWords = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btNGWAdd = new System.Windows.Forms.Button();
            this.btNGWDell = new System.Windows.Forms.Button();
            this.txtbTrashWord = new System.Windows.Forms.TextBox();
            this.btAddToTableAfter = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.gpbWriteMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItem)).BeginInit();
            this.SuspendLayout();
            // 
            // btRaceC
            // 
            this.btRaceC.Location = new System.Drawing.Point(12, 73);
            this.btRaceC.Name = "btRaceC";
            this.btRaceC.Size = new System.Drawing.Size(141, 23);
            this.btRaceC.TabIndex = 0;
            this.btRaceC.Text = "レースコメント";
            this.btRaceC.UseVisualStyleBackColor = true;
            // 
            // btKekkaC
            // 
            this.btKekkaC.Location = new System.Drawing.Point(12, 114);
            this.btKekkaC.Name = "btKekkaC";
            this.btKekkaC.Size = new System.Drawing.Size(141, 23);
            this.btKekkaC.TabIndex = 2;
            this.btKekkaC.Text = "結果コメント";
            this.btKekkaC.UseVisualStyleBackColor = true;
            // 
            // btYosouC
            // 
            this.btYosouC.Location = new System.Drawing.Point(12, 155);
            this.btYosouC.Name = "btYosouC";
            this.btYosouC.Size = new System.Drawing.Size(141, 23);
            this.btYosouC.TabIndex = 3;
            this.btYosouC.Text = "予想コメント";
            this.btYosouC.UseVisualStyleBackColor = true;
            // 
            // btKolC
            // 
            this.btKolC.Location = new System.Drawing.Point(12, 196);
            this.btKolC.Name = "btKolC";
            this.btKolC.Size = new System.Drawing.Size(141, 23);
            this.btKolC.TabIndex = 4;
            this.btKolC.Text = "KOLコメント";
            this.btKolC.UseVisualStyleBackColor = true;
            // 
            // btJisouC
            // 
            this.btJisouC.Location = new System.Drawing.Point(12, 237);
            this.btJisouC.Name = "btJisouC";
            this.btJisouC.Size = new System.Drawing.Size(141, 23);
            this.btJisouC.TabIndex = 5;
            this.btJisouC.Text = "KOL次走コメント";
            this.btJisouC.UseVisualStyleBackColor = true;
            // 
            // btOuterIndex
            // 
            this.btOuterIndex.Location = new System.Drawing.Point(12, 278);
            this.btOuterIndex.Name = "btOuterIndex";
            this.btOuterIndex.Size = new System.Drawing.Size(141, 23);
            this.btOuterIndex.TabIndex = 6;
            this.btOuterIndex.Text = "外部指数";
            this.btOuterIndex.UseVisualStyleBackColor = true;
            // 
            // btCsv
            // 
            this.btCsv.Location = new System.Drawing.Point(12, 319);
            this.btCsv.Name = "btCsv";
            this.btCsv.Size = new System.Drawing.Size(141, 23);
            this.btCsv.TabIndex = 7;
            this.btCsv.Text = "CSV出力";
            this.btCsv.UseVisualStyleBackColor = true;
            // 
            // gpbWriteMode
            // 
            this.gpbWriteMode.Controls.Add(this.rdbAddWrite);
            this.gpbWriteMode.Controls.Add(this.rdbOverWrite);
            this.gpbWriteMode.Location = new System.Drawing.Point(12, 377);
            this.gpbWriteMode.Name = "gpbWriteMode";
            this.gpbWriteMode.Size = new System.Drawing.Size(141, 100);
            this.gpbWriteMode.TabIndex = 9;
            this.gpbWriteMode.TabStop = false;
            this.gpbWriteMode.Text = "書き込みモード";
            // 
            // rdbAddWrite
            // 
            this.rdbAddWrite.AutoSize = true;
            this.rdbAddWrite.Location = new System.Drawing.Point(26, 58);
            this.rdbAddWrite.Name = "rdbAddWrite";
            this.rdbAddWrite.Size = new System.Drawing.Size(47, 16);
            this.rdbAddWrite.TabIndex = 22;
            this.rdbAddWrite.Text = "追加";
            this.rdbAddWrite.UseVisualStyleBackColor = true;
            // 
            // rdbOverWrite
            // 
            this.rdbOverWrite.AutoSize = true;
            this.rdbOverWrite.Checked = true;
            this.rdbOverWrite.Location = new System.Drawing.Point(26, 26);
            this.rdbOverWrite.Name = "rdbOverWrite";
            this.rdbOverWrite.Size = new System.Drawing.Size(56, 16);
            this.rdbOverWrite.TabIndex = 21;
            this.rdbOverWrite.TabStop = true;
            this.rdbOverWrite.Text = "上書き";
            this.rdbOverWrite.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(35, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(109, 15);
            this.label1.TabIndex = 10;
            this.label1.Text = "設定コメント対象";
            // 
            // lbTgComment
            // 
            this.lbTgComment.AutoSize = true;
            this.lbTgComment.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.lbTgComment.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lbTgComment.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lbTgComment.Location = new System.Drawing.Point(22, 39);
            this.lbTgComment.Name = "lbTgComment";
            this.lbTgComment.Size = new System.Drawing.Size(84, 19);
            this.lbTgComment.TabIndex = 11;
            this.lbTgComment.Text = "選択無し";
            // 
            // txtbDispTest
            // 
            this.txtbDispTest.Location = new System.Drawing.Point(195, 386);
            this.txtbDispTest.Multiline = true;
            this.txtbDispTest.Name = "txtbDispTest";
            this.txtbDispTest.Size = new System.Drawing.Size(380, 100);
            this.txtbDispTest.TabIndex = 12;
            // 
            // btDispTest
            // 
            this.btDispTest.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btDispTest.Location = new System.Drawing.Point(603, 386);
            this.btDispTest.Name = "btDispTest";
            this.btDispTest.Size = new System.Drawing.Size(84, 35);
            this.btDispTest.TabIndex = 13;
            this.btDispTest.Text = "表示テスト";
            this.btDispTest.UseVisualStyleBackColor = true;
            // 
            // lsbInputFile
            // 
            this.lsbInputFile.FormattingEnabled = true;
            this.lsbInputFile.ItemHeight = 12;
            this.lsbInputFile.Location = new System.Drawing.Point(195, 73);
            this.lsbInputFile.Name = "lsbInputFile";
            this.lsbInputFile.Size = new System.Drawing.Size(115, 268);
            this.lsbInputFile.TabIndex = 14;
            // 
            // lsbItems
            // 
            this.lsbItems.FormattingEnabled = true;
            this.lsbItems.ItemHeight = 12;
            this.lsbItems.Location = new System.Drawing.Point(333, 74);
            this.lsbItems.Name = "lsbItems";
            this.lsbItems.Size = new System.Drawing.Size(138, 268);
            this.lsbItems.TabIndex = 15;
            // 
            // dgvItem
            // 
            this.dgvItem.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dgvItem.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvItem.Location = new System.Drawing.Point(576, 74);
            this.dgvItem.Name = "dgvItem";
            this.dgvItem.RowTemplate.Height = 21;
            this.dgvItem.Size = new System.Drawing.Size(456, 269);
            this.dgvItem.TabIndex = 16;
            // 
            // btSaveSetting
            // 
            this.btSaveSetting.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btSaveSetting.Location = new System.Drawing.Point(603, 451);
            this.btSaveSetting.Name = "btSaveSetting";
            this.btSaveSetting.Size = new System.Drawing.Size(84, 35);
            this.btSaveSetting.TabIndex = 17;
            this.btSaveSetting.Text = "設定保存";
            this.btSaveSetting.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(192, 39);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 15);
            this.label3.TabIndex = 18;
            this.label3.Text = "データのファイル名";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(330, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 15);
            this.label4.TabIndex = 19;
            this.label4.Text = "項目名";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(573, 39);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(79, 15);
            this.label5.TabIndex = 20;
            this.label5.Text = "コメント設定";
            // 
            // btAddToTableBefore
            // 
            this.btAddToTableBefore.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btAddToTableBefore.Location = new System.Drawing.Point(487, 107);
            this.btAddToTableBefore.Name = "btAddToTableBefore";
            this.btAddToTableBefore.Size = new System.Drawing.Size(67, 35);
            this.btAddToTableBefore.TabIndex = 21;
            this.btAddToTableBefore.Text = "追加↑";
            this.btAddToTableBefore.UseVisualStyleBackColor = true;
            // 
            // btDelFromTable
            // 
            this.btDelFromTable.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btDelFromTable.Location = new System.Drawing.Point(487, 246);
            this.btDelFromTable.Name = "btDelFromTable";
            this.btDelFromTable.Size = new System.Drawing.Size(67, 35);
            this.btDelFromTable.TabIndex = 22;
            this.btDelFromTable.Text = "削除";
            this.btDelFromTable.UseVisualStyleBackColor = true;
            // 
            // lsbNoWords
            // 
            this.lsbNoWords.FormattingEnabled = true;
            this.lsbNoWords.ItemHeight = 12;
            this.lsbNoWords.Location = new System.Drawing.Point(728, 396);
            this.lsbNoWords.Name = "lsbNoWords";
            this.lsbNoWords.Size = new System.Drawing.Size(214, 64);
            this.lsbNoWords.TabIndex = 23;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(736, 377);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 24;
            this.label2.Text = "不要語句";
            // 
            // btNGWAdd
            // 
            this.btNGWAdd.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btNGWAdd.Location = new System.Drawing.Point(948, 458);
            this.btNGWAdd.Name = "btNGWAdd";
            this.btNGWAdd.Size = new System.Drawing.Size(84, 28);
            this.btNGWAdd.TabIndex = 25;
            this.btNGWAdd.Text = "追加";
            this.btNGWAdd.UseVisualStyleBackColor = true;
            // 
            // btNGWDell
            // 
            this.btNGWDell.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btNGWDell.Location = new System.Drawing.Point(948, 412);
            this.btNGWDell.Name = "btNGWDell";
            this.btNGWDell.Size = new System.Drawing.Size(84, 28);
            this.btNGWDell.TabIndex = 26;
            this.btNGWDell.Text = "削除";
            this.btNGWDell.UseVisualStyleBackColor = true;
            // 
            // txtbTrashWord
            // 
            this.txtbTrashWord.Location = new System.Drawing.Point(728, 467);
            this.txtbTrashWord.Name = "txtbTrashWord";
            this.txtbTrashWord.Size = new System.Drawing.Size(214, 19);
            this.txtbTrashWord.TabIndex = 27;
            // 
            // btAddToTableAfter
            // 
            this.btAddToTableAfter.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btAddToTableAfter.Location = new System.Drawing.Point(487, 155);
            this.btAddToTableAfter.Name = "btAddToTableAfter";
            this.btAddToTableAfter.Size = new System.Drawing.Size(67, 35);
            this.btAddToTableAfter.TabIndex = 28;
            this.btAddToTableAfter.Text = "追加↓";
            this.btAddToTableAfter.UseVisualStyleBackColor = true;
            // 
            // btClose
            // 
            this.btClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btClose.Location = new System.Drawing.Point(874, 19);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(136, 35);
            this.btClose.TabIndex = 29;
            this.btClose.Text = "この画面を閉じる";
            this.btClose.UseVisualStyleBackColor = true;
            // 
            // FstgComment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1044, 507);
            this.ControlBox = false;
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btAddToTableAfter);
            this.Controls.Add(this.txtbTrashWord);
            this.Controls.Add(this.btNGWDell);
            this.Controls.Add(this.btNGWAdd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lsbNoWords);
            this.Controls.Add(this.btDelFromTable);
            this.Controls.Add(this.btAddToTableBefore);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btSaveSetting);
            this.Controls.Add(this.dgvItem);
            this.Controls.Add(this.lsbItems);
            this.Controls.Add(this.lsbInputFile);
            this.Controls.Add(this.btDispTest);
            this.Controls.Add(this.txtbDispTest);
            this.Controls.Add(this.lbTgComment);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gpbWriteMode);
            this.Controls.Add(this.btCsv);
            this.Controls.Add(this.btOuterIndex);
            this.Controls.Add(this.btJisouC);
            this.Controls.Add(this.btKolC);
            this.Controls.Add(this.btYosouC);
            this.Controls.Add(this.btKekkaC);
            this.Controls.Add(this.btRaceC);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FstgComment";
            this.ShowIcon = false;
            this.Text = "コメント出力設定";
            this.gpbWriteMode.ResumeLayout(false);
            this.gpbWriteMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItem)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btRaceC;
        private System.Windows.Forms.Button btKekkaC;
        private System.Windows.Forms.Button btYosouC;
        private System.Windows.Forms.Button btKolC;
        private System.Windows.Forms.Button btJisouC;
        private System.Windows.Forms.Button btOuterIndex;
        private System.Windows.Forms.Button btCsv;
        private System.Windows.Forms.GroupBox gpbWriteMode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbTgComment;
        private System.Windows.Forms.TextBox txtbDispTest;
        private System.Windows.Forms.Button btDispTest;
        private System.Windows.Forms.ListBox lsbInputFile;
        private System.Windows.Forms.ListBox lsbItems;
        private System.Windows.Forms.DataGridView dgvItem;
        private System.Windows.Forms.Button btSaveSetting;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton rdbAddWrite;
        private System.Windows.Forms.RadioButton rdbOverWrite;
        private System.Windows.Forms.Button btAddToTableBefore;
        private System.Windows.Forms.Button btDelFromTable;
        private System.Windows.Forms.ListBox lsbNoWords;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btNGWAdd;
        private System.Windows.Forms.Button btNGWDell;
        private System.Windows.Forms.TextBox txtbTrashWord;
        private System.Windows.Forms.Button btAddToTableAfter;
        private System.Windows.Forms.Button btClose;
    }
}
