/*
 * Keeps an ordered list of GameScreen objects and builds the static tables the game looks up at
 * run time: frame rectangles, stage grids and dialogue arrays. Each frame, Update walks the
 * screens from the last added (topmost) to the first. Only the topmost screen that is
 * transitioning on or active gets input, and every lower screen learns whether focus is taken or a
 * non-popup covers it. Draw then paints every non-hidden screen from first to last, so the topmost
 * paints last. The constructor fills the dialogue table and creates the audio manager. LoadContent
 * loads the font, blank texture, rectangles, stages and sounds before loading the screens already
 * added, and screens added after Initialize load their content in AddScreen.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement.GraphicsProcessing;
using System.Collections.Generic;
using System.Diagnostics;

namespace GameStateManagement
{
    /// <summary>
    /// The screen manager is a component which manages one or more GameScreen
    /// instances. It maintains a stack of screens, calls their Update and Draw
    /// methods at the appropriate times, and automatically routes input to the
    /// topmost active screen.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {

        // A collection of images. Defined in this class because the content manager is needed to read in the images from the file.
        public static ImageDictionary imageDictionary;

        // A collection of stages, holding the background and entity layouts of each stage.
        public static Dictionary<String, int[,]> stageDictionary;

        // A collection of dialogue arrays. The character name and stage file name map to a string array.
        public static Dictionary<String, String[]> dialogueDictionary;

        /// <summary>
        /// The master list: its order is draw order and its last entry is the topmost screen. The
        /// second list is a scratch copy refilled each Update, so screens added or removed while
        /// others update do not disturb that frame's walk.
        /// </summary>
        List<GameScreen> screens = new List<GameScreen>();
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        /// <summary>
        /// Read once at the start of each Update, so every screen sees the same snapshot of input
        /// for that frame.
        /// </summary>
        InputState input = new InputState();

        /// <summary>
        /// Created in LoadContent and shared with screens through the SpriteBatch property, so it
        /// is null until LoadContent has run.
        /// </summary>
        SpriteBatch spriteBatch;
        SpriteFont font;
        /// <summary>
        /// A texture stretched over the viewport and tinted black by FadeBackBufferToBlack.
        /// </summary>
        Texture2D blankTexture;


        /// <summary>
        /// Becomes true only after base.Initialize returns. AddScreen and RemoveScreen check it to
        /// decide whether to load or unload a screen's content themselves.
        /// </summary>
        bool isInitialized;

        /// <summary>
        /// When true, each Update ends by writing the type names of all screens to the trace
        /// output.
        /// </summary>
        bool traceEnabled;

        /// <summary>
        /// Static, so screens reach it through the class name. It is created in the constructor,
        /// which lets LoadContent register sounds in it.
        /// </summary>
        public static AudioManager audioManager;

        #region Properties

        /// <summary>
        /// Null until LoadContent runs; screens use it for their own Begin/End drawing.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        /// <summary>
        /// The "Retro2" font loaded in LoadContent, used by screens for text; null before then.
        /// </summary>
        public SpriteFont Font
        {
            get { return font; }
        }


        /// <summary>
        /// Switches the per-frame trace written by TraceScreens.
        /// </summary>
        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }

        #endregion


        /// <summary>
        /// Constructs a new screen manager component.
        /// </summary>
        public ScreenManager(Game game)
            : base(game)
        {
            // These static tables are replaced on every construction, so any table built by an
            // earlier instance is discarded.
            imageDictionary = new ImageDictionary();
            stageDictionary = new Dictionary<String, int[,]>();
            dialogueDictionary = new Dictionary<String, String[]>();

            // Dialogue needs no content manager, so it is ready at construction. Stages and
            // rectangles exist only after LoadContent.
            this.generateDialogueDictionary();

            // Built here rather than in LoadContent so the sound loads below have an instance to
            // call.
            audioManager = new AudioManager(game, "Content/Sounds");
        }


        /// <summary>
        /// Initializes the screen manager component.
        /// </summary>
        public override void Initialize()
        {
            // In XNA's DrawableGameComponent, base.Initialize calls LoadContent. The flag is
            // therefore still false during that call, so screens already in the list are loaded by
            // LoadContent's loop and not a second time by AddScreen.
            base.Initialize();

            // From here on, AddScreen and RemoveScreen load and unload each screen's content as it
            // comes and goes.
            isInitialized = true;
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        protected override void LoadContent()
        {
            // Shared assets come from the game's own content manager, not from a per-screen one,
            // so unloading a screen leaves them in place.
            ContentManager content = Game.Content;
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = content.Load<SpriteFont>("Retro2");
            blankTexture = content.Load<Texture2D>("blank");

            // Frame rectangles, before any animation is built.
            this.loadImageRectangles("Frames.TXT");

            //Backgrounds

            this.loadStage("layerTest1.TXT");
            // Each loadStage call adds two keys, the file name and the file name plus "Enemy".
            // Loading the same file twice makes Dictionary.Add throw ArgumentException and stops
            // LoadContent.
            this.loadStage("Level1Update1.TXT");
            this.loadStage("Level1Tower.TXT");
            this.loadStage("Level1Outside.TXT");
            this.loadStage("Level1TowerTop.TXT");
            this.loadStage("Level1TowerTopSecret.TXT");
            this.loadStage("Level1OutsideShaking.TXT");
            this.loadStage("Level1TowerShaking.TXT");
            this.loadStage("Level1TowerBottom.TXT");
            this.loadStage("Level1TowerBottom2.TXT");
            this.loadStage("Level1BottomBossRoom.TXT");
            this.loadStage("Level1TowerTopSecret2.TXT");
            this.loadStage("Level1Populated1.TXT");
            this.loadStage("Level1ThroneRoom1.TXT");

            // Stage keys keep the ".TXT" suffix, and the dialogue keys in
            // generateDialogueDictionary use the same suffixed names.
            this.loadStage("Level2Part1.TXT");
            this.loadStage("Level2Part2.TXT");
            this.loadStage("Level2Part3.TXT");
            this.loadStage("Level2Part4.TXT");
            this.loadStage("Level2Part5.TXT");
            this.loadStage("Level2Part6.TXT");
            this.loadStage("Level2Secret.TXT");
            this.loadStage("Level2ThroneRoom1.TXT");
            this.loadStage("Level2Populated1.TXT");

            this.loadStage("Level3Part1.TXT");
            this.loadStage("Level3Part2.TXT");
            this.loadStage("Level3Part3.TXT");
            this.loadStage("Level3Part4.TXT");
            this.loadStage("Level3Part5.TXT");
            this.loadStage("Level3Part7.TXT");
            this.loadStage("Level3Secret.TXT");
            this.loadStage("Level3ThroneRoom1.TXT");
            this.loadStage("Level3Populated1.TXT");

            this.loadStage("Level4Part1.TXT");
            this.loadStage("Level4Part2.TXT");
            this.loadStage("Level4Part3.TXT");
            this.loadStage("Level4Part4.TXT");
            this.loadStage("Level4Part5.TXT");
            this.loadStage("Level4Part6.TXT");
            this.loadStage("Level4Part7.TXT");

            // Sounds

            audioManager.LoadSound("DamageNew");
            // Sounds are registered by these exact strings, spaces and parentheses included, on
            // the audio manager created in the constructor.
            audioManager.LoadSound("Landing 4");
            audioManager.LoadSound("Rumble");
            audioManager.LoadSound("Grab1");
            audioManager.LoadSound("Pickup2");
            audioManager.LoadSound("ThrowingNew2");
            audioManager.LoadSound("DoorOpeningNew");
            audioManager.LoadSound("EnemiesCollidingNew");
            audioManager.LoadSound("EnemySpittingNew");
            audioManager.LoadSound("EnemySpittingNew2");
            audioManager.LoadSound("ThrowingNew");
            audioManager.LoadSound("Climb");
            audioManager.LoadSound("Fireball");
            audioManager.LoadSound("Freeze");
            audioManager.LoadSound("Heart");
            audioManager.LoadSound("RockBreak");
            audioManager.LoadSound("JumpRemix");
            audioManager.LoadSound("SmokeSpawn");

            // Darkness of the Tower
            audioManager.LoadSound("Boss Theme");
            // Main Menu
            audioManager.LoadSound("Main Title Theme");

            // Vermillion Tower
            audioManager.LoadSound("Opening_Intro_Game Start-1");
            audioManager.LoadSound("Stage 1 Intro");
            audioManager.LoadSound("Stage 1");

            // Nokra the Fair
            audioManager.LoadSound("Town Theme 1");
            audioManager.LoadSound("Underground");

            // The Tumult of Prosperity
            audioManager.LoadSound("Glass Area");

            audioManager.LoadSound("Boss Defeated (Intro)");

            // The Impetuous Sun
            audioManager.LoadSound("Stone Temple");

            // Milswill Lagoon
            audioManager.LoadSound("Waterfall Area");

            // Don't die stage
            audioManager.LoadSound("GravityFlip");

            // The Desire for Adventure
            audioManager.LoadSound("Final Boss WIP");

            // Ending song
            audioManager.LoadSound("Town Theme 2");

            // Stage 5 but peaceful
            audioManager.LoadSound("Stone Temple 2");

            audioManager.LoadSound("Ending Theme");

            audioManager.LoadSound("god room");

            audioManager.LoadSound("Town Theme 3");

            // Screens added before initialization finished skipped LoadContent in AddScreen, so
            // they get it here. This runs after the shared font, rectangles, stages and sounds
            // exist, so their own LoadContent can rely on them.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        protected override void UnloadContent()
        {
            // Only per-screen content is released here; assets loaded through Game.Content are
            // left to the game's content manager.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }


        /// <summary>
        /// Allows each screen to run logic.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
            input.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            // Copying the list means a screen that calls AddScreen during its update or input
            // handling is not updated until the next frame.
            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // If the game window is not active, no screen gets input this frame, but every screen
            // is still updated.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                // Taking from the end visits screens topmost first, the reverse of draw order.
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Screens transitioning off or hidden neither take input nor cover anything, so
                // input falls through to the next live screen. Example: with [gameplay, pause
                // menu] where the pause menu is a popup, the pause menu takes input, the gameplay
                // screen then updates with otherScreenHasFocus true and coveredByOtherScreen still
                // false.
                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        // HandleInput may add or exit screens; RemoveScreen also takes a removed
                        // screen out of the scratch list, so it is skipped for the rest of this
                        // frame.
                        screen.HandleInput(input);

                        // Set whether or not the screen used the input, so at most one screen per
                        // frame receives HandleInput.
                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Print debug trace?
            if (traceEnabled)
                TraceScreens();
        }


        /// <summary>
        /// Prints a list of all the screens, for debugging.
        /// </summary>
        void TraceScreens()
        {
            // Names are listed in master-list order, bottom screen first.
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);

            // Written each frame while tracing is on, one comma-separated line per Update.
            Trace.WriteLine(string.Join(", ", screenNames.ToArray()));
        }


        /// <summary>
        /// Tells each screen to draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // First-to-last order paints the topmost screen last, so popups and fades land over
            // the screens beneath.
            foreach (GameScreen screen in screens)
            {
                // Hidden screens cost nothing to draw; every other state, including transitioning
                // off, is still drawn.
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }


        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            // The back-reference is set before LoadContent, because a screen's LoadContent may use
            // ScreenManager, as the pause menu does to reach the game's services.
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            // Cleared for every added screen, so it starts as not exiting.
            screen.IsExiting = false;

            // If LoadContent throws, the screen is never added to the list.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            // Appending makes the new screen the topmost for input and the last to draw.
            screens.Add(screen);
        }


        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            // Mirrors AddScreen: content is unloaded only once screens load their own, after
            // initialization.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            // List.Remove returns false for a screen that is not present, so removing an unknown
            // or already removed screen does nothing.
            screens.Remove(screen);
            // Removing it from the scratch list as well stops a screen removed mid-Update from
            // being updated later in the same frame.
            screensToUpdate.Remove(screen);
        }


        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            // A new array each call; changing it does not change which screens the manager updates
            // or draws.
            return screens.ToArray();
        }


        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            // Uses the current viewport, so the fade covers whatever area is being rendered to.
            Viewport viewport = GraphicsDevice.Viewport;

            // Opens its own Begin/End pair on the shared batch, so callers must call this while
            // the batch is not begun, as the pause menu does before its own Begin.
            spriteBatch.Begin();

            // alpha should be 0 to 255. The byte cast keeps only the low eight bits, so 256 would
            // come out as 0, fully transparent. A caller passing 255 * 2 / 3 = 170 gets about
            // two-thirds black.
            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             new Color((byte)0, (byte)0, (byte)0, (byte)alpha));

            spriteBatch.End();
        }

        /// <summary>
        /// Returns the shared static table, not a copy.
        /// </summary>
        public static ImageDictionary getImageDictionary()
        {
            return imageDictionary;
        }

        /// <summary>
        /// A name that is not in the table yields the default Rectangle (0, 0, 0, 0) instead of an
        /// exception, so a misspelled frame name draws nothing rather than failing.
        /// </summary>
        public static Rectangle getRectangle(String name)
        {
            Rectangle thisRectangle;
            imageDictionary.ImageRectangle.TryGetValue(name, out thisRectangle);
            return thisRectangle;
        }

        /// <summary>
        /// The key is the speaker name, a plus sign and the stage file name with its ".TXT" suffix,
        /// exactly as added in generateDialogueDictionary.
        /// </summary>
        public static String[] getDialogue(String name, String stageName)
        {
            String[] thisDialogue;
            ScreenManager.dialogueDictionary.TryGetValue(name + "+" + stageName, out thisDialogue);

            // Null when no entry exists for that speaker and stage, so callers must handle a null
            // array.
            return thisDialogue;
        }

        /// <summary>
        /// Null for an unknown name, through TryGetValue's default.
        /// </summary>
        public static Color[] getColorArray(String name)
        {
            Color[] thisColorArray;
            imageDictionary.ImageColorArray.TryGetValue(name, out thisColorArray);
            return thisColorArray;
        }

        /// <summary>
        /// Reads the frame rectangles: one line per frame name, "name x y width height", the
        /// rectangle on the frame's sheet.
        /// </summary>
        private void loadImageRectangles(String fileName)
        {
            // Resolved against the application's base directory, so the file must be copied to
            // Content beside the executable.
            String filePath = Path.Combine(AppContext.BaseDirectory, "Content/" + fileName);

            foreach (String line in File.ReadAllLines(filePath))
            {
                // Lines that do not split into exactly five pieces on single spaces, such as blank
                // lines or lines with doubled spaces, are skipped silently.
                String[] parts = line.Split(' ');
                if (parts.Length != 5)
                    continue;

                // Example: "hero 0 32 16 16" stores Rectangle(0, 32, 16, 16) under "hero". A later
                // line with the same name overwrites the earlier one, and a non-numeric field
                // throws FormatException.
                imageDictionary.ImageRectangle[parts[0]] = new Rectangle(Int32.Parse(parts[1]), Int32.Parse(parts[2]),
                    Int32.Parse(parts[3]), Int32.Parse(parts[4]));
            }
        }

        private void loadStage(String fileName)
        {
            // Stage files live under Content/Levels and are keyed by the bare file name, not by
            // this path.
            String filePath = @"Levels/" + fileName;

            // I do not know if this will work when the game is installed on an X360.
            filePath = Path.Combine(AppContext.BaseDirectory, "Content/" + filePath);

            // Filled from the first line; ToInt16 throws OverflowException for sizes above 32767,
            // and a header with fewer than four bracket-split parts throws
            // IndexOutOfRangeException.
            int numCols, numRows;
            List<String> lines = new List<String>();
            using (StreamReader sr = new StreamReader(filePath))
            {
                // Pulls the header out of the file.

                String line = sr.ReadLine();
                // The header needs two bracketed sizes. For "name[40][23]" the parts are "name",
                // "40", "", "23", so numRows is 40 and numCols is 23.
                String[] splitArray = line.Split('[', ']');

                numCols = System.Convert.ToInt16(splitArray[3]);
                numRows = System.Convert.ToInt16(splitArray[1]);

                // The header is examined again here because line was not advanced. Lines with "["
                // are skipped. Reading stops at the first line containing "unsigned" or a
                // lowercase x, and that line is not kept. If the header itself contains either,
                // nothing is collected and both grids stay all zeros.
                while (line != null)
                {
                    if (line.IndexOf("unsigned") != -1 || line.IndexOf("[") != -1 || line.IndexOf("x") != -1)
                    {

                        if (line.IndexOf("unsigned") != -1 || line.IndexOf("x") != -1)
                        {
                            line = sr.ReadLine();
                            break;
                        }

                        line = sr.ReadLine();
                        continue;
                    }
                    else
                    {
                        // Every other line, separators included, is kept for the parse below.
                        lines.Add(line);
                        line = sr.ReadLine();

                    }

                }
            }




            // Both grids share the header's size and are indexed [column, row].
            int[,] backgroundArray = new int[numCols, numRows];
            int[,] entityArray = new int[numCols, numRows];


            // Flips to true at the first kept line containing none of { } , ; such as a blank
            // line. From then on values go to the entity grid, starting again at [0, 0].
            Boolean foundSecondArray = false;

            int cols = 0, rows = 0;
            for (int currentLine = 0; currentLine < lines.Count; currentLine++)
            {
                Char[] splitChar = new Char[4];
                splitChar[0] = '{';
                splitChar[1] = '}';
                splitChar[2] = ',';
                splitChar[3] = ';';
                // Example: "{1,2,3}," splits into "", "1", "2", "3", "", "", which is six pieces.
                String[] numberArray = lines[currentLine].Split(splitChar);



                // A single piece means the line had no separator, which marks the start of the
                // second grid.
                if (numberArray.Length == 1)
                {
                    foundSecondArray = true;
                    cols = 0;
                    rows = 0;
                }

                // Loops the numbers array one number at a time.

                for (int i = 0; i < numberArray.Length - 1; i++)
                {

                    // Empty pieces between adjacent separators are skipped. The loop stops one
                    // short of the last piece, so in the example above it writes only 1, 2 and 3,
                    // and any text after a line's final separator is ignored.
                    if (!numberArray[i].Trim().Equals(""))
                    {
                        String k = numberArray[i].Trim();
                        // Values inside one brace group fill the first index. For example,
                        // "{1,2,3}" writes [0,r], [1,r] and [2,r].
                        if (!foundSecondArray)
                            backgroundArray[cols++, rows] = Int16.Parse(k);
                        else
                        {

                            // Values must fit Int16, or Parse throws OverflowException. More
                            // values in a row than the column count, or more rows than the row
                            // count, throws IndexOutOfRangeException.
                            entityArray[cols++, rows] = Int16.Parse(k);
                        }


                    }


                }

                // A row ends only at a line containing "}", so one row may span several lines. For
                // example, "{1,2," followed by "3,4}," fills one row with 1, 2, 3, 4.
                if (lines[currentLine].IndexOf('}') != -1)
                {
                    rows++;
                    cols = 0;
                }

            }

            // The background grid is keyed by the file name and the entity grid by the file name
            // plus "Enemy"; Add throws if either key already exists.
            stageDictionary.Add(fileName, backgroundArray);
            stageDictionary.Add(fileName + "Enemy", entityArray);
        }

        /// <summary>
        /// Each key is the speaker name, a plus sign and the stage file name with ".TXT", the form
        /// getDialogue builds. The strings carry their own "\n" breaks, so line wrapping is fixed
        /// here. A fresh array is assigned before each Add, so no two keys share one array.
        /// </summary>
        private void generateDialogueDictionary()
        {
            String[] dialogue =
             {
                        "GRONDOR, THE \nTERROR OF THE \n" + "MINE IS FINISHED.", 
                        "THE CURSE ON \nYOUR CASTLE HAS\nBEEN BROKEN.",
                        "MANY OF YOUR \nSUBJECTS HAVE \nRETURNED BUT \nMANY STILL\nREMAIN.",
                        "USE THE BLUE\nGATE TO RETURN\nTO YOUR CASTLE."
                    };

            dialogueDictionary.Add("VishnuKurma+Level1TowerTopSecret2.TXT", dialogue);

            dialogue = new string[]{ 
           
              "I CAN DO \nNOTHING MORE\nFOR YOU NOW."
            };

            // A second key with a different speaker name for the same stage holds its own separate
            // array.
            dialogueDictionary.Add("VishnuKurma2+Level1TowerTopSecret2.TXT", dialogue);

            dialogue = new string[]{ 
           
              "BUMP BUMP.\n BUMP BUMP.\n BUMP BUMP.\n"
            };

            dialogueDictionary.Add("Turtle+Level1TowerTopSecret2.TXT", dialogue);


            // The trailing comma inside a C# array initializer adds no empty element, so this
            // array has exactly one string.
            dialogue = new string[]{ 
            
              "I LOVE YOU "
            + "\nWILD WAYS.", 
            
            };

            dialogueDictionary.Add("Woman+Level1Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
              "I DREAMED I WAS \nTURNED INTO A \nTOASTYFROG."
            
            };

            dialogueDictionary.Add("Parish+Level1Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
                "I WAS JUST A \nCHRONOM-NOM\nSTOPPING TIME,\nNOW I MAKE\nMUSIC WITH BANJO\nAND RHYME.",
                ". . .", 
                "HEY, IT'S A\nSTART."
            };

            dialogueDictionary.Add("BanjoMike+Level1Populated1.TXT", dialogue);


            dialogue = new string[]{ 
            
              "THE KIDS AND MY\nOLD LADY ARE \nSTILL MISSING.", 
              "YOU CAN TAKE \nALL THE TIME \nYOU NEED \nBRINGING THEM \nBACK.",
              "HA HA HA HA \nHA HA HA.",
              "YOU KNOW WHAT \nI'M TALKING \nABOUT."

            };

            dialogueDictionary.Add("Adam+Level1Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
               "THANK YOU FOR \nSAVING ME. THE \nQUEEN AND THE\nPRINCESS HAVE \nNOT RETURNED.",
               "PLEASE SPEAK \nWITH THE \nTOWNSPEOPLE. \nTHEY MAY KNOW \nTHE LOCATION \nOF THE OTHERS."
            };

            dialogueDictionary.Add("Maiden+Level1ThroneRoom1.TXT", dialogue);

            dialogue = new string[]{ 
            
              "THE CURSE "
            + "\nTRANSFORMED ME "
            + "\nINTO A BIRD. "
            + "\nIT WAS LIKE A "
            + "\nDREAM.",

               "WITHIN A DAY "
            + "\nMY MIND HAD LEFT "
            + "\nME AND I "
            + "\nEMBRACED WHAT "
            + "\nI HAD BECOME.",

               "I FLEW TO THE "
               + "\nTOWER TO THE "
               + "\nEAST AND GAZED "
               + "\nAT THE CAPTIVE "
               + "\nPRINCESS.",

               "SHE WAS SAFE "
               + "\nBUT SHE DOES "
               +"\nNOT HAVE MUCH "
               + "\nTIME I FEAR."

            };

            dialogueDictionary.Add("Chancellor+Level2ThroneRoom1.TXT", dialogue);

            dialogue = new string[]{ 
           
                "I WILL NEVER \nFORGIVE MYSELF \nIF THE PRINCESS "
             + "\nIS NOT RETURNED "
             + "\nSAFELY."

            };

            dialogueDictionary.Add("Maiden+Level2ThroneRoom1.TXT", dialogue);

            dialogue = new string[]{ 
            
              "MY WIFE HAS \nRETURNED SAFE \nAND SOUND \nTHANKS TO YOU.", 
              "THIS SHOULD FEEL \nLIKE A SECOND \nHONEYMOON BUT I \nCAN'T STOP "
               +"\nWORRYING "
               +"\nABOUT MY BOYS.",
               "DO WHATEVER YOU \nMUST TO BRING \nTHEM BACK."

            };

            dialogueDictionary.Add("Adam+Level2Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
                "DON'T TELL MY "
                + "\nHUSBAND BUT I "
                + "\nWAS "
                + "\nTRANSFORMED "
                + "\nINTO A SHARK.",

                "HE'LL TRY TO "
                + "\nTURN IT INTO "
                +"\nSOME KIND OF "
                +"\nJOKE BUT IT "
                +"\nWAS AWFUL.",

                "THOSE POOR "
                +"\nTHINGS NEVER "
                +"\nSLEEP."

            };

            dialogueDictionary.Add("Stephanie+Level2Populated1.TXT", dialogue);


            dialogue = new string[]{ 
            
                "I'M BACK AND "
                +"\nMY BEARD IS "
                +"\nTHICKER, FULLER, "
                +"\nAND MORE "
                +"\nCOMMANDING.",
                "IF THIS IS A "
                +"\nRESULT OF THE "
                +"\nCURSE, HE CAN "
                +"\nKEEP THEM "
                +"\nCOMING."

            };


            dialogueDictionary.Add("Matchstick+Level2Populated1.TXT", dialogue);

            dialogue = new string[]{ 
                
                "YOU MUST RAIN "
                + "\nYOUR VENGEANCE "
                +"\nUPON THAT TOWER "
                +"\nAND DESTROY HIM."
            };

            dialogueDictionary.Add("Woman+Level2Populated1.TXT", dialogue);

            dialogue = new string[]{". . ."};

            dialogueDictionary.Add("Parish+Level2Populated1.TXT", dialogue);

            dialogue = new string[]{
             
              "DO, DO, DO, "
              +"\nDO, DO, DO. "
              + "\nSTOPPING TIME.",
              "NAH, NAH, "
              + "\nNAH, NAH, "
              +"\nTIME-STOPPER."
            };

            dialogueDictionary.Add("BanjoMike+Level2Populated1.TXT", dialogue);

            dialogue = new string[]{ 
           
              "YOUR PEOPLE "
            + "\nHAVE CONFIDED "
            + "\nIN ME. I KNOW "
            + "\nTHEIR SECRETS.",
            
             "THEIR CURSES "
             + "\nHELD POWER THEY "
             + "\nWERE AFRAID TO "
             + "\nUNLOCK.", 

             "I DO NOT HOLD "
             +"\nSUCH FEAR IN "
             +"\nMY HEART.",

             "IF YOU ARE TO "
             +"\nOVERCOME THE "
             +"\nWARLOCK IN THE "
             +"\nTOWER YOU MUST "
             +"\nBECOME LIKE ME.",

             "HEH HEH HEH.",

             "YOU MUST DEFEAT "
             +"\nARANOMANOM TO "
             +"\nGAIN ACCESS TO "
             +"\nTHE WARLOCK'S "
             +"\nCASTLE.",

             "TAKE THE BLUE "
             +"\nGATE IN YOUR "
             +"\nTHRONE ROOM "
             +"\nTO REACH HIM."
            
            };

            dialogueDictionary.Add("Hermit+Level2Populated1.TXT", dialogue);
            dialogue = new string[]{ 
              
              "I CAME BACK "
              +"\nAND ALL MY "
              +"\nPLANTS WERE "
              +"\nDEAD."
            };

            dialogueDictionary.Add("GreenDude+Level2Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
              "AT NIGHT HE "
              +"\nLEAVES AND DOES "
              +"\nNOT RETURN "
              +"\nUNTIL THE MORN.",

              "HE SAYS HE IS "
              +"\nLOOKING FOR "
              +"\nSOMETHING HE "
              +"\nLOST BUT WON'T "
              +"\nSAY WHAT IT IS.",
              
              "WHAT MADNESS "
              +"\nHAS TAKEN HOLD "
              +"\nOF HIM."
            };

            dialogueDictionary.Add("GreenChick+Level2Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
              "AS THE CURSE "
              +"\nBREAKS, THE "
              +"\nVERMILION TOWER "
              +"\nWEAKONS.",
              
              "YOU HAVE DONE "
              +"\nWELL BUT THE "
              +"\nJOURNEY IS NOT "
              +"\nCOMPLETE.",
              
              "FAREWELL."

            };

            // Dictionary.Add throws ArgumentException on a repeated key. Because this runs from
            // the constructor, a duplicate here stops the ScreenManager from being built.
            dialogueDictionary.Add("VishnuVaraha+Level2Secret.TXT", dialogue);

            dialogue = new string[]{

                "YOU MUST GO.",
            };

            dialogueDictionary.Add("VishnuVaraha2+Level2Secret.TXT", dialogue);

            dialogue = new string[]{ 

              "YOU HAVE BEEN "
              +"\nTEMPERED BY THE "
              +"\nFIRE OF YOUR "
              +"\nTRIALS.",
              
              "GO FORTH."
            };

            dialogueDictionary.Add("VishnuNarasimha+Level3Secret.TXT", dialogue);

            dialogue = new string[]{ 

              ". . ."
            };

            dialogueDictionary.Add("VishnuNarasimha2+Level3Secret.TXT", dialogue);
            dialogue = new string[]{ 

              "THINGS ARE "
              + "\nBEGINNING TO "
              + "\nTURN BACK TO "
              + "\nNORMAL.",
              
              "I WISH THE "
              + "\nQUEEN WAS HERE "
              + "\nTO SEE THE "
              + "\nTOWN'S RENEWED "
              + "\nSPIRIT."

            };

            dialogueDictionary.Add("Chancellor+Level3ThroneRoom1.TXT", dialogue);


            dialogue = new string[]{ 
            
             "I KNOW YOU "
             + "\nCAN DO IT!"
            
            };

            dialogueDictionary.Add("Maiden+Level3ThroneRoom1.TXT", dialogue);

            dialogue = new string[]{ 
            
              "I CAN'T THANK "
              +"\nYOU ENOUGH FOR "
              +"\nWHAT YOU'VE "
              +"\nDONE.",
              
              ". . .",
              
              "SO I WON'T."
            

            };

            dialogueDictionary.Add("Adam+Level3Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
               "THANKS, BIG GUY."
            
            };


            dialogueDictionary.Add("Stephanie+Level3Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
                "WHAT'RE YOU "
                +"\nSTILL DOING "
                +"\nHERE?",
                
                "GET GOING!"

            };

            dialogueDictionary.Add("Matchstick+Level3Populated1.TXT", dialogue);


            dialogue = new string[]{ 

              "AT THE TOP OF "
              +"\nTHE TOWER LIES "
              +"\nVICTORY."

            };

            dialogueDictionary.Add("Woman+Level3Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
              "WHY DIDN'T YOU "
              +"\nJUST SWIM "
              +"\nACROSS?"

            };

            dialogueDictionary.Add("Parish+Level3Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
                "/JAMMING"
                
            };

            dialogueDictionary.Add("BanjoMike+Level3Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
              ".SIHT EKIL "
              +"\nGNIKLAT TIUQ "
              +"\nT'NAC I",

                ".MOOR ENORHT "
                +"\nRUOY NI ROOD "
                +"\nEHT KCEHC"
            };

            dialogueDictionary.Add("Hermit+Level3Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
                "MY HAM SANDWICH "
                +"\nHASN'T "
                +"\nRETURNED.",
                
                "HOPEFULLY IT "
                +"\nCOMES BACK "
                +"\nAFTER YOU "
                +"\nDEFEAT THE "
                +"\nWARLOCK.",

                "IT WOULD BE COOL "
                +"\nIF THE QUEEN "
                +"\nCAME BACK AS "
                +"\nWELL.",

                "I GUESS."
            };

            dialogueDictionary.Add("GreenDude+Level3Populated1.TXT", dialogue);

            dialogue = new string[] { 
                "DON'T LISTEN TO "
                +"\nHIM. HIS BRAIN IS "
                +"\nSTILL MISSING.",
            };

            dialogueDictionary.Add("GreenChick+Level3Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
              "BUBBA THINK HE "
              +"\nSAYIN' THANK"
              +"\n YOU.",
            };

            dialogueDictionary.Add("Konrad+Level3Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
                "KANKU!"
            };

            dialogueDictionary.Add("Lincoln+Level3Populated1.TXT", dialogue);

            dialogue = new string[]{ 
            
              "I'VE WASTED MY "
              +"\nENTIRE LIFE IN "
              +"\nSEARCH OF "
              +"\nREVENGE.",
              
              "I'VE PUT MY "
              +"\nAFTERLIFE IN "
              +"\nTHE HANDS OF "
              +"\nA DEMON.",

              "I GAVE AWAY MY "
              +"\nETERNAL SOUL "
              +"\nFOR POWER ON "
              +"\nTHIS EARTH. AND "
              +"\nFOR WHAT?",

              "THE CURSE MEANT "
              +"\nTO DISFIGURE YOU "
              +"\nONLY TWISTED "
              +"\nTHE WOMAN I LOVE "
              +"\nAND HER PEOPLE.",

              "I'M SORRY FOR "
              +"\nWHAT HAS "
              +"\nHAPPENED BUT "
              +"\nPLEASE LISTEN "
              +"\nTO ME.",


              "THE PRINCESS "
              +"\nMUSTN'T MARRY "
              +"\nTHE MAN FROM "
              +"\nTHE NORTHERN "
              +"\nISLE.",

              "SHE HAS ALREADY "
              +"\nTAKEN A LOVER. "
              +"\nJUST AS THE "
              +"\nQUEEN HAD MANY "
              +"\nMOONS AGO.",

              "DO NOT SACRIFICE "
              +"\nHER FREEDOM ON "
              +"\nTHE ALTAR OF "
              +"\nPEACE.",

              "PLEASE, I "
              +"\nBEG OF YOU.",

              ". . ."

            };

            // Keys are per stage file, so the same speaker name appears under several stage keys,
            // each with its own lines.
            dialogueDictionary.Add("Warlock+Level4Part6.TXT", dialogue);

            dialogue = new string[] { 
                ". . ."
            };

            dialogueDictionary.Add("Warlock2+Level4Part6.TXT", dialogue);


            dialogue = new string[] { 
                "MY DEAREST "
                +"\nHUSBAND, WE "
                +"\nHAVEN'T MUCH "
                +"\nTIME.",
            };

            dialogueDictionary.Add("Queen1+Level4Part6.TXT", dialogue);

            dialogue = new string[] { 
                "WHAT FOOLISH "
                +"\nMORTAL COMES TO "
                +"\nBATTLE WITHOUT "
                +"\nA WEAPON?",


                "NO MATTER. "
                +"\nAS LONG AS I "
                +"\nWIELD THIS "
                +"\nSHIELD I AM "
                +"\nINVINCIBLE.",

                "PREPARE TO "
                +"\nFOLLOW THE "
                +"\nWARLOCK INTO "
                +"\nTHE ABYSS."
            };

            // The last entry. Keys must match the stage file names passed to getDialogue exactly,
            // including case and the ".TXT" suffix, or the lookup returns null.
            dialogueDictionary.Add("BuffaloDemon+Level4Part7.TXT", dialogue);
        }
    }
}
