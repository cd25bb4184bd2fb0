using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Teleportationman.GameMenu;
using Teleportationman.GameStateManagement;
using Teleportationman.Levels;
using Xunit;

namespace Teleportationman.Tests
{
    /// <summary>
    /// The one Game1 of the test process, run on a thread of its own (its GL context belongs to
    /// the thread that made it) in a fresh working folder, and driven frame by frame with keys.
    /// </summary>
    public sealed class GameDriver : IDisposable
    {
        readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        readonly Thread thread;
        internal Game1 Game;
        public bool ExitRequested;

        public GameDriver()
        {
            string folder = Path.Combine(Path.GetTempPath(), "teleportationman-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.Start();
            Run(() =>
            {
                Game = new Game1();
                Game.InactiveSleepTime = TimeSpan.Zero;
                Game.Exiting += (sender, args) => { ExitRequested = true; args.Cancel = true; };
                Game.RunOneFrame();
            });
        }

        /// <summary>
        /// Runs a test body on the game's thread, from the title menu with no checkpoints saved.
        /// </summary>
        public void Run(Action body)
        {
            ExceptionDispatchInfo error = null;
            using ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try { body(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                done.Set();
            });
            done.Wait();
            error?.Throw();
        }

        public void Dispose()
        {
            Run(() => Game.Dispose());
            work.CompleteAdding();
            thread.Join();
        }

        #region Driving

        static List<Keys> HeldKeys => (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        /// <summary>
        /// Holds the keys for the given number of frames, then lets go.
        /// </summary>
        public void Hold(int frames, params Keys[] keys)
        {
            HeldKeys.AddRange(keys);
            Frames(frames);
            foreach (Keys key in keys)
                HeldKeys.Remove(key);
        }

        /// <summary>
        /// Presses each key once, leaving the menus' 150 ms input delay to run out after each.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                Hold(1, key);
                Frames(12);
            }
        }

        /// <summary>
        /// Holds the keys until the condition is met, failing after the given number of frames.
        /// </summary>
        public void HoldUntil(Func<bool> condition, int frames, params Keys[] keys)
        {
            HeldKeys.AddRange(keys);
            try
            {
                for (int i = 0; i < frames && !condition(); i++)
                    Game.RunOneFrame();
                Assert.True(condition(), "condition not met within " + frames + " frames");
            }
            finally
            {
                foreach (Keys key in keys)
                    HeldKeys.Remove(key);
            }
        }

        #endregion

        #region Looking in

        internal GameStateManager Manager => (GameStateManager)Game.Components[0];
        internal GameState CurrentState => (GameState)Get(Manager, "CurrentState");
        internal static Menu CurrentMenu => (Menu)Get(typeof(GSMenu), "CurrentMenu");
        internal static List<string> Entries => (List<string>)Get(CurrentMenu, "Entries");
        internal static string FocusedEntry => Entries[(int)Get(CurrentMenu, "_FocusEntry")];
        internal static Level CurrentLevel => (Level)Get(typeof(GSLevel), "CurrentLevel");
        internal static Player1 Player => (Player1)Get(CurrentLevel, "player");
        internal bool InLevel => CurrentState is GSLevel && !GSMenu.Popup;

        /// <summary>
        /// Reads a field or property, private or inherited, of an object or (given a Type) a class.
        /// </summary>
        internal static object Get(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            object instance = target is Type ? null : target;
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, all);
                if (field != null)
                    return field.GetValue(instance);
                PropertyInfo property = type.GetProperty(name, all);
                if (property != null)
                    return property.GetValue(instance);
            }
            throw new MissingMemberException(name);
        }

        #endregion
    }

    [CollectionDefinition("Game")]
    public sealed class GameCollection : ICollectionFixture<GameDriver> { }
}
