/*
 * Hands out increasing numbers per key from one static dictionary keyed by the lower-cased key,
 * with at most one holder per key at a time. CreateNextSequenceAndLock increments and locks a key,
 * or waits on the key's event while another holder has it. UnlockSequence clears the lock, can
 * roll the number back, and signals the event. About once a minute, maintenance drops entries
 * untouched for five minutes, which restarts their numbering at 1. Each non-zero number should be
 * paired with one UnlockSequence call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ArchestrA.Diagnostics;

namespace NordaLix.Server.Proxies
{
    public sealed class SequenceManagerClient
    {
        static Dictionary<string, SequenceItem> _Sequences = new Dictionary<string, SequenceItem>();

        static DateTime _lastMaintTime = DateTime.UtcNow;

        private SequenceManagerClient()
        {
        }

        /// <summary>
        /// Replaces the dictionary instead of clearing it, so every key restarts at 1.
        /// </summary>
        public static void ResetSequences()
        {
            _Sequences = new Dictionary<string, SequenceItem>();
            _lastMaintTime = DateTime.UtcNow;
        }

        // Allows the sequences to be rolled back five hours for testing purposes.
        #region Testing sequence rollback and age
        static private int AgeSequencesForMaintenance()
        {
            // Sets the last maintenance time and every entry's update time five hours back, so the
            // next create call removes all entries; returns how many entries were aged.
            _lastMaintTime = DateTime.UtcNow.AddHours(-5.0);
            for (int iLoop = 0; iLoop < _Sequences.Count; iLoop++)
            {
                SequenceItem item = _Sequences.Values.ElementAt(iLoop);
                item.UpdateTimeUtc = DateTime.UtcNow.AddHours(-5.0);
            }
            return _Sequences.Count;
        }
        #endregion 


        /// <summary>
        /// Drops every entry whose update time plus timeToLiveSecs is before now, whether it is
        /// locked or not. The index advances only when the entry at it is kept, so after a removal
        /// the next entry is checked at the same index.
        /// </summary>
        static private void DoMaintenance(int timeToLiveSecs)
        {
            lock (_Sequences)
            {
                _lastMaintTime = DateTime.UtcNow;
                for (int iLoop = 0; iLoop < _Sequences.Count; )
                {
                    SequenceItem item = _Sequences.Values.ElementAt(iLoop);
                    if (item.UpdateTimeUtc.AddSeconds(timeToLiveSecs) < DateTime.UtcNow)
                    {
                        string key = _Sequences.Keys.ElementAt(iLoop);
                        _Sequences.Remove(key);
                    }
                    else
                    {
                        iLoop++;
                    }

                }

            }
        }

        /// <summary>
        /// Returns the next number with the key left locked, or 0 if the key stays held for the
        /// whole wait. createTimeUtc, not the clock, becomes the entry's update time.
        /// </summary>
        public static Int64 CreateNextSequenceAndLock(string sequenceKey, int inWaitMillisecs, DateTime createTimeUtc)
        {
            Int64 sequenceNum = 0;

            DateTime beginTime = DateTime.UtcNow;
            EventWaitHandle waitEvent = null;
            int waitMillisecs = inWaitMillisecs;
            do
            {
                lock (_Sequences)
                {
                    SequenceItem item = null;

                    if (_Sequences.Keys.Contains(sequenceKey.ToLowerInvariant()))
                    {
                        item = _Sequences[sequenceKey.ToLowerInvariant()];
                    }

                    if (item != null)
                    {
                        if (item.Lock)
                        {
                            // The key is held by another caller: keep its event and wait outside
                            // the dictionary lock, so UnlockSequence can get in.
                            waitEvent = item.SequenceEvent;
                        }
                        else
                        {
                            item.SequenceNumber = item.SequenceNumber + 1;
                            item.UpdateTimeUtc = createTimeUtc;
                            item.Lock = true;
                            sequenceNum = item.SequenceNumber;
                        }
                    }
                    else
                    {
                        item = new SequenceItem(createTimeUtc);
                        item.SequenceNumber = 1;
                        item.Lock = true;
                        sequenceNum = 1;
                        _Sequences.Add(sequenceKey.ToLowerInvariant(), item);
                    }

                    // This is here because there could be an issue if the sequences are not 
                    // removed in a timely manner that the lock can accumulate, and therefore
                    // block for each new sequence number.
                    // Store the utc datetime that maintenance was last done.  Then on each request 
                    // we check to see if the last maintenance was done more than a minute ago.  If so, we'll
                    // do the maintenance.
                    if (_lastMaintTime.AddSeconds(60) < DateTime.UtcNow)
                    {
                        // Runs inside the dictionary lock; locking the same object again from this
                        // thread is reentrant.
                        DoMaintenance(60 * 5);
                    }
                }
                if (sequenceNum > 0)
                {
                    break;
                }
                if (waitEvent != null && waitMillisecs > 0)
                {
                    Logger.LogCustom(
                        CustomLogFlags.LogSequenceDetailsFlag,
                        String.Format("...Sequence Key [{0}] cannot get next sequence and must wait [{1}] more ms (max)",
                            sequenceKey, waitMillisecs));
                    waitEvent.WaitOne(waitMillisecs, false);

                    // recheck how long we've waited.  If we've exceeded our
                    // timeout then stop waiting.
                    DateTime currTime = DateTime.UtcNow;
                    // Time left counts from the first attempt: with 5000 ms requested and 1200 ms
                    // elapsed, the next wait is at most 3800 ms. At 0 or below the loop ends and 0
                    // is returned; a request of 0 ms on a held key returns 0 after one try.
                    waitMillisecs = inWaitMillisecs - (int)currTime.Subtract(beginTime).TotalMilliseconds;
                }
            } while (waitMillisecs > 0);
            Logger.LogCustom(
                CustomLogFlags.LogSequenceDetailsFlag,
                String.Format("CLIENT Sequence Key [{0}], Sequence Number [{1}], Sequence Date [{2}] being returned - it should be LOCKED (unless its 0)",
                    sequenceKey, sequenceNum, createTimeUtc
                )
            );
            return sequenceNum;
        }

        public static void UnlockSequence(string sequenceKey, bool revert)
        {
            EventWaitHandle eventHandle = null;
            lock (_Sequences)
            {
                SequenceItem sequenceItem = null;
                if (_Sequences.Keys.Contains(sequenceKey.ToLowerInvariant()))
                {
                    sequenceItem = _Sequences[sequenceKey.ToLowerInvariant()];
                }


                if (sequenceItem != null)
                {
                    if (revert)
                    {
                        // Reverting makes the next call hand out the same number again; the clamp
                        // below keeps the number from going under 0.
                        sequenceItem.SequenceNumber = sequenceItem.SequenceNumber - 1;
                    }

                    if (sequenceItem.SequenceNumber < 0)
                    {
                        sequenceItem.SequenceNumber = 0;
                    }
                    sequenceItem.Lock = false;
                    eventHandle = sequenceItem.SequenceEvent;
                }
            }

            if (eventHandle != null)
            {
                // Set outside the dictionary lock and wakes one waiter. For a key not in the
                // dictionary, for example one dropped by maintenance, the method only logs.
                eventHandle.Set();
            }
            Logger.LogCustom(
                CustomLogFlags.LogSequenceDetailsFlag,
                String.Format("...CLIENT Sequence Key [{0}] is being UNLOCKED",
                    sequenceKey)
            );
        }
    }
}
