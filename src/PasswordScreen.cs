/*
 * Runs a four-letter password entry menu laid out as an on-screen keyboard: letter entries fill
 * the first empty slot, BACKSPACE clears the last filled one, and ENTER checks the result. The
 * `password` and `message` fields are the state the handlers share. Draw renders them above the
 * grid each frame. On a password that maps to a stage, `enter` sets the starting stage, copies the
 * chosen control keys into InputState, and hands off to a loading screen that opens gameplay.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement.LevelStorage;


namespace GameStateManagement
{
    class PasswordScreen : MenuScreen
    {
        /// <summary>
        /// Four slots where '-' marks an empty one; the handlers replace characters in place, so
        /// the length stays at four.
        /// </summary>
        private string password = "----";
        /// <summary>
        /// Feedback from the last ENTER; a successful entry leaves it unchanged, and Draw shows it
        /// in red.
        /// </summary>
        private string message = "";

        public PasswordScreen() : base("")
        {
            // A to Z are added first, so they take indices 0 to 25; the letter loop and the two
            // index-based subscriptions below depend on this order. The grid has five letters per
            // row, 50 pixels apart on both axes.
            MenuEntries.Add(new MenuEntry("A", new Vector2(200, 200)));
            MenuEntries.Add(new MenuEntry("B", new Vector2(250, 200)));
            MenuEntries.Add(new MenuEntry("C", new Vector2(300, 200)));
            MenuEntries.Add(new MenuEntry("D", new Vector2(350, 200)));
            MenuEntries.Add(new MenuEntry("E", new Vector2(400, 200)));

            MenuEntries.Add(new MenuEntry("F", new Vector2(200, 250)));
            MenuEntries.Add(new MenuEntry("G", new Vector2(250, 250)));
            MenuEntries.Add(new MenuEntry("H", new Vector2(300, 250)));
            MenuEntries.Add(new MenuEntry("I", new Vector2(350, 250)));
            MenuEntries.Add(new MenuEntry("J", new Vector2(400, 250)));

            MenuEntries.Add(new MenuEntry("K", new Vector2(200, 300)));
            MenuEntries.Add(new MenuEntry("L", new Vector2(250, 300)));
            MenuEntries.Add(new MenuEntry("M", new Vector2(300, 300)));
            MenuEntries.Add(new MenuEntry("N", new Vector2(350, 300)));
            MenuEntries.Add(new MenuEntry("O", new Vector2(400, 300)));

            MenuEntries.Add(new MenuEntry("P", new Vector2(200, 350)));
            MenuEntries.Add(new MenuEntry("Q", new Vector2(250, 350)));
            MenuEntries.Add(new MenuEntry("R", new Vector2(300, 350)));
            MenuEntries.Add(new MenuEntry("S", new Vector2(350, 350)));
            MenuEntries.Add(new MenuEntry("T", new Vector2(400, 350)));

            MenuEntries.Add(new MenuEntry("U", new Vector2(200, 400)));
            MenuEntries.Add(new MenuEntry("V", new Vector2(250, 400)));
            MenuEntries.Add(new MenuEntry("W", new Vector2(300, 400)));
            MenuEntries.Add(new MenuEntry("X", new Vector2(350, 400)));
            MenuEntries.Add(new MenuEntry("Y", new Vector2(400, 400)));

            MenuEntries.Add(new MenuEntry("Z", new Vector2(200, 450)));
            MenuEntries.Add(new MenuEntry("BACKSPACE", new Vector2(250, 450)));
            // BACKSPACE is entry 26 because it is added right after Z.
            MenuEntries[26].Selected += new EventHandler<PlayerIndexEventArgs>(backspace);
            MenuEntries.Add(new MenuEntry("ENTER", new Vector2(200, 500)));
            // ENTER is entry 27; BACK is added later as entry 28, so it stays outside the index
            // scheme.
            MenuEntries[27].Selected += new EventHandler<PlayerIndexEventArgs>(enter);

            // Only the 26 letter entries get letter_Selected.
            for (int i = 0; i < 26; i++)
            {
                MenuEntries[i].Selected += new EventHandler<PlayerIndexEventArgs>(letter_Selected);
            }
            
            MenuEntry back = new MenuEntry("BACK", new Vector2(200, 530));
            back.Selected += OnCancel;
            MenuEntries.Add(back);
        }

        /// <summary>
        /// Only the first character of the entry's text is used, which for letter entries is the
        /// whole label.
        /// </summary>
        void letter_Selected(object sender, PlayerIndexEventArgs e)
        {
            string letter = ((MenuEntry)sender).Text;
            // Fills the leftmost '-' and stops, so letters always form a prefix: "AB--" plus C
            // gives "ABC-". If there is no '-', the password is left as it is.
            for (int i = 0; i < password.Length; i++)
            {
                if (password[i] == '-')
                {
                    // Insert followed by Remove swaps one character, since strings are immutable.
                    password = password.Insert(i, letter[0].ToString());
                    password = password.Remove(i + 1, 1);
                    break;
                }
            }
        }

        void backspace(object sender, PlayerIndexEventArgs e)
        {
            // Scans from the end for the last non-'-' slot and blanks it: "ABC-" becomes "AB--".
            // On "----" nothing changes.
            for (int i = password.Length - 1; i > -1; i--)
            {
                if (password[i] != '-')
                {
                    password = password.Remove(i, 1);
                    password = password.Insert(i, "-");
                    break;
                }
            }
        }

        void enter(object sender, PlayerIndexEventArgs e)
        {
            // A fixed set of words only sets a reply message and returns before any stage lookup.
            if (password == "FUCK")
            {
                message = "KISS YOUR MOTHER WITH THAT MOUTH?";
                return;
            }
            else if (password == "SHIT")
            {
                message = "YOUR MAMA!";
                return;
            }
            else if (password == "PISS")
            {
                message = "INDEED.";
                return;
            }
            else if (password == "CUNT")
            {
                message = "THAT WORD DEMEANS US BOTH.";
                return;
            }
            else if (password == "TITS")
            {
                message = "IF ONLY THIS PASSWORD \nLED TO A BONUS ROOM.";
                return;
            }
            else if (password == "DICK")
            {
                message = "LOL, VERY CLEVER. MAKE THAT \nYOUR CLAN TAG.";
                return;
            }
            else if (password == "POOP")
            {
                message = "GOES IN THE POTTY, YOUNG MAN";
                return;
            }
            string stageTo = LevelTransitionManager.getStageName(password);
            // An empty name from the lookup is treated as a wrong password; this keeps the screen
            // open and shows the failure text.
            if (stageTo == "") // if password is wrong
            {
                message = "PASSWORD FAILED.";
                return;
            }
            

            // Static, so GameplayScreen reads the start stage when it is built below.
            GameplayScreen.firstStage = stageTo;

            // reset the controls to the user controlled ones.
            InputState.pickupCurrentKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.pickupCurrentKey, false);
            // Enum.Parse is case-sensitive here and throws if a stored name is not a Keys member.
            // That would stop the screen from reaching the LoadingScreen call.
            InputState.grabCurrentKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.grabCurrentKey, false);
            InputState.jumpCurrentKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.jumpCurrentKey, false);
            InputState.openDoorCurrentKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.openDoorCurrentKey, false);
            InputState.moveLeftKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.moveLeftKey, false);
            InputState.moveRightKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.moveRightKey, false);
            InputState.moveUpKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.moveUpKey, false);
            InputState.moveDownKey = (Keys)Enum.Parse(typeof(Keys), ControlsMenuScreen.moveDownKey, false);

            // Create and activate the gameplay screen
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new GameplayScreen());
        }

        /// <summary>
        /// Draws every entry, then the password at (200,150) in white and the message at (500,150)
        /// in red.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            Vector2 position = new Vector2(600, 370);

            // Set Transition
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else
                position.X += transitionOffset * 512;

            // Draw each menu entry in turn.
            spriteBatch.Begin();

            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntry menuEntry = MenuEntries[i];

                // Only one entry is highlighted, and only while this screen is active.
                bool isSelected = IsActive && (i == SelectedEntry);
                // Each entry is drawn at its own fixed Position from the constructor, not at the
                // running `position`.
                menuEntry.Draw(this, menuEntry.Position, isSelected, gameTime);

                position.Y += menuEntry.GetHeight(this);
            }

            
            Vector2 passwordPosition = new Vector2(200, 150);
            spriteBatch.DrawString(font, password, passwordPosition, Color.White);
            

            Vector2 messagePosition = new Vector2(500, 150);
            spriteBatch.DrawString(font, message, messagePosition, Color.Red);

            Vector2 titlePosition = new Vector2(426, 80);
            Color titleColor = new Color(192, 192, 192, (int)TransitionAlpha);
            const float titleScale = 1.25f;

            titlePosition.Y -= transitionOffset * 100;

            spriteBatch.End();
        }
    }
}
