using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;
using Xunit;

namespace GameStateManagement.Tests
{
    /// <summary>
    /// Boots the real game once, on a thread of its own that keeps its window and GL context,
    /// and runs each test's steps there. Needs a display (Xvfb) and ALSOFT_DRIVERS=null.
    /// </summary>
    public class GameHost : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;
        internal GameStateManagementGame Game;
        internal ScreenManager Manager;

        public GameHost()
        {
            thread = new Thread(delegate ()
            {
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.Start();
            Run(delegate
            {
                Game = new GameStateManagementGame();
                // Each test frame is exactly one fixed update, however late it runs: a slow frame
                // is not caught up with more updates, which would not see the test's keys.
                Game.MaxElapsedTime = Game.TargetElapsedTime;
                Manager = Game.Components.OfType<ScreenManager>().First();
                Game.RunOneFrame();
            });
        }

        /// <summary>
        /// Runs the steps on the game's thread and waits for them.
        /// </summary>
        internal void Run(Action steps)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(delegate
                {
                    try { steps(); }
                    catch (Exception e) { failure = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        internal void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        /// <summary>
        /// Steps frames for half a second of play and gives the highest the player got.
        /// </summary>
        internal float Highest(GameStateManagement.Gameplay.Player player)
        {
            float highest = player.Position.Y;
            for (int i = 0; i < 30; i++)
            {
                Game.RunOneFrame();
                highest = Math.Min(highest, player.Position.Y);
            }
            return highest;
        }

        internal GameScreen Top
        {
            get { return Manager.GetScreens().Last(); }
        }

        /// <summary>
        /// Steps frames until a screen of the type is on top and active.
        /// </summary>
        internal T WaitFor<T>() where T : GameScreen
        {
            for (int i = 0; i < 600; i++)
            {
                if (Top is T && Top.ScreenState == ScreenState.Active)
                    return (T)Top;
                Game.RunOneFrame();
            }
            throw new Exception(typeof(T).Name + " never came on top; top is " + Top.GetType().Name);
        }

        /// <summary>
        /// Hands the screen one frame of input with the keys newly pressed.
        /// </summary>
        internal static void Press(GameScreen screen, params Keys[] keys)
        {
            screen.HandleInput(Held(keys));
        }

        internal static InputState Held(params Keys[] keys)
        {
            InputState input = new InputState();
            input.CurrentKeyboardStates[0] = new KeyboardState(keys);
            return input;
        }

        internal static List<string> Entries(MenuScreen screen)
        {
            FieldInfo field = typeof(MenuScreen).GetField("menuEntries", BindingFlags.Instance | BindingFlags.NonPublic);
            return ((List<MenuEntry>)field.GetValue(screen)).Select(e => e.Text).ToList();
        }

        /// <summary>
        /// Selects the menu entry with the given text.
        /// </summary>
        internal static void Choose(MenuScreen screen, string text)
        {
            screen.SelectedEntry = Entries(screen).IndexOf(text);
            Press(screen, Keys.Enter);
        }

        /// <summary>
        /// Starts from a fresh title screen, as the game does at start-up.
        /// </summary>
        internal void ToTitle()
        {
            LoadingScreen.Load(Manager, false, null, new BackgroundScreen(), new MainMenuScreen());
            WaitFor<MainMenuScreen>();
        }

        public void Dispose()
        {
            Run(delegate { Game.Dispose(); });
            work.CompleteAdding();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameHost> { }
}
