/*
 * Runs the booted game from the title through its menus, sharing one GameHost and its static state
 * with the other tests in the "game" collection. StartedMenu brings up the title and presses
 * Enter. Play waits out the title slide, chooses PLAY GAME, pages through the opening and returns
 * the new GameplayScreen's private level. Tests that change static settings, such as
 * Guide.SimulateTrialMode or the jump binding, restore them in finally, because later tests read
 * them.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;
using GameStateManagement.LevelStorage;
using Xunit;

namespace GameStateManagement.Tests
{
    /// <summary>
    /// The start-up jobs, run through the booted game: title, menus, controls, password, the
    /// opening and play, pause.
    /// </summary>
    [Collection("game")]
    public class StartTests
    {
        readonly GameHost host;

        public StartTests(GameHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// GetField with these flags finds private fields declared on the object's own runtime
        /// type, not private fields of its base types.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Title, PUSH START, and the slide until the menu takes PLAY GAME.
        /// </summary>
        MainMenuScreen StartedMenu()
        {
            // ToTitle leaves the MainMenuScreen on top, showing only PUSH START.
            host.ToTitle();
            MainMenuScreen menu = (MainMenuScreen)host.Top;
            GameHost.Press(menu, Keys.Enter);
            return menu;
        }

        Level Play(MainMenuScreen menu)
        {
            // Eight hundred sixty frames let the title slide finish before PLAY GAME is chosen.
            host.Frames(860);
            GameHost.Choose(menu, "PLAY GAME");
            CutsceneScreen cutscene = host.WaitFor<CutsceneScreen>();
            // Eight presses of F page through the opening cutscene.
            for (int page = 0; page < 8; page++)
                GameHost.Press(cutscene, Keys.F);
            return Field<Level>(host.WaitFor<GameplayScreen>(), "level");
        }

        [Fact]
        public void StartUpReadsEveryStageFileAndTheFrameRectangles()
        {
            Assert.Equal(39 * 2, ScreenManager.stageDictionary.Count);
            int[,] first = ScreenManager.stageDictionary["Level1Update1.TXT"];
            // Values in a row's braces run along x; each closing brace moves down a row.
            Assert.Equal(4, first[1, 5]);
            Assert.Equal(0, first[1, 4]);
            // Frame rectangles are looked up by name. An unknown name gives Rectangle.Empty rather
            // than throwing.
            Assert.Equal(new Rectangle(0, 64, 128, 128), ScreenManager.getRectangle("Walk1"));
            Assert.Equal(64, ScreenManager.getRectangle("989").Width);
            Assert.Equal(Rectangle.Empty, ScreenManager.getRectangle("NoSuchFrame"));
        }

        [Fact]
        public void PushStartShowsTheMenuWithTheTitleMusicAndPasswordOnlyInFullMode()
        {
            host.Run(delegate
            {
                host.ToTitle();
                Assert.Equal(new[] { "PUSH START!!" }, GameHost.Entries((MainMenuScreen)host.Top));
                // The space between words has a width of its own on screen.
                Assert.True(host.Manager.Font.MeasureString("A B").X > host.Manager.Font.MeasureString("AB").X + 4);
                MainMenuScreen menu = StartedMenu();
                Assert.Equal(new[] { "PLAY GAME", "CREDITS", "CONTROLS", "EXIT" }, GameHost.Entries(menu));
                Assert.True(ScreenManager.audioManager.IsSoundActive("Main Title Theme"));

                // With trial mode off, PASSWORD joins the menu. Trial mode is restored in finally
                // so later tests see the default.
                Guide.SimulateTrialMode = false;
                try
                {
                    menu = StartedMenu();
                    Assert.Equal(new[] { "PLAY GAME", "CREDITS", "PASSWORD", "CONTROLS", "EXIT" }, GameHost.Entries(menu));
                }
                finally
                {
                    Guide.SimulateTrialMode = true;
                }
            });
        }

        [Fact]
        public void CreditsOpenAndBackReturns()
        {
            host.Run(delegate
            {
                MainMenuScreen menu = StartedMenu();
                GameHost.Choose(menu, "CREDITS");
                GameHost.Choose(host.WaitFor<CreditsMenuScreen>(), "BACK");
                // The same menu instance must be back on top.
                Assert.Same(menu, host.WaitFor<MainMenuScreen>());
            });
        }

        [Fact]
        public void ExitAsksAndCancelReturnsToTheMenu()
        {
            host.Run(delegate
            {
                MainMenuScreen menu = StartedMenu();
                GameHost.Choose(menu, "EXIT");
                // Escape cancels the exit question.
                GameHost.Press(host.WaitFor<MessageBoxScreen>(), Keys.Escape);
                Assert.Same(menu, host.WaitFor<MainMenuScreen>());
            });
        }

        [Fact]
        public void AReboundJumpKeyIsTheOneThePlayerJumpsWith()
        {
            host.Run(delegate
            {
                MainMenuScreen menu = StartedMenu();
                GameHost.Choose(menu, "CONTROLS");
                ControlsMenuScreen controls = host.WaitFor<ControlsMenuScreen>();
                // Choosing the entry makes the screen wait for a key.
                GameHost.Choose(controls, "Jump: Up");
                Assert.Contains("Jump: PRESS A KEY", GameHost.Entries(controls));
                // Waiting for a key leaves the binding as it was.
                Assert.Equal("Up", ControlsMenuScreen.jumpCurrentKey);
                // The key the screen captures from the keyboard.
                ControlsMenuScreen.jumpCurrentKey = "S";
                // The finally restores "Up" because ChainTests copies these fields into InputState
                // when play starts.
                try
                {
                    GameHost.Choose(controls, "Back");
                    Level level = Play(host.WaitFor<MainMenuScreen>());
                    host.Frames(30);
                    GameplayScreen play = (GameplayScreen)host.Top;
                    float floor = level.Player.Position.Y;

                    // Up no longer lifts the player: the highest point reached equals the standing
                    // Y.
                    GameHost.Press(play, Keys.Up);
                    Assert.Equal(floor, host.Highest(level.Player));
                    GameHost.Press(play, Keys.S);
                    // With S the player rises more than 32 px, since Y decreases upward.
                    Assert.True(host.Highest(level.Player) < floor - 32);
                }
                finally
                {
                    ControlsMenuScreen.jumpCurrentKey = "Up";
                }
            });
        }

        [Fact]
        public void PasswordFailsOnAWrongCodeAndStartsTheStageOfARightOne()
        {
            // Trial mode is off before the menu is built, so that PASSWORD is offered.
            Guide.SimulateTrialMode = false;
            try
            {
                host.Run(delegate
                {
                    MainMenuScreen menu = StartedMenu();
                    GameHost.Choose(menu, "PASSWORD");
                    PasswordScreen password = host.WaitFor<PasswordScreen>();
                    // A wrong code shows the failure message and stays on the screen.
                    foreach (string letter in new[] { "A", "B", "C", "D", "ENTER" })
                        GameHost.Choose(password, letter);
                    Assert.Equal("PASSWORD FAILED.", Field<string>(password, "message"));

                    // Four backspaces clear the wrong code before the right one is entered.
                    for (int i = 0; i < 4; i++)
                        GameHost.Choose(password, "BACKSPACE");
                    foreach (string letter in new[] { "T", "H", "I", "S", "ENTER" })
                        GameHost.Choose(password, letter);
                    Level level = Field<Level>(host.WaitFor<GameplayScreen>(), "level");
                    Assert.Equal("Level1Tower.TXT", level.StageName);
                });
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }

        [Fact]
        public void PlayGameRunsTheOpeningThenThePlayerStandsWalksAndJumpsOnTheFirstStage()
        {
            host.Run(delegate
            {
                Level level = Play(StartedMenu());
                GameplayScreen play = (GameplayScreen)host.Top;
                Assert.Equal("Level1Update1.TXT", level.StageName);
                host.Frames(60);
                // After 60 frames, the player's bottom rests at 5 × 64 = 320 with three hearts.
                Assert.Equal(5 * 64, level.Player.BoundingRectangle.Bottom);
                Assert.Equal(3, level.Player.NumberOfHearts);

                float start = level.Player.Position.X;
                // Right is held for 30 frames, fed as a fresh held state each frame, and must move
                // the player more than one tile.
                for (int i = 0; i < 30; i++)
                {
                    play.HandleInput(GameHost.Held(Keys.Right));
                    host.Frames(1);
                }
                Assert.True(level.Player.Position.X > start + 64);

                GameHost.Press(play, Keys.Up);
                // The jump's peak must rise above 320 − 128 − 32 = 160.
                Assert.True(host.Highest(level.Player) < 5 * 64 - 128 - 32);
            });
        }

        [Fact]
        public void PauseShowsThePasswordAndQuitAsksThenReturnsToTheTitle()
        {
            host.Run(delegate
            {
                Level level = Play(StartedMenu());
                GameHost.Press(host.Top, Keys.Escape);
                PauseMenuScreen pause = host.WaitFor<PauseMenuScreen>();
                // The pause menu shows the current stage's password.
                Assert.Equal("HOME", Field<string>(pause, "password"));
                Assert.Equal(new[] { "RESUME GAME", "RETRY STAGE", "QUIT GAME" }, GameHost.Entries(pause));
                // The darkened stage shows through the pause image.
                host.Manager.Draw(new GameTime());
                Color[] screen = new Color[Global.screenWidth * Global.screenHeight];
                host.Game.GraphicsDevice.GetBackBufferData(screen);
                Assert.True(screen.Where((pixel, i) => i % Global.screenWidth < 700).Distinct().Count() > 1);

                // Quitting asks first; Enter accepts and the title follows.
                GameHost.Choose(pause, "QUIT GAME");
                GameHost.Press(host.WaitFor<MessageBoxScreen>(), Keys.Enter);
                host.WaitFor<MainMenuScreen>();
            });
        }
    }
}
