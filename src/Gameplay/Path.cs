using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace GameStateManagement.Gameplay
{
    public class Path
    {
        private List<Vector4> pointVector; // x,y are the position, z is the direction for sprite flipping and w is how long it's supposed to be in that place before continue walking
        private float speedAsSize;
        private int currentIndex;
        private int passedMilliseconds;

        /// <summary>
        /// Update needs at least one point; on an empty list the index lookup throws.
        /// </summary>
        public Path(int currentIndex)
        {
            this.currentIndex = currentIndex;
            this.pointVector = new List<Vector4>();
        }

        /// <summary>
        /// Instantiates a path based on the speed
        /// </summary>
        /// <param name="speedAsSize">How many pixels the moving object should walk from a certain vector to the next</param>
        public Path(int currentIndex, float speedAsSize)
        {
            // This overload creates no list, so PointVector must be assigned before Update is
            // called.
            this.currentIndex = currentIndex;
            this.speedAsSize = speedAsSize;
        }

        /// <summary>
        /// Advances at most one point per call and drops the surplus time: with W = 500, 480 ms
        /// plus a 40 ms step moves on with 0 ms, not 20. After the last point the index wraps to 0.
        /// </summary>
        public void Update(int milliseconds)
        {
            passedMilliseconds += milliseconds;
            if(passedMilliseconds >= pointVector[currentIndex].W)
            {
                passedMilliseconds = 0;
                currentIndex++;
                currentIndex = currentIndex % pointVector.Count;
            }
        }

        public void alterPathSize()
        {
            foreach(Vector4 v in pointVector)
            {

            }
        }

        #region Properties
        public int CurrentIndex
        {
            get { return currentIndex; }
            set { currentIndex = value; }
        }
        public int PassedMilliseconds
        {
            get { return passedMilliseconds; }
            set { passedMilliseconds = value; }
        }
        public float SpeedAsSize
        {
            get { return speedAsSize; }
            set { speedAsSize = value; }
        }
        public List<Vector4> PointVector
        {
            get { return pointVector; }
            set { pointVector = value; }
        }
        #endregion

        public void Reset()
        {
            passedMilliseconds = 0;
            currentIndex = 0;
        }
    }
}
