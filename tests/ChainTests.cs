/*
 * Drives the booted game through whole stage scenarios, sharing one GameHost fixture with the
 * other tests in the "game" collection. Play copies the key bindings and starts a GameplayScreen
 * on a chosen stage, then reads its private level by reflection. Hold feeds held keys into that
 * screen one frame at a time and stops early on a stage change, a met condition, or another screen
 * covering play. MeetBoss4 builds on both. The fields play, level and input are set by Play and
 * used by the helpers, so every test calls Play, directly or through MeetBoss4, before calling
 * Hold.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using GameStateManagement.Gameplay;
using GameStateManagement.GraphicsProcessing;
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
        /// <summary>
        /// Injected by xUnit through the constructor; Run, Frames, WaitFor and Top step the game
        /// and report which screen is on top.
        /// </summary>
        readonly GameHost host;
        GameplayScreen play;
        Level level;
        /// <summary>
        /// One InputState is kept for every Hold call, so the previous frame's keys stay in
        /// LastKeyboardStates across calls and a press is only new on its first frame.
        /// </summary>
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
            // Each public static string field of ControlsMenuScreen holds a key name. It is parsed
            // to Keys and written to InputState's static field of the same name, so play uses
            // whatever the controls menu fields currently hold.
            foreach (FieldInfo binding in typeof(ControlsMenuScreen).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                // GetField gives null when InputState has no field of that name, so every public
                // static field of ControlsMenuScreen needs a matching InputState field.
                FieldInfo key = typeof(InputState).GetField(binding.Name, BindingFlags.Static | BindingFlags.Public);
                key.SetValue(null, Enum.Parse(typeof(Keys), (string)binding.GetValue(null)));
            }
            // Static, and read when the new screen loads, so it must be set before
            // LoadingScreen.Load. It stays set for later tests.
            GameplayScreen.firstStage = stage;
            LoadingScreen.Load(host.Manager, true, PlayerIndex.One, new GameplayScreen());
            play = host.WaitFor<GameplayScreen>();
            // The same Level object is kept across stage changes (setStage changes StageName in
            // place), so later checks read through this reference.
            level = (Level)typeof(GameplayScreen).GetField("level", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(play);
        }

        /// <summary>
        /// Holds the keys, frame by frame, until the stage changes, the condition holds, or the
        /// frames run out; true when it stopped early.
        /// </summary>
        bool Hold(int frames, Func<bool> until, params Keys[] keys)
        {
            // Remembered so that a change of stage, even one not asked for, ends the hold.
            string stage = level.StageName;
            // Stops when another screen such as the pause menu or the ending covers play. In that
            // case the method falls through and returns false.
            for (int i = 0; i < frames && host.Top == play; i++)
            {
                // Shifting current into last means a key held across two Hold calls counts as one
                // press. This is why callers put a keyless frame between presses of F.
                input.LastKeyboardStates[0] = input.CurrentKeyboardStates[0];
                input.CurrentKeyboardStates[0] = new KeyboardState(keys);
                // Input goes in before the frame runs, so that frame's update sees the keys.
                play.HandleInput(input);
                host.Frames(1);
                // Checked after the frame, so a condition that is already true still costs one
                // frame before it ends the hold.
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
            // Walks right for up to 300 frames until the player has a Talker.
            Play("Level4Part7.TXT");
            Assert.True(Hold(300, () => level.Player.Talker != null, Keys.Right));
            Func<Boss4> boss = () => (Boss4)Array.Find(level.enemies, e => e is Boss4);
            // Each round is one frame with F down and one with nothing, so every F is a new press.
            // Up to 40 rounds page through the talk until a Boss4 is in the enemy array.
            for (int i = 0; i < 40 && boss() == null; i++)
            {
                Hold(1, null, Keys.F);
                Hold(1, null);
            }
            // The boss may still arrive after the last page, so this waits up to 600 more frames.
            Assert.True(Hold(600, () => boss() != null));
            return boss();
        }

        [Fact]
        public void EveryStageLoadsWithThePlayerOnSolidGroundAtItsSpawn()
        {
            host.Run(delegate
            {
                Play("Level1Update1.TXT");
                // The player is placed at the spawn for arriving from no stage before setStage, so
                // each stage starts where a fresh entry would put it.
                foreach (string stage in RuleTests.Stages)
                {
                    level.Player.Position = LevelTransitionManager.getPlayerPosition("", stage);
                    level.setStage(stage);
                    // After 60 frames to settle, the next 10 frames must not move the player
                    // vertically. The bottom must also sit on a multiple of 64, which is a tile
                    // edge.
                    Hold(60, null);
                    float standing = level.Player.Position.Y;
                    Hold(10, null);
                    // The stage name is the assertion message, so a failure names the stage that
                    // failed.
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
                // Hold only returns true here through a stage change, since there is no condition.
                Assert.True(Hold(600, null, Keys.Right));
                Assert.Equal("Level1Populated1.TXT", level.StageName);
                // The player must arrive at the entrance for coming from Level1ThroneRoom1, not at
                // the stage's default spawn.
                Assert.Equal(LevelTransitionManager.getPlayerPosition("Level1ThroneRoom1.TXT", "Level1Populated1.TXT"), level.Player.Position);
            });
        }

        [Fact]
        public void UpAtADoorEntersItsStage()
        {
            host.Run(delegate
            {
                Play("Level2ThroneRoom1.TXT");
                // The walk to the door must not change the stage by itself.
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
                // Thirty frames let the player settle. Holding Up for 30 frames before any talk
                // must leave the stage unchanged.
                Hold(30, null);
                Assert.False(Hold(30, null, Keys.Up));

                Assert.True(Hold(300, () => level.Player.Talker != null, Keys.Right));
                // Pressing F beside the Talker starts the dialogue.
                Hold(2, null, Keys.F);
                Assert.True(level.Player.Talking);
                // Each page is a keyless frame, then F, so the press counts as new. Two pages
                // bring the index to 2.
                for (int page = 1; page <= 2; page++)
                {
                    Hold(2, null);
                    Hold(2, null, Keys.F);
                }
                Assert.Equal(2, level.Player.CurrentDialogueIndex);
                // One more press ends the dialogue, and only then does Up at the door lead out.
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
                // The door tile is absent while the boss lives.
                Assert.False(level.tiles[29, 43].IsDoor);
                Boss3 boss = (Boss3)Array.Find(level.enemies, e => e is Boss3);
                // Setting the state directly stands for the boss's defeat. The door appears within
                // two frames.
                boss.BossState = Boss3.State.Dead;
                Hold(2, null);
                Assert.True(level.tiles[29, 43].IsDoor);
                // The door is put in once, not again every frame.
                Entity door = level.tiles[29, 43];
                Hold(10, null);
                Assert.Same(door, level.tiles[29, 43]);
                // If walking right already changes the stage, || skips the Up hold. Otherwise Up
                // is held where the walk stopped.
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
                // The foot exists two frames after the damage state is set.
                Enemy foot = Array.Find(level.enemies, e => e != null && e.enemyType == EnemyType.Foot);
                // Walks right until the player's X reaches 33 × 64 = 2112.
                Hold(600, () => level.Player.Position.X >= 33 * 64, Keys.Right);

                // When the foot starts preparing, its X must be within 5 of the player's X, so it
                // has tracked the player.
                Assert.True(Hold(900, () => foot.enemyState == EnemyState.Prepping_For_Attack));
                Assert.InRange(foot.Position.X - level.Player.Position.X, -5, 5);
                Hold(40, null, Keys.Left);
                // The foot must go up again and return to side-to-side motion, and the boss must
                // then be in Waiting2.
                Assert.True(Hold(300, () => foot.enemyState == EnemyState.Moving_Up));
                Assert.True(Hold(300, () => foot.enemyState == EnemyState.Moving_Left_and_Right));
                Assert.Equal(Boss4.State.Waiting2, boss.BossState);

                // A Drill thrown at the boss in the foot phase leaves the fight where it is.
                Enemy drill = level.entityFactory.getAvailableEnemy(boss.Position / 64, "160", level);
                drill.enemyState = EnemyState.Thrown;
                boss.OnCollision(drill);
                Hold(2, null);
                Assert.Equal(Boss4.State.Waiting2, boss.BossState);
                // Exactly one foot must remain, so the hit must not send a second one.
                Assert.Single(level.enemies, e => e != null && e.enemyType == EnemyType.Foot);
            });
        }

        [Fact]
        public void PooledEnemiesComeScaledFadedAndPushedOutOnTheShallowSide()
        {
            host.Run(delegate
            {
                Play("Level1Update1.TXT");
                EntityFactory factory = level.entityFactory;
                // The search for a free enemy wraps past the end of the pool.
                Enemy last = factory.EnemyArray()[factory.EnemyArray().Count - 1];
                last.Visible = true;
                factory.NextEnemySlot = factory.EnemyArray().Count - 1;
                Assert.NotNull(factory.getAvailableEnemy());

                Enemy block = factory.getAvailableEnemy(new Vector2(2, 2), "551", level);
                Assert.Equal(96, block.BoundingRectangle.Height);

                Enemy box = factory.getAvailableEnemy(new Vector2(2, 2), "663", level);
                // The ceiling's bottom is box.Top + 12, so it overlaps the box by 12 px. Resolving
                // Y first pushes the box down 12 px, until its top meets the ceiling's bottom.
                Rectangle ceiling = new Rectangle(box.BoundingRectangle.Left - 30, box.BoundingRectangle.Top - 28, 200, 40);
                RectangleExtensions.resolveCollisionYFirst(ceiling, box);
                Assert.Equal(ceiling.Bottom, box.BoundingRectangle.Top);
                int left = box.BoundingRectangle.Left;
                // The floor overlaps the box's bottom by only 4 px but spans it widely. The
                // shallow side is vertical, so the box rises 4 px and its Left must not change.
                Rectangle floor = new Rectangle(0, box.BoundingRectangle.Bottom - 4, 400, 64);
                floor.resolveCollision(box);
                Assert.Equal(new Point(left, floor.Top), new Point(box.BoundingRectangle.Left, box.BoundingRectangle.Bottom));

                box.Color = new Color(200, 100, 50, 255);
                // One update with a fade of -55 takes alpha from 255 to 200 and leaves red, green
                // and blue unchanged.
                box.FadeAmount = -55;
                box.UpdateFadeAmount(16);
                Assert.Equal(new Color(200, 100, 50, 200), box.Color);
                Animation walk = AnimationFactory.getAnimation("Walk");
                // A multiplier of 0.5 halves elapsed time, so 16 ms advances the first frame by 8
                // ms.
                walk.AnimationMultiplier = 0.5f;
                walk.Update(16);
                Assert.Equal(8, walk.FrameList[0].CurrentMilliseconds);
            });
        }

        [Fact]
        public void WaterFromASpawnIsMarkedThenBlocked()
        {
            host.Run(delegate
            {
                Play("Level1Update1.TXT");
                // Both tiles are converted first, because messWithWaterTiles acts on tiles around
                // the spawned enemy at (5, 3).
                level.convertTile(4, 3, "302");
                level.convertTile(5, 3, "302");
                level.messWithWaterTiles(level.entityFactory.getAvailableEnemy(new Vector2(5, 3), "305", level));
                Assert.Equal(2, level.trackerArray[4, 3]);
                // Blocking around (5, 3) must clear the water at (4, 3) and reset its tracker to
                // 0.
                level.blockSurroundingEntities(5, 3);
                Assert.False(level.tiles[4, 3].IsWater);
                Assert.Equal(0, level.trackerArray[4, 3]);
            });
        }

        [Fact]
        public void FallingOutOffersThePauseMenuAndRetryRestartsWithThreeHearts()
        {
            host.Run(delegate
            {
                Play("Level2Part1.TXT");
                // The spawn is recorded so the retry can be checked against it.
                Vector2 spawn = level.Player.Position;
                // Walking right falls out of the stage. Hold stops when the pause menu covers
                // play.
                Hold(600, null, Keys.Right);
                PauseMenuScreen menu = host.WaitFor<PauseMenuScreen>();
                Assert.True(level.Player.NumberOfHearts <= 0);

                GameHost.Choose(menu, "RETRY STAGE");
                // Retry must bring back the same GameplayScreen instance, not a new one.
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
                // Before the boss is beaten, Up at the exit must do nothing.
                Assert.False(Hold(60, null, Keys.Up));
                Assert.Equal("Level4Part7.TXT", level.StageName);

                // The state Boss4's code passes through when it is beaten.
                boss.BossState = Boss4.State.SkullShooting;
                Hold(2, null);
                // A true result means the stage name changed within 60 frames.
                Assert.True(Hold(60, null, Keys.Up));
                CutsceneScreen2 ending = host.WaitFor<CutsceneScreen2>();
                // Up to 20 presses of F page through the ending, stopping once it leaves the top.
                // The title must follow.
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
