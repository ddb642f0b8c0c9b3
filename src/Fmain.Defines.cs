/*
 * Holds the supervisor instance and the two callbacks handed to its download events.
 */
using System;
using System.Windows.Forms;

namespace welsano
{
    partial class Fmain:Form
    {
        private Action<string> handlerAsyncMess;    
        private Action handlerOnDownLoardALL;
      
        private supervisor hami;

    }
}
