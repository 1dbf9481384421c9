using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement.Gameplay;
using GameStateManagement.LevelStorage;

namespace GameStateManagement.GraphicsProcessing
{
    /// <summary>
    /// Basic camera class that takes care of viewing the different levels. 
    /// Simple updates based on player position.
    /// </summary>
    public class Camera
    {
        public Player player { get; set; }
        public Level level { get; set; }

		/// <summary>
		/// The viewPort of the game screen.
		/// </summary>
        public static Rectangle resetViewPort { get; set; }
        public static Rectangle viewPort { get; set; }
		/// <summary>
		/// Static, so every Camera shares one offset, and drawing code reads it directly.
		/// </summary>
		public static Vector2 offSet = Vector2.Zero;

		private Vector2 minimums;   // minunum updated coordinates for the screen
		private Vector2 maximums;   // maximum updated coordinates for the screen

        public Camera(Player player, Level level)
        {
            this.player = player;
            this.level  = level;

            minimums.X = 0;
            minimums.Y = 0;
            maximums.X = level.Width  * Global.TileWidth;
            maximums.Y = level.Height * Global.TileHeight;

            viewPort = new Rectangle();
            resetViewPort = new Rectangle();     // used to check when a block outside the current viewPort is updated, e.g. broken
        }

        public void Update(GameTime gameTime)
        {
            // Copied before offSet is overwritten, because SmoothStep below needs the previous
            // frame's value.
            Vector2 previousOffset = offSet;

            // The offset is the negated world position of the screen's left edge, and it puts the
            // player one tile left of centre. With screen width 1280, tile 32 and player X 2000:
            // 640 - 2000 - 32 = -1392.
            offSet.X = (Global.screenWidth / 2) - player.Position.X - Global.TileWidth;
            offSet.X = MathHelper.Min(offSet.X, 0);
            // This runs after the clamp to 0, so in a level narrower than the screen this bound
            // wins and the offset turns positive.
            offSet.X = MathHelper.Max(offSet.X, Global.screenWidth - maximums.X);

            // Places the player 40% of the way down the screen instead of centring them.
            offSet.Y = Global.screenHeight / 2.5f - player.Position.Y - Global.TileHeight;
            offSet.Y = MathHelper.Min(offSet.Y, 0);
            offSet.Y = MathHelper.Max(offSet.Y, Global.screenHeight - maximums.Y);

            // With amount 0.25, SmoothStep weights the target 0.25² × (3 - 0.5) = 0.15625, so the
            // camera eases about 16% of the way each frame instead of snapping.
            offSet = Vector2.SmoothStep(previousOffset, offSet, 0.25f);

            double x = offSet.X;
            double y = offSet.Y;

            // Floor rounds towards negative infinity, so -10.3 becomes -11, and the view stays on
            // whole pixels.
            x = Math.Floor(x);
            y = Math.Floor(y);

            offSet.X = (float)x;
            offSet.Y = (float)y;

            // Abs turns the normally non-positive offset into the view's top-left corner in world
            // pixels.
            viewPort = new Rectangle(Math.Abs((int)offSet.X), Math.Abs((int)offSet.Y), Global.screenWidth, Global.screenHeight);
            // Reaches two screens beyond each side, so it is five screens wide and high and
            // centred on the view.
            resetViewPort = new Rectangle(Math.Abs((int)offSet.X) - Global.screenWidth * 2, Math.Abs((int)offSet.Y) - Global.screenHeight * 2, Global.screenWidth * 5, Global.screenHeight * 5);
        }

		/// <summary>
		/// Sets up the camera for when a new stage is started.
		/// </summary>
        public void SetForNewStage()
        {
            // Same target as Update but without SmoothStep, so a new stage starts with the camera
            // already on the player.
            offSet.X = (Global.screenWidth / 2) - player.Position.X - Global.TileWidth;
            offSet.X = MathHelper.Min(offSet.X, 0);
            offSet.X = MathHelper.Max(offSet.X, Global.screenWidth - maximums.X);

            offSet.Y = Global.screenHeight / 2.5f - player.Position.Y - Global.TileHeight;
            offSet.Y = MathHelper.Min(offSet.Y, 0);
            offSet.Y = MathHelper.Max(offSet.Y, Global.screenHeight - maximums.Y);

            double x = offSet.X;
            double y = offSet.Y;

            x = Math.Floor(x);
            y = Math.Floor(y);

            offSet.X = (float)x;
            offSet.Y = (float)y;

            viewPort = new Rectangle(Math.Abs((int)offSet.X), Math.Abs((int)offSet.Y), Global.screenWidth, Global.screenHeight);
            resetViewPort = new Rectangle(Math.Abs((int)offSet.X) - Global.screenWidth * 2, Math.Abs((int)offSet.Y) - Global.screenHeight * 2, Global.screenWidth * 5, Global.screenHeight * 5);
        }

    }
}
