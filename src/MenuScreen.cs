using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Index into menuEntries. HandleInput reads menuEntries[selectedEntry] before any count
        /// check, so the list must never be empty while input is handled.
        /// </summary>
        int selectedEntry = 0;
        string menuTitle;
        List<MenuEntry> menuEntries = new List<MenuEntry>();



        #endregion

        #region Properties

        /// <summary>
        /// The setter does no range check. A value outside 0 to Count - 1 makes the next
        /// HandleInput throw.
        /// </summary>
        public int SelectedEntry {
            get { return selectedEntry; }
            set { selectedEntry = value; }
        }

        /// <summary>
        /// Gets the list of menu entries, so derived classes can add
        /// or change the menu contents.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer) && !menuEntries[selectedEntry].isHighlighted)
            {
                // Wraps from the first entry to the last. With a single entry, both up and down
                // leave the selection at 0.
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer) && !menuEntries[selectedEntry].isHighlighted)
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // Filled by whichever of the checks below matches, telling the handlers which pad
            // actually pressed the button.
            PlayerIndex playerIndex;

            // Accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry and OnCancel, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // The else chain means at most one of select, cancel or key press is handled per
                // frame, and select wins if both are pressed.
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }

            //alterar as configurações visuais do jogador (p.ex. outra roupa)
            else if (input.IsMenuKeyPress(ControllingPlayer, out playerIndex)!=null)
            {
                OnMenuPress(selectedEntry, playerIndex);
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // The base version acts on the current selection, which HandleInput always passes as
            // entryIndex anyway.
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }

        /// <summary>
        /// Handler for when the user has pressed a nonSelecting button in a menu entry.
        /// </summary>
        protected virtual void OnMenuPress(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[selectedEntry].OnMenuPress(playerIndex);
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // Default cancel closes this screen. MainMenuScreen overrides it with an exit
            // confirmation.
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            // Calls the virtual overload, so an entry hooked to this handler gets any override's
            // behaviour.
            OnCancel(e.PlayerIndex);
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Only the screen with focus reports a selected entry. Covered or transitioning
                // screens show none.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;


            // Position the first menu entry: at the center of the screen, slightly to the right.
            Vector2 yellowPos = new Vector2(600, 370);

            
            ///////////////////
            //TRANSITION SPOT
            //if transitioning on, fly in from the left. else, fly off to the right
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == ScreenState.TransitionOn)
                yellowPos.X -= transitionOffset * 256;
            else
                yellowPos.X += transitionOffset * 512;


            ///////////////////
            //DRAW STUFF ON SCREEN
            spriteBatch.Begin();
            for (int i = 0; i < menuEntries.Count; i++)
            {

                MenuEntry menuEntry = menuEntries[i];

                // True for the keyboard or pad selection, using the same rule as Update.
                bool isMouseOver = IsActive && (i == selectedEntry); //mouse hover not actually mouse hover

                // Each entry is drawn at its own Position, so the on-screen layout comes from the
                // positions given when the entries were made.
                menuEntry.Draw(this, menuEntry.Position, isMouseOver, gameTime);

                yellowPos.Y += menuEntry.GetHeight(this);
            }

            // Title
            Vector2 titlePos = new Vector2(426f, 80f); //not actually used--default title is empty
            // The origin at half the measured size makes titlePos the centre of the text.
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            Color titleColor = new Color(192, 192, 192, (int)TransitionAlpha);
            float titleScale = 1.25f;

            // The title rises by the squared transition position times 100. At TransitionPosition
            // 0.5 the offset is 0.25, so the title sits 25 pixels higher.
            titlePos.Y -= transitionOffset * 100;

            spriteBatch.DrawString(font, menuTitle, titlePos, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            spriteBatch.End();
        }


        #endregion
    }
}
