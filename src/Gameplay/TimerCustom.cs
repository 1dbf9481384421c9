/*
 * Adds up milliseconds passed to Update until they reach the maximum, then sets Done and zeroes
 * the count. Reset clears both so the timer can run again.
 */
namespace GameStateManagement.Gameplay
{
    public class TimerCustom
    {
        private int currentMilliseconds;
        private int maxMilliseconds;
        private bool done;

        public TimerCustom(int maxMilliseconds)
        {
            this.maxMilliseconds = maxMilliseconds;
        }

        public void Update(int milliseconds)
        {
            // Once done, further updates are ignored until Reset is called or Done is set to
            // false.
            if (!done)
            {
                currentMilliseconds += milliseconds;

                if (currentMilliseconds >= maxMilliseconds)
                {
                    // Overshoot is dropped: with a maximum of 1000, updates of 600 and 600 end at
                    // 0, not 200.
                    currentMilliseconds = 0;
                    done = true;
                }
            }
        }

        public void Reset()
        {
            currentMilliseconds = 0;
            done = false;
        }

        public bool Done
        {
            get { return this.done; }
            set { done = value; }
        }

        public int MaxMilliseconds
        {
            get { return maxMilliseconds; }
            set { maxMilliseconds = value; }
        }

        public int CurrentMilliseconds
        {
            get { return currentMilliseconds; }
            set { currentMilliseconds = value; }
        }

        public float PercentDone()
        {
            // Reads 0 once finished, because the count was cleared.
            return (float)currentMilliseconds / maxMilliseconds;
        }
    }
}
