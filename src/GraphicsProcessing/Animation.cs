using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement.GraphicsProcessing
{
    /// <summary>
    /// Sprite that steps through a list of timed frames, then loops, holds the last frame or hides
    /// itself.
    /// </summary>
    public class Animation : Sprite
    {

        bool looped;
        bool visible;
        bool started;
        int currentFrameIndex;
        List<Frame> frameList;
        bool holdLastFrame; //Stops animation and keeps textures on last frame when done

        //multiplier to control the speed of a particular animation
        protected float animationMultiplier;


        public Animation(Vector2 position,
                              Vector2 direction,
                              Color color,
                              Texture2D texture,
                              float rotation,
                              Vector2 origin,
                              Vector2 scale,
                              SpriteEffects spriteEffects,
                              float layer,
                              float speed,
                              bool looped,
                              bool visible,
                              int currentFrameIndex,
                              bool holdLastFrame,
                              List<Frame> frameList)
            : base(
            position, direction, color, texture, frameList[0].TextureLocation, rotation, origin, scale, spriteEffects, layer)
        {

            this.looped = looped;
            this.visible = visible;
            this.currentFrameIndex = currentFrameIndex;
            this.frameList = frameList;
            this.holdLastFrame = holdLastFrame;

            //set to base value
            animationMultiplier = 1;
        }
        public override void Draw(SpriteBatch spriteBatch)
        {
            //Local Current Frame
            Frame currentFrame = frameList[currentFrameIndex];

            if (visible)
            {
                spriteBatch.Draw(texture,
                                    position,
                                    currentFrame.TextureLocation,
                                    color,
                                    rotation,
                                    origin,
                                    scale,
                                    spriteEffects, layer);
            }
        }
        public void Update(int milliseconds)
        {
            if (visible)
            {
                // The multiplier scales the elapsed time, so 0.5 runs at half speed and 1.5 at one
                // and a half.
                frameList[currentFrameIndex].Update((int)(milliseconds * animationMultiplier));

                if (frameList[currentFrameIndex].Done())
                {
                    // The timer is reset before moving on so the frame starts fresh when it is
                    // reached again.
                    frameList[currentFrameIndex].Timer.Reset();
                    currentFrameIndex++;

                    // Reached once per pass, just after the last frame ends.
                    if (currentFrameIndex == FrameList.Count)
                    {
                        if (Looped)
                        {
                            currentFrameIndex = 0;
                        }
                        else if (HoldLastFrame)
                        {
                            currentFrameIndex = FrameList.Count - 1;
                            // Holding re-zeros the last frame each time it ends, so it stays on
                            // that frame without hiding.
                            frameList[currentFrameIndex].CurrentMilliseconds = 0;
                        }
                        else
                        {
                            // A one-shot animation goes back to frame 0 and hides; Start will not
                            // show it again until Stop clears started.
                            currentFrameIndex = 0;
                            visible = false;
                        }
                    } //end of last frame check
                } //end of timer check if
            } //end of check visible if
        } //end of update

        /// <summary>
        /// Starts an animation by setting visible
        /// </summary>
        public void Start()
        {
            if (!started)
            {
                visible = true;
                started = true;
            }
        }
        /// <summary>
        /// Stops an animation by resetting the current frame index and the current frame's timer.
        /// Also sets visibility to false.
        /// </summary>
        public void Stop()
        {
            // Reset before the index changes so the timer of the frame being left is cleared.
            frameList[currentFrameIndex].CurrentMilliseconds = 0; //Reset Timer
            currentFrameIndex = 0; //Reset Frame
            Visible = false;
            started = false;

        }

        public bool HoldLastFrame
        {
            get { return holdLastFrame; }
            set { holdLastFrame = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        public int CurrentFrameIndex
        {
            get { return currentFrameIndex; }
            set { currentFrameIndex = value; }
        }
        public float AnimationMultiplier
        {
            get { return animationMultiplier; }
            set { animationMultiplier = value; }
        }
        public List<Frame> FrameList
        {
            get { return frameList; }
            set { frameList = value; }
        }
        public bool Looped
        {
            get { return looped; }
            set { looped = value; }
        }
    }
}
