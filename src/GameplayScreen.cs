using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement.LevelStorage;

namespace GameStateManagement
{
    /// <summary>
    /// The screen that plays the game. It builds the entity factory and the level, starts the
    /// player at firstStage, feeds input to the player, and hands over to the pause menu, which
    /// also serves as the game over menu, and to the ending cutscene.
    /// </summary>
    class GameplayScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// The stage file the next GameplayScreen starts on; set by the main menu and the
        /// password screen before it is loaded.
        /// </summary>
        public static string firstStage;

        ContentManager content;
        EntityFactory entityFactory;
        Level level;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameplayScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Creates the entity factory and the level, and puts the player on the first stage.
        /// </summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            entityFactory = new EntityFactory(content.Load<Texture2D>("TileSheets/tilesVersion12"), null);
            level = new Level(ScreenManager.Game.Services, entityFactory);
            entityFactory.Player = level.Player;

            level.Player.Position = LevelTransitionManager.getPlayerPosition("", firstStage);
            level.setStage(firstStage);

            // The load takes a while: tell the game not to catch up on the frames it missed.
            ScreenManager.Game.ResetElapsedTime();
        }

        /// <summary>
        /// Releases the level and this screen's content.
        /// </summary>
        public override void UnloadContent()
        {
            level.Dispose();
            content.Unload();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Runs the level while this screen is active, and reacts to the end of the game and to
        /// the player losing every heart.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (!IsActive || IsExiting)
                return;

            if (level.StageName == "EndTheGame")
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new CutsceneScreen2());
                return;
            }

            level.Update(gameTime);

            // Pause and game over are combined into PauseMenuScreen.
            if (level.Player.NumberOfHearts <= 0)
                ScreenManager.AddScreen(new PauseMenuScreen(level), ControllingPlayer);
        }

        /// <summary>
        /// Opens the pause menu on the pause input; otherwise hands the input to the player.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            if (input.IsPauseGame(ControllingPlayer))
                ScreenManager.AddScreen(new PauseMenuScreen(level), ControllingPlayer);
            else
                level.Player.Update(input, ControllingPlayer.Value);
        }

        /// <summary>
        /// Draws the level. Sprites carry the camera offset themselves and are stacked by their
        /// layer depths.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
            level.Draw(gameTime, spriteBatch);
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #endregion
    }
}
