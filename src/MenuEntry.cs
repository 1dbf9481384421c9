using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways. This also provides an event that will be raised
    /// when the menu entry is selected.
    /// </summary>
    class MenuEntry
    {
        #region Fields

        string text;
        /// <summary>
        /// While true on the selected entry, MenuScreen ignores up and down, which keeps the
        /// selection locked on this entry.
        /// </summary>
        bool highlighted;

        #endregion

        #region Properties

        public bool isHighlighted
        {
            get { return highlighted; }
            set { highlighted = value; }
        }

        /// <summary>
        /// Gets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }


        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// Raised when a menu OnMenuPress callback has taken place (i.e. normal scrolling menu up/down with key arrows)
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> MenuPress;

        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // The event is null when nothing is subscribed. Handlers run synchronously inside the
            // menu's HandleInput.
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        /// <summary>
        /// selects entry on scroll across. This will change the description of the player's costume
        /// </summary>
        /// <param name="playerIndex"></param>
        protected internal virtual void OnMenuPress(PlayerIndex playerIndex)
        {
            // Raised only when neither select nor cancel was pressed that frame, and only on the
            // selected entry.
            if (MenuPress != null)
                MenuPress(this, new PlayerIndexEventArgs(playerIndex));
        }


        /// <summary>
        /// Where Draw places the text. MenuScreen passes this value straight back into Draw.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        Vector2 position;


        #endregion

        #region Initialization


        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text, Vector2 position)
        {
            this.text = text;
            this.position = position;
            // Entries start unhighlighted, so menu navigation works until something sets the flag.
            this.highlighted = false;
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected,
                                                      GameTime gameTime)
        {
            // there is no such thing as a selected entry on pause and game over.
            // both are combined into PauseMenuScreen
        }


        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(MenuScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
            // Draw the selected entry in yellow, otherwise white.
            Color color = isSelected ? Color.Yellow : Color.White;

            // adjust color according to how much screen transitioned away
            color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);
            ScreenManager screenManager = screen.ScreenManager;


            SpriteBatch spriteBatch = screenManager.SpriteBatch;
            SpriteFont font = screenManager.Font;

            // X is the left edge and Y is the vertical centre of the text. With LineSpacing 24 the
            // origin is (0, 12).
            Vector2 origin = new Vector2(0, font.LineSpacing / 2);

            spriteBatch.DrawString(font, text, position, color, 0,
                                    origin, 1f, SpriteEffects.None, 0);
        }


        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            // Every entry reports one font line, whatever its text is.
            return screen.ScreenManager.Font.LineSpacing;
        }


        #endregion
    }
}
