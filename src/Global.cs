using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// Super awesome global class is super awesome... containing all of our global variables.
    /// </summary>
    static class Global
    {
        /// <summary>
        /// One Random shared across the game. System.Random is not thread-safe, so use it from the
        /// game thread only.
        /// </summary>
        public static Random rnd = new Random();


        //camera/screen updating borders
        public static int updateMinX = -200;
        public static int updateMaxX = 1300;
        public static int updateMinY = -900;
        public static int updateMaxY = 1800;

        //Layer depths
        public static float transitionLayer = 0.0f;
        public static float playerLayer = 0.00000001f;
        public static float entityLayer = 0.01f;
        public static float enemyLayer = 0.001f;
        public static float dialogueBoxLayer = 0.00000000001f;
        public static float dialogueLayer = 0.0f;
        public static float backgroundLayer = 0.2f;

        //An important variable for pre-intializing memory, makes the game stabler
        public static int entityPoolSize = 30000;
        public static int enemyCount = 1000;

        //The width and height of a tile map
        public static int mapWidthHeight = 600;



        ///////////////////// SCREEN CONSTENTS \\\\\\\\\\\\\\\\\\\\\\
        /////////////////////   DO NOT CHANGE  \\\\\\\\\\\\\\\\\\\\\\

        //screen VARIABLES
        public static int screenWidth = 1280;
        public static int screenHeight = 720;


        static public int TileWidth = 64;
        static public int TileHeight = 64;

        /// <summary>
        /// slowly brings a float to zero by the amount passed it
        /// </summary>
        /// <param name="val"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static float TendToZero(float val, float amount)
        {
            
            // Never crosses zero. val 0.3 with amount 0.5 returns 0, and val -2 with amount 0.5
            // returns -1.5. A negative amount pushes val away from zero, so 1 with amount -1
            // returns 2.
            if (val > 0)
                if ((val = val - amount) < 0)
                    return 0;
            if (val < 0)
                if ((val = val + amount) > 0)
                    return 0;

            return val;
        }

        /// <summary>
        /// determines if a float is an integer
        /// </summary>
        public static bool IsInt(float value)
        {
            // The cast truncates, so 3.0 gives true and 2.5 gives false. NaN gives false. For
            // values outside the int range the cast result is unspecified.
            return (int)value == value;
        }
    }
}
