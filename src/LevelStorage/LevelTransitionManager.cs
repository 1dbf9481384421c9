/*
 * Maps the game's stage file names to what a stage change needs: a four-letter code for each stage
 * and back, whether grabbing is allowed, a presence mode, the screen transition, screen shaking,
 * the background and song names, the player's spawn point, and which stage to load when the player
 * reaches an exit. Most lookups compare their string argument against fixed file names with exact,
 * case-sensitive equality, so names such as "Level2Part3.TXT" must be spelled exactly. An empty
 * string or a default value means no match. getNextStage returns file names in the same form that
 * getPlayerPosition and the other lookups take as input.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using GameStateManagement.GraphicsProcessing;
using GameStateManagement.Gameplay;
namespace GameStateManagement.LevelStorage
{
    /// <summary>
    /// Holds no fields, so each method's result depends only on its arguments, and the methods can
    /// be called in any order.
    /// </summary>
    public static class LevelTransitionManager
    {
        #region getStageName (4-letter code)
        /// <summary>
        /// Translates a four-letter stage code into the stage's file name, with one case per stage
        /// grouped by level. Matching is exact, so lower-case input such as "home" falls to the
        /// default. A null code also reaches the default, because a C# string switch with no null
        /// case sends null there. Either way the result is an empty string.
        /// </summary>
        public static string getStageName(string code)
        {
            // Returned only by the default case, because every other case returns directly. An
            // empty result therefore always means the code is not in the table.
            string output = "";
            switch (code)
            {
                #region Level1
                case "HOME":
                    return "Level1Update1.TXT";
                case "THIS":
                    return "Level1Tower.TXT";
                case "COFY":
                    return "Level1Outside.TXT";
                case "MTCH":
                    return "Level1TowerTop.TXT";
                case "BLRG":
                    return "Level1TowerTopSecret.TXT";
                case "FLTG":
                    return "Level1OutsideShaking.TXT";
                case "MTMT":
                    return "Level1TowerShaking.TXT";
                case "WHAT":
                    return "Level1TowerBottom.TXT";
                case "FLIP":
                    return "Level1TowerBottom2.TXT";
                case "TETH":
                    return "Level1BottomBossRoom.TXT";
                case "GAMS":
                    return "Level1TowerTopSecret2.TXT";
                case "PRCY":
                    return "Level1Populated1.TXT";
                case "KNGT":
                    return "Level1ThroneRoom1.TXT";
                #endregion
                #region Level2
                case "CAPS":
                    return "Level2Part1.TXT";
                case "LOCK":
                    return "Level2Part2.TXT";
                case "ALIX":
                    return "Level2Part3.TXT";
                case "HRSH":
                    return "Level2Part4.TXT";
                case "TRDS":
                    return "Level2Part5.TXT";
                case "BRII":
                    return "Level2Part6.TXT";
                case "BROS":
                    return "Level2Secret.TXT";
                case "MEOW":
                    return "Level2ThroneRoom1.TXT";
                case "KNRD":
                    return "Level2Populated1.TXT";
                #endregion
                #region Level3
                case "BEAR":
                    return "Level3Part1.TXT";
                case "WOLF":
                    return "Level3Part2.TXT";
                case "ADAM":
                    return "Level3Part3.TXT";
                case "XPRT":
                    return "Level3Part4.TXT";
                case "TREE":
                    return "Level3Part7.TXT";
                case "FRTH":
                    return "Level3Secret.TXT";
                case "ANDY":
                    return "Level3ThroneRoom1.TXT";
                case "LNCN":
                    return "Level3Populated1.TXT";
                #endregion
                #region Level4
                case "SLEP":
                    return "Level4Part1.TXT";
                case "RSBD":
                    return "Level4Part2.TXT";
                case "BREH":
                    return "Level4Part3.TXT";
                case "SWRY":
                    return "Level4Part4.TXT";
                case "YORK":
                    return "Level4Part5.TXT";
                case "ZACH":
                    return "Level4Part6.TXT";
                case "BOSS":
                    return "Level4Part7.TXT";
                #endregion
                default:
                    return output;
            }
        }
        #endregion
        #region getCode (4-letter code)
        /// <summary>
        /// Reverse of getStageName: each case here pairs the same code and file name as a case
        /// there. For example, getCode("Level2Part3.TXT") gives "ALIX", and getStageName("ALIX")
        /// gives "Level2Part3.TXT" back. Adding a stage to one switch without the other breaks that
        /// round trip. Unknown or null names return an empty string.
        /// </summary>
        public static string getCode(string stageName)
        {
            string output = "";
            switch (stageName)
            {
                #region Level1
                case "Level1Update1.TXT":
                    return "HOME";
                case "Level1Tower.TXT":
                    return "THIS";
                case "Level1Outside.TXT":
                    return "COFY";
                case "Level1TowerTop.TXT":
                    return "MTCH";
                case "Level1TowerTopSecret.TXT":
                    return "BLRG";
                case "Level1OutsideShaking.TXT":
                    return "FLTG";
                case "Level1TowerShaking.TXT":
                    return "MTMT";
                case "Level1TowerBottom.TXT":
                    return "WHAT";
                case "Level1TowerBottom2.TXT":
                    return "FLIP";
                case "Level1BottomBossRoom.TXT":
                    return "TETH";
                case "Level1TowerTopSecret2.TXT":
                    return "GAMS";
                case "Level1Populated1.TXT":
                    return "PRCY";
                case "Level1ThroneRoom1.TXT":
                    return "KNGT";
                #endregion    
                #region Level2
                case "Level2Part1.TXT":
                    return "CAPS";
                case "Level2Part2.TXT":
                    return "LOCK";
                case "Level2Part3.TXT":
                    return "ALIX";
                case "Level2Part4.TXT":
                    return "HRSH";
                case "Level2Part5.TXT":
                    return "TRDS";
                case "Level2Part6.TXT":
                    return "BRII";
                case "Level2Secret.TXT":
                    return "BROS";
                case "Level2ThroneRoom1.TXT":
                    return "MEOW";
                case "Level2Populated1.TXT":
                    return "KNRD";
                #endregion
                #region Level3
                case "Level3Part1.TXT":
                    return "BEAR";
                case "Level3Part2.TXT":
                    return "WOLF";
                case "Level3Part3.TXT":
                    return "ADAM";
                case "Level3Part4.TXT":
                    return "XPRT";
                case "Level3Part7.TXT":
                    return "TREE";
                case "Level3Secret.TXT":
                    return "FRTH";
                case "Level3ThroneRoom1.TXT":
                    return "ANDY";
                case "Level3Populated1.TXT":
                    return "LNCN";
                #endregion 
                #region Level4
                case "Level4Part1.TXT":
                    return "SLEP";
                case "Level4Part2.TXT":
                    return "RSBD";
                case "Level4Part3.TXT":
                    return "BREH";
                case "Level4Part4.TXT":
                    return "SWRY";
                case "Level4Part5.TXT":
                    return "YORK";
                case "Level4Part6.TXT":
                    return "ZACH";
                case "Level4Part7.TXT":
                    return "BOSS";
                #endregion  
                default:
                    return output;
            }
        }
        #endregion
        #region Other Level Information
        /// <summary>
        /// Returns false for the listed early Level1 stages and true for any other name, including
        /// unknown, empty or null names. A new stage therefore allows grabbing unless it is added
        /// to this condition.
        /// </summary>
        public static bool getCanGrab(string stageName)
        {
            if (stageName == "Level1Update1.TXT" || stageName == "Level1TowerTop.TXT" ||
                stageName == "Level1Outside.TXT" || stageName == "Level1Tower.TXT" ||
                stageName == "Level1TowerTop.TXT")
            {
                return false;
            }
            else
            {
                return true;
            }

            
        }
        
        /// <summary>
        /// Chooses a presence mode by casting fixed integers to GamerPresenceMode. The checks run
        /// in a fixed order and the first match wins: first the gamer tag, then stage-name
        /// substrings. When nothing matches, the result is the enum's zero value.
        /// </summary>
        public static Microsoft.Xna.Framework.GamerServices.GamerPresenceMode getPresence(string stageName, string gamerTag)
        {
            Microsoft.Xna.Framework.GamerServices.GamerPresenceMode output = (Microsoft.Xna.Framework.GamerServices.GamerPresenceMode)0;

            // The tag tests come before any stage test. For either listed tag the stage name is
            // ignored entirely, and a null stageName is never read.
            if(gamerTag == "Sample Gamer One" )
            {
                return (Microsoft.Xna.Framework.GamerServices.GamerPresenceMode)32;   
            }
            else if(gamerTag == "Sample Gamer Two" )
            {
                return (Microsoft.Xna.Framework.GamerServices.GamerPresenceMode)29;
            }

            // Substring tests let one rule cover several stages: "Secret" matches
            // Level1TowerTopSecret, Level1TowerTopSecret2, Level2Secret and Level3Secret. A null
            // stageName throws NullReferenceException here, because Contains is called on it.
            if(stageName.Contains("Secret") )
            {
                return (Microsoft.Xna.Framework.GamerServices.GamerPresenceMode)58;
            }
            if(stageName.Contains("Populat") )
            {
                return (Microsoft.Xna.Framework.GamerServices.GamerPresenceMode)38;
            }
            // The Secret and Populat tests run first, so this branch only sees the remaining
            // names. "Boss" matches Level1BottomBossRoom, and the three part fragments pick out
            // Level2Part6, Level3Part7 and Level4Part7.
            if(stageName.Contains("Boss") || stageName.Contains("2Part6") || stageName.Contains("3Part7") || stageName.Contains("4Part7")) 
            {
                return (Microsoft.Xna.Framework.GamerServices.GamerPresenceMode)34;
            }
            return output;
        }

        
        /// <summary>
        /// Picks the screen transition for entering a stage from three explicit lists:
        /// left-to-right, bottom-to-top and top-to-bottom. A name on none of the lists, including
        /// an empty string or null, keeps the LeftToRight default. Only the other two groups change
        /// the result.
        /// </summary>
        public static GraphicsProcessing.TransitionType getTransition(string stageName)
        {
            GraphicsProcessing.TransitionType output = TransitionType.LeftToRight;

            if (stageName == "Level1Update1.TXT" || stageName == "Level1BottomBossRoom.TXT" ||
                stageName == "Level2Part1.TXT" || stageName == "Level2Part2.TXT" || stageName == "Level2Part3.TXT" ||
                stageName == "Level2Part4.TXT" || stageName == "Level2Part5.TXT" || stageName == "Level3Part1.TXT" || 
                stageName == "Level3Part2.TXT" || stageName == "Level3Part3.TXT" || stageName == "Level3Part4.TXT" )
            {
                output = TransitionType.LeftToRight;
            }
            else if (stageName == "Level1TowerTopSecret.TXT" || stageName == "Level1Tower.TXT" ||
                stageName == "Level1Tower.TXT" || stageName == "Level1TowerTop.TXT" || stageName == "Level1Outside.TXT" ||
                stageName == "Level1Populated1.TXT" || stageName == "Level1TowerTopSecret2.TXT" || stageName == "Level2Secret.TXT" ||
                stageName == "Level3Part7.TXT" || stageName == "Level4Part1.TXT" || stageName == "Level4Part2.TXT" || 
                stageName == "Level4Part3.TXT" || stageName == "Level4Part4.TXT" || stageName == "Level4Part5.TXT" || 
                stageName == "Level4Part6.TXT" || stageName == "Level4Part7.TXT")
            {
                output = TransitionType.BottomToTop;
            }
            else if (stageName == "Level1TowerBottom.TXT" || stageName == "Level1TowerBottom2.TXT" ||
                stageName == "Level1OutsideShaking.TXT" || stageName == "Level1TowerShaking.TXT" ||
                stageName == "Level1ThroneRoom1.TXT" || stageName == "Level2ThroneRoom1.TXT" || stageName == "Level3Part5.TXT" 
                )
            {
                output = TransitionType.TopToBottom;
            }

            return output;
        }

        /// <summary>
        /// Only the two shaking stage variants return true. Every other name, unknown or null
        /// included, returns false.
        /// </summary>
        public static bool getShaking(string stageName)
        {
            if (stageName == "Level1OutsideShaking.TXT" || stageName == "Level1TowerShaking.TXT")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the background name for a stage through an else-if chain tested from top to
        /// bottom, where the first matching branch wins. Moving a branch can therefore change the
        /// background of any stage it shares with a later list. For example, Level1Update1 gives
        /// "1-1", and Level3Secret gives "space". Names in no list, including null, return an empty
        /// string.
        /// </summary>
        public static string getBackgroundName(string stageName)
        {
            string output = "";

            if (stageName == "Level1Update1.TXT")
            {
                output = "1-1";
            }
            else if (stageName == "Level1Populated1.TXT" || stageName == "Level2Populated1.TXT" || stageName == "Level3Populated1.TXT")
            {
                output = "1-1Later";
            }
            else if (stageName == "Level2Part1.TXT" || stageName == "Level2Part2.TXT" || stageName == "Level2Part3.TXT" || 
                      stageName == "Level2Part5.TXT" || stageName == "Level2Part6.TXT")
            {
                output = "1-2";
            }
            else if (stageName == "Level1Outside.TXT" || stageName == "Level1OutsideShaking.TXT" || 
                     stageName == "Level2Part1.TXT" || stageName == "Level2Part2.TXT" || stageName == "Level2Part3.TXT" ||
                     stageName == "Level2Part5.TXT" || stageName == "Level2Part6.TXT" || stageName == "Level2Secret.TXT" ||
                     stageName == "Level4Part3.TXT" || stageName == "Level4Part4.TXT" || stageName == "Level4Part5.TXT" || 
                     stageName == "Level4Part6.TXT" || stageName == "Level3Part5.TXT")
            {
                output = "sky";
            }
            else if (stageName == "Level4Part7.TXT")
            {
                output = "Section5";
            }
            else if (stageName == "Level4Part1.TXT" || stageName == "Level4Part2.TXT")
            {
                output = "Section4";
            }
            else if (stageName == "Level3Part1.TXT" || stageName == "Level3Part3.TXT" || stageName == "Level3Part4.TXT" || stageName == "Level3Part7.TXT")
            {
                output = "Section3";
            }
            else if (stageName == "Level1Tower.TXT" || stageName == "Level1TowerTop.TXT" || stageName == "Level1TowerShaking.TXT" ||
                stageName == "Level1TowerBottom.TXT" || stageName == "Level1TowerBottom2.TXT" || stageName == "Level1BottomBossRoom.TXT" ||
                stageName == "Level1ThroneRoom1.TXT" || stageName == "Level2ThroneRoom1.TXT" || stageName == "Level3ThroneRoom1.TXT" ||
                stageName == "Level2Part4.TXT" || stageName == "Level3Part2.TXT")
            {
                output = "black";
            }
            else if (stageName == "Level1TowerTopSecret.TXT" || stageName == "Level1TowerTopSecret2.TXT")
            {
                output = "white";
            }
            else if (stageName == "Level3Secret.TXT")
            {
                output = "space";
            }

            return output;
        }

        /// <summary>
        /// Returns the song name for a stage. Each group returns at once, so the first group that
        /// names the stage decides. For example, Level1TowerShaking gives "Rumble", and Level4Part7
        /// gives "Final Boss WIP". Any stage not named in a group falls through to the empty
        /// string.
        /// </summary>
        public static string getSongName(string stageName)
        {
            string output = "";

            if (stageName == "Level1TowerBottom.TXT" || stageName == "Level1TowerBottom2.TXT" || stageName == "Level2Part4.TXT")
            {
                return "Underground";
            
            }
            if (stageName == "Level2Part1.TXT" || stageName == "Level2Part2.TXT" || stageName == "Level2Part3.TXT" || stageName == "Level2Part5.TXT")
            {
                return "Waterfall Area";
            
            }
            if (stageName == "Level1Update1.TXT" || stageName == "Level1Tower.TXT" || 
                 stageName == "Level1Outside.TXT" || stageName == "Level1TowerTop.TXT" )
            {
                return "Stage 1 Intro";
            
            }
            if (stageName == "Level1TowerTopSecret.TXT" || stageName == "Level1TowerTopSecret2.TXT" ||
                 stageName == "Level2Secret.TXT" || stageName == "Level3Secret.TXT" )
            {
                return "god room";
            }
            if (stageName == "Level1Populated1.TXT" || stageName == "Level1ThroneRoom1.TXT")
            {
                return "Town Theme 1";
            }
            if (stageName == "Level2ThroneRoom1.TXT" || stageName == "Level2Populated1.TXT")
            {
                return "Town Theme 2";
            }
            if (stageName == "Level3ThroneRoom1.TXT" || stageName == "Level3Populated1.TXT")
            {
                return "Town Theme 3";
            }
            if (stageName == "Level1OutsideShaking.TXT" || stageName == "Level1TowerShaking.TXT")
            {
                return "Rumble";
            }
            if (stageName == "Level3Part1.TXT" || stageName == "Level3Part2.TXT" || stageName == "Level3Part3.TXT" || stageName == "Level3Part4.TXT" || stageName == "Level3Part5.TXT")
            {
                return "Glass Area";
            }
            if (stageName == "Level1BottomBossRoom.TXT" || stageName == "Level2Part6.TXT" || stageName == "Level4Part6.TXT" || stageName == "Level3Part7.TXT")
            {
                return "Boss Theme";
            }
            if (stageName == "Level4Part1.TXT" || stageName == "Level4Part3.TXT")
            {
                return "Stone Temple 2";
            }
            if (stageName == "Level4Part2.TXT" || stageName == "Level4Part4.TXT" || stageName == "Level4Part5.TXT")
            {
                return "Stone Temple";
            }
            if (stageName == "Level4Part7.TXT")
            {
                return "Final Boss WIP";
            }
            return output;
        }
        /// <summary>
        /// Computes the pixel spawn point for the player entering newLevel. Each branch sets a tile
        /// coordinate as column then row, and only the Level2 and Level3 throne rooms also look at
        /// oldLevel. A newLevel on no branch keeps Vector2.Zero. The final conversion still treats
        /// that as a tile and turns it into a point above the top row.
        /// </summary>
        public static Vector2 getPlayerPosition(string oldLevel, string newLevel)
        {
            Vector2 output = Vector2.Zero;

            // The first stage and all three populated stages share the same entry tile, column 0
            // and row 4.
            if (newLevel == "Level1Update1.TXT" || newLevel == "Level1Populated1.TXT" || newLevel == "Level2Populated1.TXT" || newLevel == "Level3Populated1.TXT")
            {
                output = new Vector2(0, 4);
            }
            else if (newLevel == "Level1Tower.TXT")
            {
                output = new Vector2(9, 96);
            }
            else if (newLevel == "Level1Outside.TXT")
            {
                output = new Vector2(9, 56);
            }
            else if (newLevel == "Level1TowerTop.TXT")
            {
                output = new Vector2(5, 134);
            }
            else if (newLevel == "Level1TowerTopSecret.TXT")
            {
                output = new Vector2(12, 135);
            }
            else if (newLevel == "Level1OutsideShaking.TXT")
            {
                output = new Vector2(6, 18);
            }
            else if (newLevel == "Level1TowerShaking.TXT")
            {
                output = new Vector2(9, 29);
            }
            else if (newLevel == "Level1TowerBottom.TXT")
            {
                output = new Vector2(89, 8);
            }
            else if (newLevel == "Level1TowerBottom2.TXT")
            {
                output = new Vector2(4, 6);
            }
            else if (newLevel == "Level1BottomBossRoom.TXT")
            {
                output = new Vector2(50, 27);
            }

            else if (newLevel == "Level1TowerTopSecret2.TXT")
            {
                output = new Vector2(14, 14);
            }
            else if (newLevel == "Level1ThroneRoom1.TXT")
            {
                output = new Vector2(1, 5);
            }
            else if (newLevel == "Level2ThroneRoom1.TXT" || newLevel == "Level3ThroneRoom1.TXT")
            {
                // Arriving from a populated stage places the player at column 23, row 8. That is
                // close to the throne room's right-hand exit at 25 tile widths, which is also the
                // side getNextStage leaves through when going to the populated stage. Arriving
                // from anywhere else uses column 4, row 5.
                if (oldLevel == "Level2Populated1.TXT" || oldLevel == "Level3Populated1.TXT")
                {
                    output = new Vector2(23, 8);
                }
                else
                {
                    output = new Vector2(4, 5);
                }
            }
            else if (newLevel == "Level2Part1.TXT")
            {
                output = new Vector2(1, 3);
            }
            else if (newLevel == "Level2Part2.TXT")
            {
                output = new Vector2(1, 9);
            }
            else if (newLevel == "Level2Part3.TXT")
            {
                output = new Vector2(1, 23);
            }
            else if (newLevel == "Level2Part4.TXT")
            {
                output = new Vector2(1, 12);
            }
            else if (newLevel == "Level2Part5.TXT")
            {
                output = new Vector2(1, 15);
            }
            else if (newLevel == "Level2Part6.TXT")
            {
                output = new Vector2(0, 23);
            }
            else if (newLevel == "Level2Secret.TXT")
            {
                output = new Vector2(15, 16);
            }
            else if (newLevel == "Level3Part1.TXT")
            {
                output = new Vector2(0, 6);
            }
            else if (newLevel == "Level3Part2.TXT")
            {
                output = new Vector2(0, 7);
            }
            else if (newLevel == "Level3Part3.TXT")
            {
                output = new Vector2(0, 0);
            }
            else if (newLevel == "Level3Part4.TXT")
            {
                output = new Vector2(0, 8);
            }
            else if (newLevel == "Level3Part5.TXT")
            {
                output = new Vector2(0, 10);
            }
            else if (newLevel == "Level3Part7.TXT")
            {
                output = new Vector2(0, 43);
            }
            else if (newLevel == "Level3Secret.TXT")
            {
                output = new Vector2(15, 16);
            }
            else if (newLevel == "Level4Part1.TXT")
            {
                output = new Vector2(0, 7);
            }
            else if (newLevel == "Level4Part2.TXT")
            {
                output = new Vector2(22, 97);
            }
            else if (newLevel == "Level4Part3.TXT")
            {
                output = new Vector2(23, 94);
            }
            else if (newLevel == "Level4Part4.TXT")
            {
                output = new Vector2(21, 196);
            }
            else if (newLevel == "Level4Part5.TXT")
            {
                output = new Vector2(39, 195);
            }
            else if (newLevel == "Level4Part6.TXT")
            {
                output = new Vector2(31, 40);
            }
            else if (newLevel == "Level4Part7.TXT")
            {
                output = new Vector2(6, 93);
            }
       
      
            // Converts the tile coordinate to pixels. GetBounds builds the one-tile rectangle two
            // rows above the stored row, and GetBottomCenter supplies the point that is returned.
            // For Level1Tower, (9, 96) becomes GetBounds(9, 94): a rectangle at (9 * TileWidth, 94
            // * TileHeight) that is one tile in size. The int casts lose nothing, because every
            // stored coordinate is a whole number.
            output = RectangleExtensions.GetBottomCenter(GetBounds((int)(output.X), (int)(output.Y - 2)));
            return output;
        }

        /// <summary>
        /// Decides whether the player's position is at the current stage's exit and, if so, returns
        /// the stage to load; otherwise it returns an empty string. Exits take three forms: a band
        /// of X on one exact row, a column threshold at or past which the stage ends, or, for the
        /// Level2 and Level3 throne rooms, two exits each. A currentLevel with no case, including
        /// null, reaches the default and returns an empty string.
        /// </summary>
        public static string getNextStage(Vector2 location, string currentLevel)
        {
            string output = "";
            switch (currentLevel)
            {
                   #region Level1 and Level2
                case "Level1Update1.TXT":
                    // Y must equal the row's pixel value exactly, so this exit only triggers when
                    // the position lands precisely on that multiple of TileHeight. The X bounds in
                    // this case and the next few are raw pixels, not tiles. Here X must lie
                    // strictly between 11600 and 11700.
                    if (location.Y == 8 * Global.TileHeight && location.X > 11600 && location.X < 11700)
                    {
                        return "Level1Tower.TXT";
                    }
                    break;
                case "Level1Tower.TXT":
                    if (location.Y == 45 * Global.TileHeight && location.X > 548 && location.X < 630)
                    {
                        return "Level1Outside.TXT";
                    }
                    break;
                case "Level1Outside.TXT":
                    if (location.Y == 17 * Global.TileHeight && location.X > 350 && location.X < 450)
                    {
                        return "Level1TowerTop.TXT";
                    }
                    break;
                // Level1Outside, Level1TowerTop and Level1TowerTopSecret use the identical exit
                // test: row 17 and X strictly between 350 and 450 pixels.
                case "Level1TowerTop.TXT":
                    if (location.Y == 17 * Global.TileHeight && location.X > 350 && location.X < 450)
                    {
                        return "Level1TowerTopSecret.TXT";
                    }
                    break;
                case "Level1TowerTopSecret.TXT":
                    if (location.Y == 17 * Global.TileHeight && location.X > 350 && location.X < 450)
                    {
                        return "Level1OutsideShaking.TXT";
                    }
                    break;
                case "Level1OutsideShaking.TXT":
                    if (location.Y == 55 * Global.TileHeight && location.X > 530 && location.X < 630)
                    {
                        return "Level1TowerShaking.TXT";
                    }
                    break;
                case "Level1TowerShaking.TXT":
                    if (location.Y == 79 * Global.TileHeight && location.X > 530 && location.X < 630)
                    {
                        return "Level1TowerBottom.TXT";
                    }
                    break;
                case "Level1TowerBottom.TXT":
                    if (location.Y == 58 * Global.TileHeight && location.X > 280 && location.X < 380)
                    {
                        return "Level1TowerBottom2.TXT";
                    }
                    break;
                case "Level1TowerBottom2.TXT":
                    if (location.Y == 76 * Global.TileHeight && location.X > 300 && location.X < 400)
                    {
                        return "Level1BottomBossRoom.TXT";
                    }
                    break;
                case "Level1BottomBossRoom.TXT":
                    if (location.Y == 27 * Global.TileHeight && location.X > 480 && location.X < 580)
                    {
                        return "Level1TowerTopSecret2.TXT";
                    }
                    break;
                case "Level1TowerTopSecret2.TXT":
                    if (location.Y == 15 * Global.TileHeight && location.X > 850 && location.X < 950)
                    {
                        return "Level1ThroneRoom1.TXT";
                    }
                    break;
                case "Level1ThroneRoom1.TXT":
                    // Right-edge exit: once X reaches 25 tile widths, at any height, the populated
                    // stage loads. The Level1 populated and Level2 part cases below follow the
                    // same pattern, each with its own column count.
                    if (location.X >= 25 * Global.TileWidth)
                    {
                        return "Level1Populated1.TXT";
                    }
                    break;
                case "Level1Populated1.TXT":
                    if (location.X >= 199 * Global.TileWidth)
                    {
                        return "Level2Part1.TXT";
                    }
                    break;
                case "Level2Part1.TXT":
                    if (location.X >= 199 * Global.TileWidth)
                    {
                        return "Level2Part2.TXT";
                    }
                    break;
                case "Level2Part2.TXT":
                    if (location.X >= 299 * Global.TileWidth)
                    {
                        return "Level2Part3.TXT";
                    }
                    break;
                case "Level2Part3.TXT":
                    if (location.X >= 99 * Global.TileWidth)
                    {
                        return "Level2Part4.TXT";
                    }
                    break;
                case "Level2Part4.TXT":
                    if (location.X >= 150 * Global.TileWidth)
                    {
                        return "Level2Part5.TXT";
                    }
                    break;
                case "Level2Part5.TXT":
                    if (location.X >= 299 * Global.TileWidth)
                    {
                        return "Level2Part6.TXT";
                    }
                    break;
                case "Level2Part6.TXT":
                    // Tile-based bounds, inclusive at both ends: X from 50 to 53 tile widths, on
                    // exactly row 94.
                    if (location.Y == 94 * Global.TileHeight && location.X >= 50 * Global.TileWidth && location.X <= 53 * Global.TileWidth)
                    {
                        return "Level2Secret.TXT";
                    }
                    break;
                case "Level2Secret.TXT":
                    if (location.Y == 16 * Global.TileHeight && location.X >= 14 * Global.TileWidth && location.X <= 17 * Global.TileWidth)
                    {
                        return "Level2ThroneRoom1.TXT";
                    }
                    break;
                // Two exits are tested in order. Reaching 25 tile widths on the right leads to the
                // populated stage. Otherwise, X strictly between 20 and 100 pixels with Y exactly
                // 256 pixels leads to Level3Part1. The Level3 throne room repeats this, leading to
                // Level4Part1.
                case "Level2ThroneRoom1.TXT":
                    if (location.X >= 25 * Global.TileWidth)
                    {
                        return "Level2Populated1.TXT";
                    }
                    else if (location.X > 20 && location.X < 100 && location.Y == 256)
                    {
                        return "Level3Part1.TXT";
                    }   
                    break;
                case "Level3ThroneRoom1.TXT":
                    if (location.X >= 25 * Global.TileWidth)
                    {
                        return "Level3Populated1.TXT";
                    }
                    else if (location.X > 20 && location.X < 100 && location.Y == 256)
                    {
                        return "Level4Part1.TXT";
                    }   
                    break;
              case "Level2Populated1.TXT":
                    // Any negative X, that is, walking off the left edge, goes back to the throne
                    // room. getPlayerPosition then places the player on the throne room's right
                    // side.
                    if (location.X < 0)
                {
                    return "Level2ThroneRoom1.TXT";
                }
                break;
                   case "Level3Populated1.TXT":
                    if (location.X < 0)
                {
                    return "Level3ThroneRoom1.TXT";
                }
                break;
                    #endregion 
                   #region Level3
                case "Level3Part1.TXT":
                    if (location.X >= 398 * Global.TileWidth)
                    {
                        return "Level3Part2.TXT";
                    }
                    break;
                case "Level3Part2.TXT":
                    if (location.X >= 89 * Global.TileWidth)
                    {
                        return "Level3Part3.TXT";
                    }
                    break; 
                case "Level3Part3.TXT":
                    if (location.X >= 398 * Global.TileWidth)
                    {
                        return "Level3Part4.TXT";
                    }
                    break;
                case "Level3Part4.TXT":
                    if (location.X >= 299 * Global.TileWidth)
                    {
                        return "Level3Part7.TXT";
                    }
                    break;
                case "Level3Part5.TXT":
                    if (location.X >= 149 * Global.TileWidth)
                    {
                        return "Level3Part7.TXT";
                    }
                    break;
                case "Level3Part7.TXT":
                    if (location.Y == 43 * Global.TileHeight && 
                        location.X >= 28 * Global.TileWidth && location.X <= 30 * Global.TileWidth)
                    {
                        return "Level3Secret.TXT";
                    }
                    break;
                case "Level3Secret.TXT":
                    if (location.Y == 16 * Global.TileHeight && location.X >= 14 * Global.TileWidth &&
                        location.X <= 17 * Global.TileWidth)
                    {
                        return "Level3ThroneRoom1.TXT";
                    }
                    break;
	              #endregion
                   #region Level4
                // Each Level4 exit below is a band three tile widths wide, inclusive at both ends,
                // on one exact row. Here that is row 7 with X from 44 to 47 tile widths.
                case "Level4Part1.TXT":
                    if (location.Y == 7 * Global.TileHeight && location.X >= 44 * Global.TileWidth &&
                        location.X <= 47 * Global.TileWidth)
                    {
                        return "Level4Part2.TXT";
                    }
                    break;
                case "Level4Part2.TXT":
                    if (location.Y == 8 * Global.TileHeight && location.X >= 22 * Global.TileWidth &&
                        location.X <= 25 * Global.TileWidth)
                    {
                        return "Level4Part3.TXT";
                    }
                    break;
                case "Level4Part3.TXT":
                    if (location.Y == 3 * Global.TileHeight && location.X >= 19 * Global.TileWidth &&
                               location.X <= 22 * Global.TileWidth)
                    {
                        return "Level4Part4.TXT";
                    }
                    break;
                case "Level4Part4.TXT":
                    if (location.Y == 31 * Global.TileHeight && location.X >= 40 * Global.TileWidth &&
                        location.X <= 43 * Global.TileWidth)
                    {
                        return "Level4Part5.TXT";
                    }
                    break;
                case "Level4Part5.TXT":
                    if (location.Y == 3 * Global.TileHeight && location.X >= 21 * Global.TileWidth &&
    location.X <= 24 * Global.TileWidth)
                    {
                        return "Level4Part6.TXT";
                    }
                    break;
                case "Level4Part7.TXT":
                    if (location.Y == 93 * Global.TileHeight && location.X >= 55 * Global.TileWidth &&
                        location.X <= 58 * Global.TileWidth)
                    {
                        // Returns a marker rather than a stage file. "EndTheGame" matches no name
                        // in getStageName, getCode or the other lookups here, so passing it to
                        // them only gives their no-match results.
                        return "EndTheGame";
                    }
                    break;
    #endregion
                // Stages with no case land here. The value is the same empty string a case returns
                // when its exit test fails.
                default:
                    return output;
            }
            // Reached through a case's break when the player is not at that stage's exit.
            return output;
        }
        #endregion
        #region getBounds
        /// <summary>
        /// Turns a tile column and row into the pixel rectangle covering that tile. For (3, 5) the
        /// rectangle sits at (3 * TileWidth, 5 * TileHeight) and is exactly one tile wide and high.
        /// Negative rows are accepted, which happens when getPlayerPosition subtracts 2 from row 0
        /// or 1.
        /// </summary>
        public static Microsoft.Xna.Framework.Rectangle GetBounds(int x, int y)
        {
            return new Microsoft.Xna.Framework.Rectangle(x * Global.TileWidth, y * Global.TileHeight,
                Global.TileWidth, Global.TileHeight);
        }
        #endregion
    }
}
