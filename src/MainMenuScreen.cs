using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        #region Fields

        ContentManager content;
        Texture2D backgroundTexture;
        MenuEntry playGameMenuEntry;
        MenuEntry controlsMenuEntry;
        MenuEntry exitMenuEntry;
        MenuEntry startMenuEntry;
        MenuEntry creditsMenuEntry;
        MenuEntry passwordMenuEntry;

        /// <summary>
        /// Gates three things: the background slide in Update, whether the menu is drawn, and
        /// whether PLAY GAME does anything.
        /// </summary>
        bool startPressed;
        Vector2 backgroundPosition;
        Color fadeInColor;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen() : base("")
        {
            // Create our menu entries.
            startMenuEntry = new MenuEntry("PUSH START!!", new Vector2(600, 370));
            // PLAY GAME shares the start entry's position because the start entry is removed
            // before it is added. With PASSWORD left out in trial mode, the slot at 420 stays
            // empty.
            playGameMenuEntry = new MenuEntry("PLAY GAME", new Vector2(600, 370));
            creditsMenuEntry = new MenuEntry("CREDITS", new Vector2(600, 395));
            controlsMenuEntry = new MenuEntry("CONTROLS", new Vector2(600, 445));
            exitMenuEntry = new MenuEntry("EXIT", new Vector2(600, 470));
            passwordMenuEntry = new MenuEntry("PASSWORD", new Vector2(600, 420));

            // Hook up menu event handlers. The controls will handle transitions to other screens using loading screens,
            // which creates a common interface with the handling above
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            controlsMenuEntry.Selected += ControlsMenuEntrySelected;
            creditsMenuEntry.Selected += creditsMenuEntry_Selected;
            passwordMenuEntry.Selected += passwordMenuEntry_Selected;
            // Routes through the OnCancel helper to the override below, so EXIT asks for
            // confirmation just like cancel does.
            exitMenuEntry.Selected += OnCancel;
            startMenuEntry.Selected += OnStart;

            // Add entries to the menu, for now only the Press Start start screen is included--the rest are not
            MenuEntries.Add(startMenuEntry);
            startPressed = false;
            // Update moves this up 0.85 per call while Y >= 0. From 720 that takes 848 calls and
            // ends at Y = -0.8, which the int cast draws at 0.
            backgroundPosition = new Vector2(0, Global.screenHeight); //starts off the screen
            fadeInColor = Color.Black;
        }


        /// <summary>
        /// Loads graphics content for this screen. The background texture is quite
        /// big, so we use our own local ContentManager to load it. This allows us
        /// to unload before going from the menus into the game itself, wheras if we
        /// used the shared ContentManager provided by the Game class, the content
        /// would remain loaded forever.
        /// </summary>
        public override void LoadContent()
        {
            // Created only on the first load, so later loads reuse the same manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backgroundTexture = content.Load<Texture2D>("Screens/titlefinal3");
        }


        /// <summary>
        /// Unload all unnecessary content
        /// </summary>
        public override void UnloadContent()
        {
            // Releases the background texture. Draw must not run after this.
            content.Unload();
        }
        

        #endregion
        
        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // keep moving the title screen off the screen upwards until it's completely off, then draw the rest of the stuff
            if (startPressed && backgroundPosition.Y >= 0)
            {
                backgroundPosition = backgroundPosition + new Vector2(0, -0.85f);
            }
        }

        /// <summary>
        /// Draw the rest of the graphics onto the main menu... currently just the Press Start label
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Rectangle backgroundDestination = new Rectangle((int)backgroundPosition.X, (int)backgroundPosition.Y, Global.screenWidth, Global.screenHeight);
            byte fade = TransitionAlpha;

            ///////////////////
            //DRAW STUFF ON SCREEN
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque);
            spriteBatch.Draw(backgroundTexture, backgroundDestination, Color.White);
            spriteBatch.End();

            // start drawing the rest of the graphics only when the main image is off the screen enough
            if (startPressed && backgroundPosition.Y < 1) 
                base.Draw(gameTime);

            else if(!startPressed)
                base.Draw(gameTime);

                
        }

        #endregion
        
        #region Handle Input

        /// Even without explicitly starting the game, we're still in the main menu screen, now
        /// with the rest of the menu added. If the start option is selected, we then need
        /// to retrieve the cutscene
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Same condition as drawing the menu, so PLAY GAME is ignored until the slide has
            // finished.
            if (startPressed && backgroundPosition.Y < 1)
            {

                // Set before the cutscene loads so the gameplay that follows starts from this
                // level file.
                GameplayScreen.firstStage = "Level1Update1.TXT";
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new CutsceneScreen());

            }
        }

        /// Navigates the main menu to the actual menu options by removing the press start 
        /// feature and adding the rest of the menu
        /// </summary>
        void OnStart(object sender, PlayerIndexEventArgs e)
        {
            // From here on only the player who pressed start controls the menu. Removing the start
            // entry at index 0 leaves selection 0 on PLAY GAME.
            ControllingPlayer = e.PlayerIndex;

            // remove the "press start" menu entry and push start
            MenuEntries.Remove(startMenuEntry);

            //Add the full amount of menu entries
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(creditsMenuEntry);

            ///if not in trial mode add the password 
            if(!Guide.IsTrialMode)
                MenuEntries.Add(passwordMenuEntry);

            MenuEntries.Add(controlsMenuEntry);

            // Add order sets the up and down order, so EXIT is last and wraps to PLAY GAME. Screen
            // positions are fixed separately.
            MenuEntries.Add(exitMenuEntry);
 
            //stop the normal menu sounds and start the cartoony bells
            ScreenManager.audioManager.StopAllSounds();
            ScreenManager.audioManager.PlaySound("Main Title Theme");

            //allow the rest of the menu to be drawn
            startPressed = true;
        }

        void ControlsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ControlsMenuScreen(), e.PlayerIndex);
        }


        void creditsMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new CreditsMenuScreen(), e.PlayerIndex);
        }

        void passwordMenuEntry_Selected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new PasswordScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Cancel on the main menu never closes it directly. It only opens the confirmation box.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            const string message = "ARE YOU SURE YOU WANT TO EXIT?";

            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message);
            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Ends the whole game, not just this screen.
            ScreenManager.Game.Exit();
        }

        #endregion
    }
}
