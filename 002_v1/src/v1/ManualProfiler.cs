/*
 * Times numbered code sections with Stopwatch and reports each section's mean over its most recent
 * 30 runs. The constructor creates one Timer per index, and callers bracket a section with
 * Start(i) and Stop(i). Each Stop stores the elapsed whole milliseconds in that timer's ring
 * buffer and resets the stopwatch for the next run.
 */
using System.Diagnostics;
using UnityEngine;

namespace v1
{
    public class ManualProfiler
    {
        /// <summary>
        /// Size of each timer's ring buffer; the 31st sample overwrites the first.
        /// </summary>
        private const int ELAPSED_TIME_HISTORY_COUNT = 30;

        private class Timer
        {
            public Stopwatch stopwatch;
            /// <summary>
            /// Past durations in milliseconds; elapsedTimeIndex is the next slot to write, and
            /// sampleCount is how many slots hold real samples, capped at 30.
            /// </summary>
            private long[] elapsedTimes;
            private int elapsedTimeIndex;
            private int sampleCount;

            public Timer()
            {
                this.stopwatch = new Stopwatch();
                this.elapsedTimes = new long[ ELAPSED_TIME_HISTORY_COUNT ];
                this.elapsedTimeIndex = 0;
            }

            public void Start()
            {
                this.stopwatch.Start();
            }

            public void Stop()
            {
                stopwatch.Stop();

                // ElapsedMilliseconds truncates, so sections shorter than a millisecond record 0;
                // a Stop without a prior Start also records a 0 sample.
                this.elapsedTimes[this.elapsedTimeIndex] = stopwatch.ElapsedMilliseconds;
                this.stopwatch.Reset();

                if( this.sampleCount < ELAPSED_TIME_HISTORY_COUNT )
                {
                    this.sampleCount++;
                }
                // Advance and wrap, so after slot 29 the next write goes to slot 0.
                this.elapsedTimeIndex++;
                if( this.elapsedTimeIndex == ELAPSED_TIME_HISTORY_COUNT )
                {
                    this.elapsedTimeIndex = 0;
                }
            }

            public float GetAverageElapsedTime()
            {
                long totalTime = 0;
                foreach( long elapsedTime in this.elapsedTimes )
                {
                    totalTime += elapsedTime;
                }

                // Divides by the samples taken, up to 30, so the unfilled zero slots do not pull the
                // average down; e.g. 3 samples of 10 ms give 10 ms.
                return (float) totalTime / System.Math.Max( this.sampleCount, 1 );
            }
        }

        private Timer[] timers;

        /// <summary>
        /// timerCount fixes how many indices exist; every index method below must get a value from
        /// 0 to timerCount-1, or the array access throws.
        /// </summary>
        public ManualProfiler( int timerCount )
        {
            this.timers = new Timer[ timerCount ];
            for( int i = 0; i < timerCount; ++i )
            {
                this.timers[ i ] = new Timer();
            }
        }

        public void Start( int timerIndex )
        {
            this.timers[ timerIndex ].Start();
        }

        public void Stop( int timerIndex )
        {
            this.timers[ timerIndex ].Stop();
        }

        public float GetAverageElapsedTime( int timerIndex )
        {
            return this.timers[ timerIndex ].GetAverageElapsedTime();
        }
    }
}
