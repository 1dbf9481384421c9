using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement.Gameplay;

namespace GameStateManagement.GraphicsProcessing
{
    /// <summary>
    /// An individual picture in an animation
    /// </summary>
    public class Frame
    {
        #region Properties

        /// <summary>
        /// Read directly by code outside this class; Boss2Part1 uses its width and height to size
        /// collision bounds.
        /// </summary>
        private Rectangle textureLocation;

        private Color[] colorArray;

        private TimerCustom timer;

        /// <summary>
        /// Gets or sets the milliseconds spent on this frame.
        /// </summary>
        public int CurrentMilliseconds
        {
            // Forwards to the timer without a null check, so this needs the timer created by the
            // constructor.
            get { return timer.CurrentMilliseconds; }
            set { timer.CurrentMilliseconds = value; }
        }

        /// <summary>
        /// Gets or sets the textureLocation.
        /// </summary>
        public Rectangle TextureLocation
        {
            get { return textureLocation; }
            set { textureLocation = value; }
        }

        /// <summary>
        /// Gets or sets the colorArray.
        /// </summary>
        public Color[] ColorArray
        {
            get { return colorArray; }
            set { colorArray = value; }
        }

        /// <summary>
        /// Gets or sets the timer.
        /// </summary>
        public TimerCustom Timer
        {
            get { return timer; }
            set { timer = value; }
        }

        #endregion

        /// <summary>
		/// Constructor for a Frame. Initializes object using name and passed in values
		/// </summary>
		/// <param name="name">name of the frame's rectangle</param>
		/// <param name="millisecondsOnThisFrame">number of milliseconds that the frame is active</param>
        public Frame(String name, int millisecondsOnThisFrame)
        {
            // Both lookups use the same name, so the rectangle and the color data describe the
            // same region.
            textureLocation = ScreenManager.getRectangle(name);
            colorArray = ScreenManager.getColorArray(name);
            // Each frame owns its own timer. Done reports whether this frame's display time has
            // elapsed.
            timer = new TimerCustom(millisecondsOnThisFrame);
        }

        /// <summary>
		/// Updates the frame in relation to the elapsed time
		/// </summary>
		/// <param name="milliseconds">number of elapsed milliseconds</param>
		public void Update(int milliseconds)
        {
            timer.Update(milliseconds);
        }

        /// <summary>
        /// Determines whether this frame has been active for its set amount of time
        /// </summary>
        /// <returns>If the frame has been active for its set amount of time</returns>
        public bool Done() { return timer.Done; }
    }
}
