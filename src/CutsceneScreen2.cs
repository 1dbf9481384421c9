/*
 * Plays the ending cutscene as a slideshow of seven images, each paired with the caption at the
 * same index. HandleInput moves the shared dialogueIndex forward or back, Update copies it into
 * currentImageIndex while the screen is active, and Draw renders the image and caption for those
 * indices. Once the index passes the last caption, or the skip input fires, the screen exits and a
 * loading screen brings back the background and main menu.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    public class CutsceneScreen2 : GameScreen
    {
        #region Fields
        private ContentManager content;

        private SpriteFont gameFont;

        // Stores values used by all of the Update methods
        private int oldGameMs;
        /// <summary>
        /// frameMs holds the last frame's length, elapsedGameMs the running total, and oldGameMs
        /// the total before that frame was added; all three change only while the screen is active.
        /// </summary>
        private int frameMs;
        private int elapsedGameMs;

        private List<Texture2D> backgroundImage;
        private List<Vector2> rowPosition;

        private List<string> dialogueList;
        private int dialogueIndex;
        /// <summary>
        /// Follows dialogueIndex, but it is copied only in Update and only while IsActive is true.
        /// </summary>
        private int currentImageIndex;

        #endregion

        #region Initialization

        public CutsceneScreen2()
        {
            dialogueIndex = 0;
            currentImageIndex = 0;

            dialogueList = new List<string>();
            rowPosition = new List<Vector2>();
            backgroundImage = new List<Texture2D>();

            rowPosition.Add(new Vector2(110, 420));

            // Seven captions, one per image loaded in LoadContent; the counts must match because
            // the caption index is also used as the image index.
            dialogueList.Add("THE KINGDOM HAD RETURNED TO NORMAL\nAND THE CEREMONY TO WED THE PRINCESS \nTO THE PRINCE OF THE NORTHERN ISLE\nRESUMED.");
            dialogueList.Add("BUT THE QUEEN WOULD NOT STAND IDLY BY\nAND WATCH HISTORY REPEAT ITSELF.\n");
            dialogueList.Add("AS SHE SPOKE, THE SPIRIT OF THE FALLEN\nWARLOCK RETURNED. HE LISTENED TO HER\nPASSIONATE SPEECH. WITH HER EVERY WORD,\nHIS SPIRIT WAS PUT AT EASE.");
            dialogueList.Add("AS SHE MADE HER FINAL DECREE THAT NO\nCITIZEN OF THE ISLAND SHALL BE BOUND\nAGAINST THEIR WILL, HIS SPIRIT PASSED\nON TO THE NEXT LIFE.");
            dialogueList.Add("IN THAT INSTANT THE ISLAND FINALLY\nBECAME FREE FROM THE CURSE OF THE\nCRESCENT ISLE.");
            dialogueList.Add("");
            dialogueList.Add("");

            // Stops whatever audio is playing so the ending theme starts alone, and does so as
            // soon as the screen is constructed rather than when it loads.
            ScreenManager.audioManager.StopAllSounds();
            ScreenManager.audioManager.PlaySound("Ending Theme");

        }

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // Created only if absent; UnloadContent later releases every texture it loaded.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            gameFont = ScreenManager.Font;

            // Load order fixes the index: Ending1 is shown with the first caption, Ending7 with
            // the seventh.
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/Ending1"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/Ending2"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/Ending3"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/Ending4"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/Ending5"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/Ending6"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/Ending7"));
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }
        #endregion

        #region Update and Drawing
        /// <summary>
        /// Updates the state of this cutscene screen. 
        /// </summary>
        /// <param name="gameTime">Time passed since last called</param>
        /// <param name="otherScreenHasFocus">Is the another screen in 
        /// focus (did not call this function)</param>
        /// <param name="coveredByOtherScreen">Is this screen covered
        /// by another screen</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);


            if (IsActive)
            {
                oldGameMs = elapsedGameMs;
                frameMs = (int)gameTime.ElapsedGameTime.TotalMilliseconds;
                elapsedGameMs += frameMs;

                currentImageIndex = dialogueIndex;
            }

        }// end update

        /// <summary>
        /// Handles input for advancing through the dialogue.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Any one of X, A, the left shoulder button or the pickup key advances one caption per
            // fresh press; the back-up input is checked only when no advance input fired.
            if (input.IsNewButtonPress(Buttons.X, ControllingPlayer.Value) ||
                input.IsNewButtonPress(Buttons.A, ControllingPlayer.Value) ||
                input.IsNewButtonPress(Buttons.LeftShoulder, ControllingPlayer.Value) ||
                input.IsNewKeyPress(InputState.pickupCurrentKey, ControllingPlayer.Value))
            {
                dialogueIndex++;
            }
            else if (input.BackupText && dialogueIndex > 0)
            {
                // Guarded by dialogueIndex > 0, so stepping back stops at the first caption.
                dialogueIndex--;
            }

            // Checked after the index changes, so pressing advance on the last caption (index 6 of
            // 7) makes the index 7 and ends the scene in the same call.
            if (dialogueIndex >= dialogueList.Count || input.SkipText)
            {
                ExitScreen();

                // Replaces this screen with a fresh BackgroundScreen and MainMenuScreen through
                // the loading screen.
                LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
            }

        }// end handle input

        /// <summary>
        /// Draw the sprites to the back buffer
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();


            spriteBatch.Draw(backgroundImage[currentImageIndex], new Vector2(320, 120), null,
                             Color.White, 0, Vector2.Zero, Vector2.One, SpriteEffects.None, 1);

            spriteBatch.DrawString(gameFont, dialogueList[dialogueIndex], new Vector2(280, 500), Color.White);

            spriteBatch.End();


            // During a transition the back buffer is darkened by the inverse of TransitionAlpha:
            // an alpha of 200 gives a fade of 55, and 255 gives none.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }// end draw
        #endregion

    }// end class CutsceneScreen2
}
