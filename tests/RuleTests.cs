/*
 * Checks, without booting the game, the rules that the chain and start-up tests depend on: the
 * password and exit tables and spawn positions in LevelTransitionManager, GameScreen transition
 * timing, InputState clearing and stick reading, Global.TendToZero, MessageBoxScreen's events, and
 * Guide's default trial mode. Frames are built by hand as GameTime values with a chosen elapsed
 * time, and input as single-frame keyboard states. Stages is shared with ChainTests, which loads
 * each listed stage in turn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;
using GameStateManagement.LevelStorage;
using Xunit;

namespace GameStateManagement.Tests
{
    /// <summary>
    /// Rules the jobs rest on that need no window: the stage tables, the screens' transitions and
    /// the message box.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Thirty-eight stage names in play order by level. ChainTests checks that every one of
        /// them loads with a standing spawn.
        /// </summary>
        internal static readonly string[] Stages =
        {
            "Level1Update1.TXT", "Level1Tower.TXT", "Level1Outside.TXT", "Level1TowerTop.TXT",
            "Level1TowerTopSecret.TXT", "Level1OutsideShaking.TXT", "Level1TowerShaking.TXT",
            "Level1TowerBottom.TXT", "Level1TowerBottom2.TXT", "Level1BottomBossRoom.TXT",
            "Level1TowerTopSecret2.TXT", "Level1Populated1.TXT", "Level1ThroneRoom1.TXT",
            "Level2Part1.TXT", "Level2Part2.TXT", "Level2Part3.TXT", "Level2Part4.TXT", "Level2Part5.TXT",
            "Level2Part6.TXT", "Level2Secret.TXT", "Level2ThroneRoom1.TXT", "Level2Populated1.TXT",
            "Level3Part1.TXT", "Level3Part2.TXT", "Level3Part3.TXT", "Level3Part4.TXT", "Level3Part5.TXT",
            "Level3Part7.TXT", "Level3Secret.TXT", "Level3ThroneRoom1.TXT", "Level3Populated1.TXT",
            "Level4Part1.TXT", "Level4Part2.TXT", "Level4Part3.TXT", "Level4Part4.TXT", "Level4Part5.TXT",
            "Level4Part6.TXT", "Level4Part7.TXT"
        };

        [Fact]
        public void PasswordCodesAndStagesMapBothWays()
        {
            // Stages with an empty code are skipped. The other 37 must each have a four-character
            // code that maps back to the same stage.
            int withCode = 0;
            foreach (string stage in Stages)
            {
                string code = LevelTransitionManager.getCode(stage);
                if (code == "")
                    continue;
                withCode++;
                Assert.Equal(4, code.Length);
                Assert.Equal(stage, LevelTransitionManager.getStageName(code));
            }
            Assert.Equal(37, withCode);
            // Unknown inputs in either direction give an empty string rather than throwing.
            Assert.Equal("", LevelTransitionManager.getStageName("home"));
            Assert.Equal("", LevelTransitionManager.getCode("EndTheGame"));
        }

        [Fact]
        public void StageExitsFireOnlyInsideTheirWindow()
        {
            // A door row needs Y exactly on the row and X strictly inside the window.
            Assert.Equal("Level1Tower.TXT", LevelTransitionManager.getNextStage(new Vector2(11650, 512), "Level1Update1.TXT"));
            // Fifty pixels left of the working X, and off the same row, no exit fires.
            Assert.Equal("", LevelTransitionManager.getNextStage(new Vector2(11600, 512), "Level1Update1.TXT"));
            Assert.Equal("", LevelTransitionManager.getNextStage(new Vector2(11650, 513), "Level1Update1.TXT"));
            // A town exit needs only the column; the way back needs X below zero.
            Assert.Equal("Level1Populated1.TXT", LevelTransitionManager.getNextStage(new Vector2(1600, 0), "Level1ThroneRoom1.TXT"));
            Assert.Equal("Level2ThroneRoom1.TXT", LevelTransitionManager.getNextStage(new Vector2(-1, 300), "Level2Populated1.TXT"));
            // X of exactly 0 is not below zero, so no exit fires.
            Assert.Equal("", LevelTransitionManager.getNextStage(new Vector2(0, 300), "Level2Populated1.TXT"));
            Assert.Equal("EndTheGame", LevelTransitionManager.getNextStage(new Vector2(56 * 64, 93 * 64), "Level4Part7.TXT"));
            // The same cell on a stage with no table gives no exit.
            Assert.Equal("", LevelTransitionManager.getNextStage(new Vector2(56 * 64, 93 * 64), "layerTest1.TXT"));
        }

        [Fact]
        public void SpawnIsTheBottomCentreOfTheTileTwoRowsUp()
        {
            // Worked example: X = 9 × 64 + 32 = 608 and Y = 95 × 64 = 6080.
            Assert.Equal(new Vector2(9 * 64 + 32, 95 * 64), LevelTransitionManager.getPlayerPosition("", "Level1Tower.TXT"));
            // The throne rooms have a second entrance from their towns.
            Assert.Equal(new Vector2(4 * 64 + 32, 4 * 64), LevelTransitionManager.getPlayerPosition("", "Level2ThroneRoom1.TXT"));
            // From the town, the player arrives at (1504, 448) instead of the default entrance.
            Assert.Equal(new Vector2(23 * 64 + 32, 7 * 64), LevelTransitionManager.getPlayerPosition("Level2Populated1.TXT", "Level2ThroneRoom1.TXT"));
            // The level-3 town starts where the other towns do.
            Assert.Equal(LevelTransitionManager.getPlayerPosition("", "Level2Populated1.TXT"), LevelTransitionManager.getPlayerPosition("Level3ThroneRoom1.TXT", "Level3Populated1.TXT"));
        }

        [Fact]
        public void ClearedInputHoldsNoPressAndTheStickIsPlayerOnes()
        {
            InputState input = GameHost.Held(Keys.Enter);
            // The stick is set only on index 0, so LeftStickX must read player one's pad.
            input.CurrentGamePadStates[0] = new GamePadState(new GamePadThumbSticks(new Vector2(-1, 0), Vector2.Zero),
                new GamePadTriggers(), new GamePadButtons(), new GamePadDPad());
            Assert.True(input.LeftStickX() < -0.5f);
            PlayerIndex player;
            // After clearing, the held Enter must no longer count as a new press.
            input.clearInputs();
            Assert.False(input.IsNewKeyPress(Keys.Enter, null, out player));
        }

        [Fact]
        public void TendToZeroNeverCrossesZero()
        {
            // Stepping 0.3 toward zero by 0.5 would pass zero, so the result is clamped to 0. For
            // ±2 the result is ±1.5.
            Assert.Equal(0f, Global.TendToZero(0.3f, 0.5f));
            Assert.Equal(-1.5f, Global.TendToZero(-2f, 0.5f));
            Assert.Equal(1.5f, Global.TendToZero(2f, 0.5f));
        }

        /// <summary>
        /// Half a second each way makes 250 ms the midpoint of a transition.
        /// </summary>
        class TestScreen : GameScreen
        {
            public TestScreen()
            {
                TransitionOnTime = TimeSpan.FromSeconds(0.5);
                TransitionOffTime = TimeSpan.FromSeconds(0.5);
            }
        }

        /// <summary>
        /// Only the elapsed time matters to Update here; the total time stays zero.
        /// </summary>
        static GameTime Frame(int ms)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(ms));
        }

        [Fact]
        public void ScreenTransitionsOnThenOffWhenCoveredOrExiting()
        {
            TestScreen screen = new TestScreen();
            screen.Update(Frame(250), false, false);
            Assert.Equal(ScreenState.TransitionOn, screen.ScreenState);
            Assert.True(screen.IsActive);
            // At the midpoint the alpha is about 255 / 2 = 127.5, so the range allows either
            // rounding.
            Assert.InRange(screen.TransitionAlpha, 126, 128);
            // The further 300 ms runs past the end, which finishes the transition at full alpha.
            screen.Update(Frame(300), false, false);
            Assert.Equal(ScreenState.Active, screen.ScreenState);
            Assert.Equal(255, screen.TransitionAlpha);

            // Without focus the screen is not active; covered, it transitions off to hidden.
            screen.Update(Frame(16), true, false);
            Assert.False(screen.IsActive);
            // Covered for 250 ms, the screen is transitioning off. A further 300 ms finishes it to
            // Hidden.
            screen.Update(Frame(250), false, true);
            Assert.Equal(ScreenState.TransitionOff, screen.ScreenState);
            screen.Update(Frame(300), false, true);
            Assert.Equal(ScreenState.Hidden, screen.ScreenState);

            // Six hundred uncovered ms bring it fully back on before ExitScreen. After that, 100
            // ms leaves it transitioning off and not active.
            screen.Update(Frame(600), false, false);
            screen.ExitScreen();
            Assert.True(screen.IsExiting);
            screen.Update(Frame(100), false, false);
            Assert.Equal(ScreenState.TransitionOff, screen.ScreenState);
            Assert.False(screen.IsActive);
        }

        /// <summary>
        /// Only the current state is set. The empty last state makes the key a new press.
        /// </summary>
        static InputState Pressed(Keys key)
        {
            InputState input = new InputState();
            input.CurrentKeyboardStates[0] = new KeyboardState(key);
            return input;
        }

        [Fact]
        public void MessageBoxAcceptsOnSelectAndCancelsOnCancel()
        {
            int accepted = 0, cancelled = 0;
            MessageBoxScreen box = new MessageBoxScreen("ARE YOU SURE YOU WANT TO EXIT?");
            box.Accepted += delegate { accepted++; };
            box.Cancelled += delegate { cancelled++; };
            // As a popup, the box sits over the screen beneath it rather than replacing it.
            Assert.True(box.IsPopup);

            box.HandleInput(Pressed(Keys.Enter));
            Assert.Equal(1, accepted);
            Assert.True(box.IsExiting);

            box = new MessageBoxScreen("ARE YOU SURE YOU WANT TO QUIT?");
            box.Accepted += delegate { accepted++; };
            box.Cancelled += delegate { cancelled++; };
            // A new box listens to the same counters. Escape must raise only Cancelled, leaving
            // accepted at 1 from the first box.
            box.HandleInput(Pressed(Keys.Escape));
            Assert.Equal(1, cancelled);
            Assert.Equal(1, accepted);
            Assert.True(box.IsExiting);
        }

        [Fact]
        public void TheStandInAnswersTrial()
        {
            // Other tests switch trial mode off inside a try and back on in finally, relying on
            // this default.
            Assert.True(Guide.IsTrialMode);
        }
    }
}
