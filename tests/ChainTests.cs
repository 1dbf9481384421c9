using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using GameStateManagement.Gameplay;
using GameStateManagement.LevelStorage;
using Xunit;

namespace GameStateManagement.Tests
{
    /// <summary>
    /// The stage jobs, run through the booted game: stages loading, exits, doors, a boss's
    /// defeat, a secret room, death and retry, and the ending.
    /// </summary>
    [Collection("game")]
    public class ChainTests
    {
        readonly GameHost host;
        GameplayScreen play;
        Level level;
        readonly InputState input = new InputState();

        public ChainTests(GameHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Starts play on a stage as the password screen does, with the default keys.
        /// </summary>
        void Play(string stage)
        {
            foreach (FieldInfo binding in typeof(ControlsMenuScreen).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                FieldInfo key = typeof(InputState).GetField(binding.Name, BindingFlags.Static | BindingFlags.Public);
                key.SetValue(null, Enum.Parse(typeof(Keys), (string)binding.GetValue(null)));
            }
            GameplayScreen.firstStage = stage;
            LoadingScreen.Load(host.Manager, true, PlayerIndex.One, new GameplayScreen());
            play = host.WaitFor<GameplayScreen>();
            level = (Level)typeof(GameplayScreen).GetField("level", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(play);
        }

        /// <summary>
        /// Holds the keys, frame by frame, until the stage changes, the condition holds, or the
        /// frames run out; true when it stopped early.
        /// </summary>
        bool Hold(int frames, Func<bool> until, params Keys[] keys)
        {
            string stage = level.StageName;
            for (int i = 0; i < frames && host.Top == play; i++)
            {
                input.LastKeyboardStates[0] = input.CurrentKeyboardStates[0];
                input.CurrentKeyboardStates[0] = new KeyboardState(keys);
                play.HandleInput(input);
                host.Frames(1);
                if (level.StageName != stage || (until != null && until()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Starts Level4Part7 and talks to the god until Boss4 appears.
        /// </summary>
        Boss4 MeetBoss4()
        {
            Play("Level4Part7.TXT");
            Assert.True(Hold(300, () => level.Player.Talker != null, Keys.Right));
            Func<Boss4> boss = () => (Boss4)Array.Find(level.enemies, e => e is Boss4);
            for (int i = 0; i < 40 && boss() == null; i++)
            {
                Hold(1, null, Keys.F);
                Hold(1, null);
            }
            Assert.True(Hold(600, () => boss() != null));
            return boss();
        }

        [Fact]
        public void EveryStageLoadsWithThePlayerOnSolidGroundAtItsSpawn()
        {
            host.Run(delegate
            {
                Play("Level1Update1.TXT");
                foreach (string stage in RuleTests.Stages)
                {
                    level.Player.Position = LevelTransitionManager.getPlayerPosition("", stage);
                    level.setStage(stage);
                    Hold(60, null);
                    float standing = level.Player.Position.Y;
                    Hold(10, null);
                    Assert.True(host.Top == play && level.Player.NumberOfHearts == 3, stage);
                    Assert.Equal(standing, level.Player.Position.Y);
                    Assert.Equal(0, level.Player.BoundingRectangle.Bottom % 64);
                }
            });
        }

        [Fact]
        public void WalkingOffTheEdgeOfAStageEntersTheNext()
        {
            host.Run(delegate
            {
                Play("Level1ThroneRoom1.TXT");
                Assert.True(Hold(600, null, Keys.Right));
                Assert.Equal("Level1Populated1.TXT", level.StageName);
                Assert.Equal(LevelTransitionManager.getPlayerPosition("Level1ThroneRoom1.TXT", "Level1Populated1.TXT"), level.Player.Position);
            });
        }

        [Fact]
        public void UpAtADoorEntersItsStage()
        {
            host.Run(delegate
            {
                Play("Level2ThroneRoom1.TXT");
                Hold(300, null, Keys.Left);
                Assert.Equal("Level2ThroneRoom1.TXT", level.StageName);
                Assert.True(Hold(60, null, Keys.Up));
                Assert.Equal("Level3Part1.TXT", level.StageName);
            });
        }

        [Fact]
        public void TheSecretRoomDoorOpensOnlyAfterTheTalkersSecondPage()
        {
            host.Run(delegate
            {
                Play("Level2Secret.TXT");
                Hold(30, null);
                Assert.False(Hold(30, null, Keys.Up));

                Assert.True(Hold(300, () => level.Player.Talker != null, Keys.Right));
                Hold(2, null, Keys.F);
                Assert.True(level.Player.Talking);
                for (int page = 1; page <= 2; page++)
                {
                    Hold(2, null);
                    Hold(2, null, Keys.F);
                }
                Assert.Equal(2, level.Player.CurrentDialogueIndex);
                Hold(2, null);
                Hold(2, null, Keys.F);
                Assert.False(level.Player.Talking);
                Hold(300, null, Keys.Left);
                Assert.True(Hold(60, null, Keys.Up));
                Assert.Equal("Level2ThroneRoom1.TXT", level.StageName);
            });
        }

        [Fact]
        public void ABeatenBossOpensItsDoor()
        {
            host.Run(delegate
            {
                Play("Level3Part7.TXT");
                Hold(30, null);
                Assert.False(level.tiles[29, 43].IsDoor);
                Boss3 boss = (Boss3)Array.Find(level.enemies, e => e is Boss3);
                boss.BossState = Boss3.State.Dead;
                Hold(2, null);
                Assert.True(level.tiles[29, 43].IsDoor);
                Assert.True(Hold(900, null, Keys.Right) || Hold(60, null, Keys.Up));
                Assert.Equal("Level3Secret.TXT", level.StageName);
            });
        }

        [Fact]
        public void Boss4sFootFollowsThePlayerSlamsDownAndRisesAgain()
        {
            host.Run(delegate
            {
                Boss4 boss = MeetBoss4();
                // What a Drill's first hit does: the boss moves off and sends its foot.
                boss.BossState = Boss4.State.Respond_to_Damage1;
                Hold(2, null);
                Enemy foot = Array.Find(level.enemies, e => e != null && e.enemyType == EnemyType.Foot);
                Hold(600, () => level.Player.Position.X >= 33 * 64, Keys.Right);

                Assert.True(Hold(900, () => foot.enemyState == EnemyState.Prepping_For_Attack));
                Assert.InRange(foot.Position.X - level.Player.Position.X, -5, 5);
                Hold(40, null, Keys.Left);
                Assert.True(Hold(300, () => foot.enemyState == EnemyState.Moving_Up));
                Assert.True(Hold(300, () => foot.enemyState == EnemyState.Moving_Left_and_Right));
                Assert.Equal(Boss4.State.Waiting2, boss.BossState);
            });
        }

        [Fact]
        public void FallingOutOffersThePauseMenuAndRetryRestartsWithThreeHearts()
        {
            host.Run(delegate
            {
                Play("Level2Part1.TXT");
                Vector2 spawn = level.Player.Position;
                Hold(600, null, Keys.Right);
                PauseMenuScreen menu = host.WaitFor<PauseMenuScreen>();
                Assert.True(level.Player.NumberOfHearts <= 0);

                GameHost.Choose(menu, "RETRY STAGE");
                Assert.Same(play, host.WaitFor<GameplayScreen>());
                Assert.Equal("Level2Part1.TXT", level.StageName);
                Assert.Equal(3, level.Player.NumberOfHearts);
                Assert.Equal(spawn, level.Player.Position);
            });
        }

        [Fact]
        public void TheLastDoorEndsTheGameWithTheEndingThenTheTitle()
        {
            host.Run(delegate
            {
                Boss4 boss = MeetBoss4();
                // Past the blocks, where the exit door appears.
                level.Player.Position = new Vector2(54 * 64, 93 * 64);
                Hold(120, () => level.Player.Position.X >= 56 * 64, Keys.Right);
                Assert.False(Hold(60, null, Keys.Up));
                Assert.Equal("Level4Part7.TXT", level.StageName);

                // The state Boss4's code passes through when it is beaten.
                boss.BossState = Boss4.State.SkullShooting;
                Hold(2, null);
                Assert.True(Hold(60, null, Keys.Up));
                CutsceneScreen2 ending = host.WaitFor<CutsceneScreen2>();
                for (int page = 0; page < 20 && host.Top == ending; page++)
                {
                    GameHost.Press(ending, Keys.F);
                    host.Frames(1);
                }
                host.WaitFor<MainMenuScreen>();
            });
        }
    }
}
