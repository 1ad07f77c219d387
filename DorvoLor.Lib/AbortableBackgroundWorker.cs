using System.ComponentModel;
using System.Threading;

namespace DorvoLor.Lib
{
    /// <summary>
    /// A BackgroundWorker whose running work can be aborted (the work thread gets a ThreadAbortException).
    /// </summary>
    public class AbortableBackgroundWorker : BackgroundWorker
    {
        private Thread workerThread;

        protected override void OnDoWork(DoWorkEventArgs e)
        {
            workerThread = Thread.CurrentThread;
            try
            {
                base.OnDoWork(e);
            }
            catch (ThreadAbortException)
            {
                e.Cancel = true;
                Thread.ResetAbort();
            }
            finally
            {
                workerThread = null;
            }
        }

        public void Abort()
        {
            var thread = workerThread;
            if (thread != null)
            {
                thread.Abort();
            }
        }
    }
}
