namespace welsano
{
    partial class FstgidPass
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btCloseSave = new System.Windows.Forms.Button();
            this.txtbId = new System.Windows.Forms.TextBox();
            this.txtbPass = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btConnTest = new System.Windows.Forms.Button();
            this.btClose = new System.Windows.Forms.Button();
            this.txtbMess = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(31, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "会員ＩＤ";
            // 
            // btCloseSave
            // 
            this.btCloseSave.Location = new System.Drawing.Point(25, 160);
            this.btCloseSave.Name = "btCloseSave";
            this.btCloseSave.Size = new System.Drawing.Size(134, 49);
            this.btCloseSave.TabIndex = 1;
            this.btCloseSave.Text = "設定を保存して閉じる";
            this.btCloseSave.UseVisualStyleBackColor = true;
            // 
            // txtbId
            // 
            this.txtbId.Location = new System.Drawing.Point(33, 51);
            this.txtbId.Name = "txtbId";
            this.txtbId.Size = new System.Drawing.Size(113, 19);
            this.txtbId.TabIndex = 2;
            // 
            // txtbPass
            // 
            this.txtbPass.Location = new System.Drawing.Point(203, 51);
            this.txtbPass.Name = "txtbPass";
            this.txtbPass.Size = new System.Drawing.Size(113, 19);
            this.txtbPass.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(201, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "パスワード";
            // 
            // btConnTest
            // 
            this.btConnTest.Location = new System.Drawing.Point(123, 116);
            this.btConnTest.Name = "btConnTest";
            this.btConnTest.Size = new System.Drawing.Size(75, 23);
            this.btConnTest.TabIndex = 5;
            this.btConnTest.Text = "接続テスト";
            this.btConnTest.UseVisualStyleBackColor = true;
            // 
            // btClose
            // 
            this.btClose.Location = new System.Drawing.Point(194, 168);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(140, 33);
            this.btClose.TabIndex = 6;
            this.btClose.Text = "設定を変更しないで閉じる";
            this.btClose.UseVisualStyleBackColor = true;
            // 
            // txtbMess
            // 
            this.txtbMess.Location = new System.Drawing.Point(33, 91);
            this.txtbMess.Name = "txtbMess";
            this.txtbMess.ReadOnly = true;
            this.txtbMess.Size = new System.Drawing.Size(283, 19);
            this.txtbMess.TabIndex = 7;
            // 
            // FstgidPass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 228);
            this.ControlBox = false;
            this.Controls.Add(this.txtbMess);
            this.Controls.Add(this.btClose);
            this.Controls.Add(this.btConnTest);
            this.Controls.Add(this.txtbPass);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtbId);
            this.Controls.Add(this.btCloseSave);
            this.Controls.Add(this.label1);
            this.Name = "FstgidPass";
            this.Text = "会員設定";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btCloseSave;
        private System.Windows.Forms.TextBox txtbId;
        private System.Windows.Forms.TextBox txtbPass;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btConnTest;
        private System.Windows.Forms.Button btClose;
        private System.Windows.Forms.TextBox txtbMess;
    }
}
