/*
 * Edits the member ID and password held in the supervisor's settings object, tests a connection
 * with them and closes with or without saving. init runs after InitializeComponent so the controls
 * exist when handlers are wired and the boxes are filled. Both close buttons unsubscribe the
 * connection event handler first.
 */
using System;
using System.Windows.Forms;

namespace welsano
{
    public partial class FstgidPass : Form
    {
        private settingControler stc;
        private webConn wbc;

        public FstgidPass(supervisor hami)
        {
            stc = hami.SettingCont;
            wbc = hami.WBC;
            InitializeComponent();
            init();
        }

        /// <summary>
        /// Kept in a field so the same delegate instance can later be removed from onGetDowndata.
        /// </summary>
        private Action<string> handlerConnTest;

        private void init()
        {
            btClose.Click += new EventHandler((s, e) =>
                {
                    wbc.onGetDowndata -= handlerConnTest;
                    this.Close();
                });

            btCloseSave.Click += new EventHandler((s, e) =>
            {
                wbc.onGetDowndata -= handlerConnTest;
                saveSetting();
               
                this.Close();
            });


            // Copies the typed values into the settings object first so the test uses them,
            // without saving.
            btConnTest.Click += new EventHandler((s, e) =>
                {
                    stc.ID = txtbId.Text;
                    stc.Pass = txtbPass.Text;
                    txtbMess.Text =  wbc.connectTest();
                });

            handlerConnTest = (s) =>
            {
                // Invoke runs the update on the form's UI thread, as the event may be raised
                // elsewhere.
                this.Invoke((Action)(() =>
                    {
                        txtbMess.Text = s;
                    }));
            };

            wbc.onGetDowndata += handlerConnTest;

            txtbId.Text = stc.ID;
            txtbPass.Text = stc.Pass;
        }

        private void saveSetting()
        {
            stc.ID = txtbId.Text;
            stc.Pass = txtbPass.Text;
            stc.SaveUserBaseSetting();
        }

    }
}
