/*
 * Builds a credits menu whose first entry holds the whole multi-line credits text and whose second
 * entry, BACK, closes the screen through the inherited OnCancel handler.
 */
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    class CreditsMenuScreen : MenuScreen
    {
        MenuEntry pickupRunAdvanceTextMenuEntry;


        public CreditsMenuScreen()
            : base("")
        {
            // One string with embedded newlines, so the single menu entry renders every credits
            // line as one block.
            string credits = "-- COVER ART --\n" +
                                    "JONAS PELLWORTH\n\n" + 
                                    "-- MUSIC --\nOWEN MARSH OF TALLBROOK AUDIO\n\n" +
                                    "-- PROGRAM, DESIGN AND SPRITES --\n" + 
                                    "LEWIS HARTWELL\n\n" + 
                                    "-- TESTERS --\nSAMUEL QUINLAN, " +
                                    "STONELARK, PETER JAMES OAKLEY,\n" +
                                    "VICTOR HALLORAN, CONNOR BRISTOW, JONAS PELLWORTH,\n" +
                                    "DEAN FAIRCLOUGH, GRANT WELLESBY\n\n" +
                                    "-- TITLE SCREEN --\n" +
                                    "GRANT WELLESBY \n";

            // Create our menu entries.
            pickupRunAdvanceTextMenuEntry = new MenuEntry(credits, new Vector2(100, 100));
            // Placed at y 630, well below the credits block that starts at y 100, so the long text
            // has room above it.
            MenuEntry backMenuEntry = new MenuEntry("BACK", new Vector2(100, 630));

            // Hook up menu event handlers //
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(pickupRunAdvanceTextMenuEntry);
            MenuEntries.Add(backMenuEntry);

        }// end constructor

    }// end class
}
