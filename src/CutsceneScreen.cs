/*
 * Plays the opening story as a slide show that pairs eight captions with seven background images,
 * and the player steps through them with button or key presses. The constructor converts the
 * stored control key names to Keys values, fills the captions and starts the intro music.
 * LoadContent then loads the images in the order that Update's index mapping expects. HandleInput
 * moves dialogueIndex, Update derives currentImageIndex from it, and Draw shows both. Once the
 * player steps past the last caption or skips, the screen exits and loads the gameplay screen.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

using GameStateManagement;
using GameStateManagement.GraphicsProcessing;

namespace GameStateManagement
{
    /// <summary>
    /// The opening cutscene shows story images with dialogue
    /// before the gameplay starts.
    /// </summary>
    public class CutsceneScreen : GameScreen
    {
        ContentManager content;
        SpriteFont gameFont;

        int oldGameMs;
        int frameMs;
        int elapsedGameMs;

        /// <summary>
        /// Cutscene images, indexed by currentImageIndex; the order in which LoadContent adds them
        /// must match the mapping in Update.
        /// </summary>
        List<Texture2D> backgroundImage;
        List<Vector2> rowPosition;
        List<string> dialogueList;
        /// <summary>
        /// Index of the caption on screen. HandleInput moves it and Update derives the image from
        /// it. Draw indexes dialogueList with it, so it must stay between 0 and dialogueList.Count
        /// - 1 whenever Draw runs.
        /// </summary>
        int dialogueIndex;
        int currentImageIndex;

        #region Methods

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public CutsceneScreen()
        {


            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(1.0);

            //Convert Keys
            InputState.pickupCurrentKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.pickupCurrentKey, false);
            // These parses, like the one above, are case-sensitive, so each stored name must match
            // a Keys member exactly. A name that matches none throws ArgumentException and the
            // screen is never built.
            InputState.grabCurrentKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.grabCurrentKey, false);
            InputState.jumpCurrentKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.jumpCurrentKey, false);
            InputState.openDoorCurrentKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.openDoorCurrentKey, false);
            InputState.moveLeftKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.moveLeftKey, false);
            InputState.moveRightKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.moveRightKey, false);
            InputState.moveUpKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.moveUpKey, false);
            InputState.moveDownKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.moveDownKey, false);



            dialogueIndex = 0;
            currentImageIndex = 0;

            // Eight captions are added below against seven images, so Update shows the first image
            // for both of the first two captions.
            dialogueList = new List<string>();
            rowPosition = new List<Vector2>();
            backgroundImage = new List<Texture2D>();

            rowPosition.Add(new Vector2(110, 420));
            dialogueList.Add("ON THE THIRD DAY OF HER 22ND YEAR,\nTHE PRINCESS OF THE CRESCENT ISLE \nWAS SET TO WED THE PRINCE OF THE \nNORTHERN ISLE.");
            dialogueList.Add("THIS UNION WOULD SUSTAIN ANOTHER\nTWENTY YEARS OF PEACE BETWEEN \nTHESE ONCE WARRING FACTIONS.");
            dialogueList.Add("BUT IT WAS NOT MEANT TO BE.");
            dialogueList.Add("THE WARLOCK CAME TO DESTROY THE KING\nOF THE CRESCENT ISLE WITH A GREAT\nCURSE.");
            dialogueList.Add("BUT THAT WAS ALSO NOT MEANT TO BE.");
            dialogueList.Add("THE CURSE SENT TO DISFIGURE THE KING\nTRANSFORMED THE LAND AND ITS PEOPLE\nINTO ABOMINATIONS.");
            dialogueList.Add("THE NEXT THING THE KING KNEW HIS\nBELOVED WIFE AND DAUGHTER WERE \nGATHERED BY THE WARLOCK.");
            dialogueList.Add("AND THEN THEY WERE GONE AND HE WAS LEFT\nALL ALONE.");


            // Runs while the screen is being constructed, before LoadContent, so the intro track
            // starts as soon as the screen is created; stopping all sounds first keeps it from
            // playing over earlier audio.
            ScreenManager.audioManager.StopAllSounds();
            ScreenManager.audioManager.PlaySound("Opening_Intro_Game Start-1");

        }
        public override void LoadContent()
        {
            // Created once and reused if content is loaded again, so UnloadContent can release
            // everything loaded through it.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            // Load fonts and cutscene images
            gameFont = ScreenManager.Font;


            // Added in story order: index 0 goes with captions 0 and 1, and each later image goes
            // with one caption, up to index 6 for caption 7.
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/wedding2Scaled"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/wedding2InterruptedScaled"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/wedding2Spell1Scaled"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/wedding2SpellScaled"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/wedding2SpellResultsScaled"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/wedding2SpellGatheredScaled"));
            backgroundImage.Add(content.Load<Texture2D>("Cutscenes/wedding2SpellSpreadScaled"));
        }
        public override void UnloadContent()
        {
            // Releases the images loaded through this screen's own ContentManager; the font comes
            // from the ScreenManager and is not loaded here.
            content.Unload();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the cutscene image for the current dialogue.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Only an active screen recomputes its image, so a covered or unfocused cutscene keeps
            // showing the last one.
            if (IsActive)
            {
                oldGameMs = elapsedGameMs;
                frameMs = (int)gameTime.ElapsedGameTime.TotalMilliseconds;
                elapsedGameMs += frameMs;

                // Maps the caption to an image. For example, dialogueIndex 2 gives image 1 and 7
                // gives image 6. An index of 8 or more matches no branch and leaves the previous
                // image in place.
                if (dialogueIndex < 2)
                    currentImageIndex = 0;
                else if (dialogueIndex < 3)
                    currentImageIndex = 1;
                else if (dialogueIndex < 4)
                    currentImageIndex = 2;
                else if (dialogueIndex < 5)
                    currentImageIndex = 3;
                else if (dialogueIndex < 6)
                    currentImageIndex = 4;
                else if (dialogueIndex < 7)
                    currentImageIndex = 5;
                else if (dialogueIndex < 8)
                    currentImageIndex = 6;


            }

            
        }


        /// <summary>
        /// Handles user input. Advances, backs up or skips the dialogue,
        /// and starts the gameplay once the dialogue is done.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.

            if ((input.IsNewButtonPress(Buttons.Start, ControllingPlayer.Value)) ||
                (input.IsNewButtonPress(Buttons.A, ControllingPlayer.Value)) ||
                (input.IsNewButtonPress(Buttons.X, ControllingPlayer.Value)) ||
                 (input.IsNewKeyPress(InputState.pickupCurrentKey, ControllingPlayer.Value)))
            {
                // Start, A, X or the remapped pickup key each advance one caption per fresh press;
                // because of the else, a single frame never both advances and backs up.
                dialogueIndex++;
            }
            else if (input.BackupText && dialogueIndex > 0)
            {
                // Backing up stops at the first caption, so the index never goes below zero.
                dialogueIndex--;
            }

            // Stepping past the last caption (index 8 with eight captions) or the skip input ends
            // the cutscene.
            if (dialogueIndex >= dialogueList.Count || input.SkipText)
            {
                // Clamped back to the last caption because Draw keeps running during the exit
                // transition and would otherwise index dialogueList out of range.
                dialogueIndex = dialogueList.Count - 1;
                ScreenManager.audioManager.StopAllSounds();
                ExitScreen();
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameplayScreen());
            }

        }


        /// <summary>
        /// Draws the current cutscene image and dialogue.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Draw the image and the text
            spriteBatch.Begin();

            // Drawn at a fixed spot at full size with no tint; the caption goes at another fixed
            // spot below it.
            spriteBatch.Draw(backgroundImage[currentImageIndex], new Vector2(320, 120), null, Color.White, 0f, Vector2.Zero, Vector2.One, SpriteEffects.None, 1f);

            spriteBatch.DrawString(gameFont, dialogueList[dialogueIndex], new Vector2(280, 500), Color.White);

            spriteBatch.End();


            // If the screen is transitioning, fade it in/out.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);

        }

        #endregion

        #endregion

    }
} //End of namespace
