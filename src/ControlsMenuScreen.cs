/*
 * Builds a key-binding menu of eight action rows plus Back, and keeps each chosen key as the enum
 * name of a key in a public static string, so the bindings outlive this screen. Selecting a row
 * arms it: its highlight flag is set and its label swaps to the prompt. Each row's MenuPress
 * handler then passes the row and its static field by reference to setKey. setKey reads the live
 * keyboard and, once a key other than Enter is down, writes that key's name, disarms the row and
 * rebuilds every label. SetMenuEntryText is the one place labels are built, so every change to a
 * flag or a binding is followed by a call to it.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
#endregion

namespace GameStateManagement
{
    /// <summary>
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to configure the game
    /// in various hopefully useful ways.
    /// </summary>
    class ControlsMenuScreen : MenuScreen
    {
        #region Fields

        /// <summary>
        /// Defaults and current bindings, shared by every instance of this screen; each holds a key
        /// name as the key enum's ToString gives it. Nothing here stops two actions sharing a key:
        /// jump, open door and move up all start on Up.
        /// </summary>
        public static string pickupCurrentKey = "F";
        public static string grabCurrentKey = "D";
        public static string jumpCurrentKey = "Up";
        public static string openDoorCurrentKey = "Up";
        public static string moveLeftKey = "Left";
        public static string moveRightKey = "Right";
        public static string moveUpKey = "Up";
        public static string moveDownKey = "Down";

        /// <summary>
        /// The eight rebindable rows are kept in fields because their handlers and SetMenuEntryText
        /// reach them by name; the Back row needs no field.
        /// </summary>
        MenuEntry pickupRunAdvanceTextMenuEntry;
        MenuEntry grabMenuEntry;
        MenuEntry jumpMenuEntry;
        MenuEntry openDoorMenuEntry;
        MenuEntry moveLeftMenuEntry;
        MenuEntry moveRightMenuEntry;
        MenuEntry moveUpMenuEntry;
        MenuEntry moveDownMenuEntry;

        #endregion

        /// <summary>
        /// Label text shown instead of the binding while a row is armed.
        /// </summary>
        string pressAKey = "PRESS A KEY";

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlsMenuScreen() : base("")
        {

            // Rows sit at x 400 and step down 25 pixels each, from y 370 for the first row to 545
            // for the eighth, which leaves 570 for Back. They start with empty text because
            // SetMenuEntryText fills all eight at once, so it can only run after every row exists.
            pickupRunAdvanceTextMenuEntry = new MenuEntry(string.Empty, new Vector2(400, 370));
            grabMenuEntry = new MenuEntry(string.Empty, new Vector2(400, 395));
            jumpMenuEntry = new MenuEntry(string.Empty, new Vector2(400, 420));
            openDoorMenuEntry = new MenuEntry(string.Empty, new Vector2(400, 445));
            moveLeftMenuEntry = new MenuEntry(string.Empty, new Vector2(400, 470));
            moveRightMenuEntry = new MenuEntry(string.Empty, new Vector2(400, 495));
            moveUpMenuEntry = new MenuEntry(string.Empty, new Vector2(400, 520));
            moveDownMenuEntry = new MenuEntry(string.Empty, new Vector2(400, 545));

            SetMenuEntryText();

            MenuEntry backMenuEntry = new MenuEntry("Back", new Vector2(400, 570));

            // Hook up menu event handlers.
            pickupRunAdvanceTextMenuEntry.Selected += pickupRunAdvanceTextEntrySelected;
            grabMenuEntry.Selected += grabEntrySelected;
            jumpMenuEntry.Selected += jumpEntrySelected;
            openDoorMenuEntry.Selected += openDoorEntrySelected;
            moveLeftMenuEntry.Selected += moveLeftEntrySelected;
            moveRightMenuEntry.Selected += moveRightEntrySelected;
            moveUpMenuEntry.Selected += moveUpEntrySelected;
            moveDownMenuEntry.Selected += moveDownEntrySelected;

            // Each row gets two handlers: Selected arms it, and MenuPress tries to capture a key
            // for it. setKey ignores any press that arrives before the row is armed.
            pickupRunAdvanceTextMenuEntry.MenuPress += pickupRunAdvanceTextMenuPress;
            grabMenuEntry.MenuPress += grabEntryMenuPress;
            jumpMenuEntry.MenuPress += jumpEntryMenuPress;
            openDoorMenuEntry.MenuPress += openDoorEntryMenuPress;
            moveLeftMenuEntry.MenuPress += moveLeftEntryMenuPress;
            moveRightMenuEntry.MenuPress += moveRightEntryMenuPress;
            moveUpMenuEntry.MenuPress += moveUpEntryMenuPress;
            moveDownMenuEntry.MenuPress += moveDownEntryMenuPress;

            backMenuEntry.Selected += OnCancel;

            // Entries are added in the same top-to-bottom order as their y positions, with Back
            // last.
            MenuEntries.Add(pickupRunAdvanceTextMenuEntry);
            MenuEntries.Add(grabMenuEntry);
            MenuEntries.Add(jumpMenuEntry);
            MenuEntries.Add(openDoorMenuEntry);
            MenuEntries.Add(moveLeftMenuEntry);
            MenuEntries.Add(moveRightMenuEntry);
            MenuEntries.Add(moveUpMenuEntry);
            MenuEntries.Add(moveDownMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }

        /// <summary>
        /// Fills in the latest values for the options screen menu text; an entry waiting for a
        /// key shows the prompt in place of its binding.
        /// </summary>
        void SetMenuEntryText()
        {
            pickupRunAdvanceTextMenuEntry.Text = "Pick up / Run / Advance Text: " + (pickupRunAdvanceTextMenuEntry.isHighlighted ? pressAKey : pickupCurrentKey);
            grabMenuEntry.Text = "Grab: " + (grabMenuEntry.isHighlighted ? pressAKey : grabCurrentKey);
            jumpMenuEntry.Text = "Jump: " + (jumpMenuEntry.isHighlighted ? pressAKey : jumpCurrentKey);
            openDoorMenuEntry.Text = "Open Door: " + (openDoorMenuEntry.isHighlighted ? pressAKey : openDoorCurrentKey);
            moveLeftMenuEntry.Text = "Move Left: " + (moveLeftMenuEntry.isHighlighted ? pressAKey : moveLeftKey);
            moveRightMenuEntry.Text = "Move Right: " + (moveRightMenuEntry.isHighlighted ? pressAKey : moveRightKey);
            moveUpMenuEntry.Text = "Move Up: " + (moveUpMenuEntry.isHighlighted ? pressAKey : moveUpKey);
            moveDownMenuEntry.Text = "Move Down: " + (moveDownMenuEntry.isHighlighted ? pressAKey : moveDownKey);
        }

        #endregion

        #region Menu Events

        /// <summary>
        /// The MenuPress handlers differ only in the row and the static field they hand to setKey;
        /// passing the field by ref lets setKey overwrite that binding directly.
        /// </summary>
        void pickupRunAdvanceTextMenuPress(object sender, PlayerIndexEventArgs e)
        {
            setKey(pickupRunAdvanceTextMenuEntry, ref pickupCurrentKey);
        }

        void grabEntryMenuPress(object sender, PlayerIndexEventArgs e)
        {
            setKey(grabMenuEntry, ref grabCurrentKey);
        }

        void openDoorEntryMenuPress(object sender, PlayerIndexEventArgs e)
        {
            setKey(openDoorMenuEntry, ref openDoorCurrentKey);
        }

        void jumpEntryMenuPress(object sender, PlayerIndexEventArgs e)
        {
            setKey(jumpMenuEntry, ref jumpCurrentKey);
        }

        void moveLeftEntryMenuPress(object sender, PlayerIndexEventArgs e)
        {
            setKey(moveLeftMenuEntry, ref moveLeftKey);
        }

        void moveRightEntryMenuPress(object sender, PlayerIndexEventArgs e)
        {
            setKey(moveRightMenuEntry, ref moveRightKey);
        }

        void moveDownEntryMenuPress(object sender, PlayerIndexEventArgs e)
        {
            setKey(moveDownMenuEntry, ref moveDownKey);
        }

        void moveUpEntryMenuPress(object sender, PlayerIndexEventArgs e)
        {
            setKey(moveUpMenuEntry, ref moveUpKey);
        }

        /// <summary>
        /// Does nothing unless the row is armed. For example, with Jump armed and Space held,
        /// GetPressedKeys returns one key. Its name "Space" is not "Enter", so jumpCurrentKey
        /// becomes "Space", the flag clears and the label reads "Jump: Space".
        /// </summary>
        void setKey(MenuEntry menuEntry, ref string key)
        {
            if (menuEntry.isHighlighted)
            {
                // The keyboard is polled directly, with no previous state to compare against, so a
                // key that is merely still held counts as the new binding.
                var keyboard = Keyboard.GetState();
                if (keyboard.GetPressedKeys().Length > 0)
                {
                    KeyboardState k = keyboard;
                    // Only the first pressed key is checked. Enter is refused, so it can never be
                    // stored. If Enter happens to come first while another key is also down,
                    // nothing is stored on this call and the row stays armed.
                    if (k.GetPressedKeys().GetValue(0).ToString() != "Enter")
                    {
                        key = k.GetPressedKeys().GetValue(0).ToString();
                        menuEntry.isHighlighted = false;
                        SetMenuEntryText();
                    }
                }
            }
        }

        /// <summary>
        /// Each Selected handler only arms its entry; the static field keeps its key name until
        /// setKey replaces it, so leaving the screen without a new key keeps the old binding.
        /// </summary>
        void openDoorEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Arming one row does not disarm any other row, so several rows can show the prompt at
            // once.
            openDoorMenuEntry.isHighlighted = true;
            SetMenuEntryText();
        }

        void jumpEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            jumpMenuEntry.isHighlighted = true;
            SetMenuEntryText();
        }

        void moveDownEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            moveDownMenuEntry.isHighlighted = true;
            SetMenuEntryText();
        }

        void moveUpEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            moveUpMenuEntry.isHighlighted = true;
            SetMenuEntryText();
        }

        void moveRightEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            moveRightMenuEntry.isHighlighted = true;
            SetMenuEntryText();
        }

        void moveLeftEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            moveLeftMenuEntry.isHighlighted = true;
            SetMenuEntryText();
        }

        void grabEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            grabMenuEntry.isHighlighted = true;
            SetMenuEntryText();
        }

        void pickupRunAdvanceTextEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            pickupRunAdvanceTextMenuEntry.isHighlighted = true;
            SetMenuEntryText();
        }

        #endregion
    }
}
