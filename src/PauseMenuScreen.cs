using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement.LevelStorage;
using System.IO.IsolatedStorage;

namespace GameStateManagement
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume, retry or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Image_Stuff

        /// <summary>
        /// Created once per screen and reused. This screen owns it, so UnloadContent releases only
        /// what this screen loaded.
        /// </summary>
        private ContentManager content;
        private Texture2D backgroundTexture;

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            backgroundTexture = content.Load<Texture2D>("PauseScreen");

        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        #endregion

        private Level level;
        private String password;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen(Level level) : base("")
        {
            this.level = level;
            // Looked up once, so the password shown always matches the stage the game was paused
            // on.
            password = LevelTransitionManager.getCode(level.StageName);

            // As a popup this screen takes the input but does not mark the gameplay screen beneath
            // it as covered.
            IsPopup = true;

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("RESUME GAME", new Vector2(800, 370));
            MenuEntry retryGameMenuEntry = new MenuEntry("RETRY STAGE", new Vector2(800, 395));
            MenuEntry quitGameMenuEntry = new MenuEntry("QUIT GAME", new Vector2(800, 420));

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnResume;
            retryGameMenuEntry.Selected += OnRetry;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;


            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(retryGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
            // audioManager is static, so this call works before AddScreen has attached this
            // screen. Every path back into play has to unpause.
            ScreenManager.audioManager.PauseAllSounds();
        }

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            const string message = "ARE YOU SURE YOU WANT TO QUIT?";

            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        void OnRetry(object sender, PlayerIndexEventArgs e)
        {
            level.Player.Position = LevelTransitionManager.getPlayerPosition("", level.StageName);
            level.setStage(level.StageName);
            ExitScreen();
        }

        void OnResume(object sender, PlayerIndexEventArgs e)
        {
            // Pairs with the pause in the constructor.
            ScreenManager.audioManager.UnpauseAllSounds();
            ExitScreen();
        }
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Cancelling leaves the menu too, so it needs the same unpause, or the game resumes in
            // silence.
            ScreenManager.audioManager.UnpauseAllSounds();
            base.OnCancel(playerIndex);
        }

        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Sounds are stopped rather than unpaused, because the loading screen replaces
            // gameplay.
            ScreenManager.audioManager.StopAllSounds();
            LoadingScreen.Load(ScreenManager, false, null,
                               new BackgroundScreen(),
                               new MainMenuScreen());
        }

        /// <summary>
        /// Draws the pause menu screen. This darkens down the gameplay screen
        /// that is underneath us, and then chains to the base MenuScreen.Draw.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The gameplay below is darkened but still visible. For example, TransitionAlpha 255
            // gives 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Only need to overlay the image once.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Alpha blended, so the darkened gameplay shows through the image's transparent parts.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            spriteBatch.Draw(backgroundTexture, new Rectangle(0, 0, Global.screenWidth, Global.screenHeight), Color.White);
            spriteBatch.DrawString(ScreenManager.Font, "PASSWORD: " + password, new Vector2(800, 305), Color.White);
            spriteBatch.End();

            base.Draw(gameTime);
        }

    }
}
