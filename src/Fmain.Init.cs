/*
 * Builds the form's behaviour: the constructor creates the controls, then init creates the
 * supervisor, shows its messages, calls secondInit and wires every button, checkbox and the
 * closing event to supervisor calls. Fetching the date list fills both date combo boxes and only
 * then enables the download button. That button runs doDownLoad, which attaches the message and
 * completion handlers and starts DoDownLoard with the chosen dates. On onDownCompletedAll the
 * completion handler calls doMelt, detaches itself, re-enables the button and calls DoMakeComment.
 * hami and the two handler fields from the Defines part are the shared state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace welsano
{
    //初期化処理
    partial class Fmain
    {
        public Fmain()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because init attaches handlers to controls that
            // exist only after it.
            init();
        }
        
        //[主な初期化]各部品のイベント処理ハンドラを実装
        void init()
        {

            // Created first, since every handler below captures the field hami and calls into it.
            hami = new supervisor();

            // Each published message replaces the whole text of the box rather than being
            // appended.
            hami.onPublishMessage += (m) => { this.txtbMess.Text = m + "\r\n"; };
            
           
            // Called after the subscription above, so any message published during it is shown.
            hami.secondInit();//設定ファイルはrunpath依存。
            
            //起動時ボタンを無効にする
            this.btGetFiles.Enabled = false;

            //***フォルダ取得ディレクトリ設定****//           
            btSettingFolder.Click += (object s, EventArgs e) =>
            {
                //フォルダ設定画面を表示
                FstgFolder folpass = new FstgFolder(hami);
                // ShowDialog does not dispose a form when it closes, so it is disposed explicitly
                // here.
                folpass.ShowDialog();
                folpass.Dispose();
            };

            //***ＩＤ取得***//           
            btSettingID.Click += (object s, EventArgs e) =>
            {
                //IDパス設定画面を表示
                FstgidPass logins = new FstgidPass(hami);
                logins.ShowDialog();
            };

            //****出力コメント設定****//
            btSettingComment.Click += (object s, EventArgs e) =>
            {
                //出力コメント設定画面を表示
                FstgComment stgcomment = new FstgComment(hami);
                // Only IndexOutOfRangeException from the dialog is caught and shown in the message
                // box; other exceptions propagate out of the click handler.
                try
                {
                    stgcomment.ShowDialog();
                }
                catch (System.IndexOutOfRangeException me)
                {
                    this.txtbMess.Text = me.Message;
                }
                // Reached after the dialog closes normally or after an IndexOutOfRangeException
                // has been shown.
                stgcomment.Dispose();

            };


            //****日付リスト取得****//
            btGetDateRange.Click += (object s, EventArgs e) =>
            {
                //一時的にダウンロードボタンを無効にする
                btGetFiles.Enabled = false;
                  
                //日付一覧リストを取得し、スタート・エンドのコンボボックスに設定する。
                List<string> tlst = hami.getCheckFileList();

                // A null list leaves the download button disabled, because it was disabled at the
                // start of this handler.
                if (tlst != null)
                {
                    // The end box gets its own copy because two ComboBoxes bound to the same list
                    // object share one binding position, so picking a start date would also move
                    // the end date.
                    List<string> tlstE = new List<string>();
                    tlstE.AddRange(tlst);

                    // With three dates, for example, both boxes start on the first one and can
                    // then be moved independently.
                    cmbStart.DataSource = tlst;
                    cmbEnd.DataSource = tlstE;
                    //ダウンロードボタンを再作動させる
                    btGetFiles.Enabled = true;
                }
                else
                {
                    this.txtbMess.Text =
                        "設定が正しくないか、もしくは、ネットワークの接続が異常です。\r\n"+
                        "データの日付リストを取得出来ませんでした。";
                }
                        
            };

            //****ファイル取得****// メッセージの送信
            handlerAsyncMess = (s)=>{
                // BeginInvoke posts the text update to the form's UI thread and returns without
                // waiting, so the handler can be raised from another thread; each message replaces
                // the previous text.
                this.BeginInvoke(new Action(()=>{this.txtbMess.Text = s;}));
            };

            //END用ハンドラ
            handlerOnDownLoardALL = () =>
            {
                // doDownLoad subscribes this handler on every click (taking off an earlier one
                // first), and it removes itself below once the downloads have finished.
                hami.doMelt();

                //ハンドラのイベント削除(これ大事)
                hami.onDownCompletedAll -= handlerOnDownLoardALL;
                //ダウンロードボタンを再作動させる
                btGetFiles.Enabled = true;

                // Runs after doMelt in the same completion callback, by which time the button is
                // already enabled again.
                hami.DoMakeComment();
            };

            // The button is enabled only after a successful date-list fetch and again after each
            // completed download.
            btGetFiles.Click += (object s, EventArgs e) =>
            {
                //*********ファイルのダウンロードを実行*****///
                doDownLoad();
            };
                  

            //*********コメント有無の設定*********///
            chkKekka.CheckedChanged += (object s, EventArgs e) =>
            {
                // Checked passes true and any other state passes false. No call is made at
                // startup, so the supervisor only hears about a box when its state changes.
                if (chkKekka.CheckState == CheckState.Checked)
                {
                    hami.commentWriteSwitch(TGCommentKind.KEKKACOME,true);
                }
                else
                {
                    hami.commentWriteSwitch(TGCommentKind.KEKKACOME, false);
                }
            };

            // Same pattern as above, with one TGCommentKind per checkbox.
            chkracekome.CheckedChanged += (object s, EventArgs e) =>
            {
                if (chkracekome.CheckState == CheckState.Checked)
                {
                    hami.commentWriteSwitch(TGCommentKind.RACECOME, true);
                }
                else
                {
                    hami.commentWriteSwitch(TGCommentKind.RACECOME, false);
                }
            };

            chkyosou.CheckedChanged += (object s, EventArgs e) =>
            {
                if (chkyosou.CheckState == CheckState.Checked)
                {
                    hami.commentWriteSwitch(TGCommentKind.YOSOUCOME, true);
                }
                else
                {
                    hami.commentWriteSwitch(TGCommentKind.YOSOUCOME, false);
                }
            };

            chkkoljisou.CheckedChanged += (object s, EventArgs e) =>
            {
                if (chkkoljisou.CheckState == CheckState.Checked)
                {
                    hami.commentWriteSwitch(TGCommentKind.JISOUCOME, true);
                }
                else
                {
                    hami.commentWriteSwitch(TGCommentKind.JISOUCOME, false);
                }
            };

            chkkolkome.CheckedChanged += (object s, EventArgs e) =>
            {
                if (chkkolkome.CheckState == CheckState.Checked)
                {
                    hami.commentWriteSwitch(TGCommentKind.KOLCOME, true);
                }
                else
                {
                    hami.commentWriteSwitch(TGCommentKind.KOLCOME, false);
                }
            };

            chkkijozz.CheckedChanged += (object s, EventArgs e) =>
            {
                if (chkkijozz.CheckState == CheckState.Checked)
                {
                    hami.commentWriteSwitch(TGCommentKind.OZZ, true);
                }
                else
                {
                    hami.commentWriteSwitch(TGCommentKind.OZZ, false);
                }
            };

            chkGaibusisu.CheckedChanged += (object s, EventArgs e) =>
            {
                if (chkGaibusisu.CheckState == CheckState.Checked)
                {
                    hami.commentWriteSwitch(TGCommentKind.GAIBUSISU, true);
                }
                else
                {
                    hami.commentWriteSwitch(TGCommentKind.GAIBUSISU, false);
                }
            };

            // USERCSV is switched through the same commentWriteSwitch call as the comment kinds.
            chkCSV.CheckedChanged += (object s, EventArgs e) =>
            {
                if (chkCSV.CheckState == CheckState.Checked)
                {
                    hami.commentWriteSwitch(TGCommentKind.USERCSV, true);
                }
                else
                {
                    hami.commentWriteSwitch(TGCommentKind.USERCSV, false);
                }
            };

            //閉じるときの処理
            this.FormClosing += (object s, FormClosingEventArgs e) =>
            {
                // Runs on every FormClosing, and e.Cancel is not set here.
                hami.OnClosing();
            };
            
        }

        //****ファイル取得****///
        private void doDownLoad()
        {
            //一時的にダウンロードボタンを無効にする
            btGetFiles.Enabled = false;
            //サーバからのダウロードメッセージ受け取りハンドラの設定
            //(前のクリックで付けたものは外してから付ける。二重に付くと解凍とコメント生成が二度走る)
            hami.onGetDowndata -= handlerAsyncMess;
            hami.onGetDowndata += handlerAsyncMess;
            //メソッド成功時に実行する処理の設定
            hami.onDownCompletedAll -= handlerOnDownLoardALL;
            hami.onDownCompletedAll += handlerOnDownLoardALL;
            // With an empty date list neither box has a selection, so no download starts and the
            // button stays disabled until the date list is fetched again. Otherwise the two dates
            // are passed as text, start first, with no check that start precedes end.
            if (cmbStart.SelectedItem != null && cmbEnd.SelectedItem != null)
                hami.DoDownLoard(cmbStart.SelectedItem.ToString(), cmbEnd.SelectedItem.ToString());

        }
    }
}
