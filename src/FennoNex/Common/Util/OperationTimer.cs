/*
 * Times a block run inside a using statement and prints the elapsed seconds, the number of
 * generation-0 collections and a label to the console when the block is disposed.
 */
using System;
using System.Diagnostics;

namespace FennoNex.Common.Util
{
    public sealed class OperationTimer : IDisposable
    {
        private long m_startTime;
        private string m_text;
        private int m_collectionCount;

        public OperationTimer(string text)
        {
            PrepareForOperation();

            m_text = text;
            m_collectionCount = GC.CollectionCount(0);

            // Do this last, so that none of the stuff above is included 
            // in the timing of this operation:
            m_startTime = Stopwatch.GetTimestamp();
        }

        private void PrepareForOperation()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Collecting again after finalizers have run reclaims the finalized objects, so that
            // earlier garbage is not collected during the timed work.
            GC.Collect();
        }

        public void Dispose()
        {
            // 耗时秒数、期间第0代垃圾回收次数和操作说明
            Console.WriteLine("{0:0.000}s (GCs={1}) {2}",
                (Stopwatch.GetTimestamp() - m_startTime) / (double)Stopwatch.Frequency,
                GC.CollectionCount(0) - m_collectionCount, m_text);
        }
    }
}
