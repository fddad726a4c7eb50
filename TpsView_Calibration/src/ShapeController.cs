/*
 * Runs ParserHelper.GetAllInformation once on a named background thread and, when it finishes,
 * calls an optional handler. StartRefresh refuses to start while a thread reference is still held.
 * On completion the thread clears the handler and its own reference, and StopRefresh aborts a run
 * that is still going.
 */
using System;
using System.Threading;

namespace TpsView_Calibration
{
    public class RefreshEndEventArgs : EventArgs
    {
        public RefreshEndEventArgs() { }
    }

    class ShapeController
    {
        private Thread m_refreshThread = null;

        //skpnote: Event
        private RefreshEndEventHandler RefreshEnd;

        public bool StartRefresh(RefreshEndEventHandler endHandler)
        {
            if (m_refreshThread != null)
            {
                return false;
            }
            RefreshEnd = endHandler;
            _startRefreshThread();
            return true;

        }

        public bool StopRefresh()
        {
            if (m_refreshThread == null)
            {
                return true;
            }
            // Abort is followed by a Join capped at 100 ms, so StopRefresh can return before the
            // thread has actually ended.
            m_refreshThread.Abort();
            m_refreshThread.Join(100);
            RefreshEnd = null;
            m_refreshThread = null;
            return true;
        }

        //
        // Summary:
        //      初始化refresh的线程；
        //
        private void _startRefreshThread()
        {
            m_refreshThread = new Thread(new ThreadStart(RefreshProc));
            m_refreshThread.IsBackground = true;
            m_refreshThread.Name = "Refresh";
            m_refreshThread.Start();
        }
        internal void RefreshProc()
        {
            SDKWrapper.GetParserHelper.GetAllInformation();//获得所有信息。
            if (RefreshEnd != null)
            {
                // The handler runs on the refresh thread, not on the thread that called
                // StartRefresh.
                RefreshEnd(this, new RefreshEndEventArgs());
            }
            RefreshEnd = null;//kpnote:可以认为是清空事件；
            m_refreshThread = null;
        }
    }
}
