/*
 * Runs GetParserHelper.GetAllInformation on a background thread and reports completion through a
 * handler supplied at start. A non-null thread reference marks a run in progress, so StartRefresh
 * refuses a second run. That refusal lasts until RefreshProc finishes or StopRefresh aborts the
 * thread. Both paths clear the handler and the reference so a later start can succeed.
 */
using static TpsView_SelbeVia.SDKWrapper;
using System.Threading;
using System;

namespace TpsView_SelbeVia
{
    /// <summary>
    /// EventArgs for RefreshEnd event.
    /// </summary>
    public class RefreshEndEventArgs : EventArgs
    {
        public RefreshEndEventArgs()
        {
        }
    }

    internal class ShapeController
    { 
        Thread m_refreshThread;
        RefreshEndEventHandler RefreshEnd;
        
        public bool StartRefresh(RefreshEndEventHandler endHandler)
        {
            if (m_refreshThread != null)
            {
                // operation is already in progress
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
                // operation is not in progress o has been already destroyed
                return true;
            }

            // StopRefresh returns true whether or not a run was active, and clears the references
            // even if the thread has not ended within 100 ms.
            m_refreshThread.Abort();
            // Wait up to 100ms for the thread to terminate.
            m_refreshThread.Join(100);
            // Cleanup references.
            RefreshEnd = null;
            m_refreshThread = null;

            return true;
        }

        private void _startRefreshThread()
        {
            m_refreshThread = new Thread(new ThreadStart(RefreshProc));
            m_refreshThread.IsBackground = true;
            m_refreshThread.Name = "Refresh";
            m_refreshThread.Start();
        }

        internal void RefreshProc()
        {
            GetParserHelper.GetAllInformation();

            // The handler runs on the worker thread before the reference is cleared, so calling
            // StartRefresh from inside it returns false.
            if (RefreshEnd != null)
                RefreshEnd(this, new TpsView_Calibration.RefreshEndEventArgs());

            RefreshEnd = null;
            m_refreshThread = null;
        }
    }
}
