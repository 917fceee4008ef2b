/*
 * Per-key sequence state: the last issued number, the last update time, a held flag, and an
 * auto-reset event that wakes one waiting thread when the sequence is released.
 */
using System;

using System.Threading;

namespace NordaLix.Server.Proxies
{
    class SequenceItem
    {
        public Int64 SequenceNumber { get; set; }
        public DateTime UpdateTimeUtc { get; set; }
        public EventWaitHandle SequenceEvent { get; set; }
        public bool Lock { get; set; }

        public SequenceItem(DateTime updateTimeUtc)
        {
            this.SequenceNumber = 0;
            this.UpdateTimeUtc = updateTimeUtc;
            this.SequenceEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
            this.Lock = false;
        }



    }
}
