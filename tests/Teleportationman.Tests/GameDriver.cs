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
        readonly string folder = Path.Combine(Path.GetTempPath(), "teleportationman-" + Guid.NewGuid());
        internal Game1 Game;
        public bool ExitRequested;

        public GameDriver()
        {
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.Start();
            OnGameThread(() =>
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
        public void Run(Action body) => OnGameThread(() =>
        {
            ToTitle();
            body();
        });

        void OnGameThread(Action action)
        {
            ExceptionDispatchInfo error = null;
            using ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try { action(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                done.Set();
            });
            done.Wait();
            error?.Throw();
        }

        public void Dispose()
        {
            OnGameThread(() => Game.Dispose());
            work.CompleteAdding();
            thread.Join();
            Directory.Delete(folder, true);
        }

        #region Driving

        void ToTitle()
        {
            ExitToTitle();
            CurrentMenu.FocusEntry = 0;
            ExitRequested = false;
            if (Directory.Exists("CheckPoints"))
                Directory.Delete("CheckPoints", true);
        }

        /// <summary>
        /// Leaves whatever is open the way a player would: Escape, or "Exit to Menu" in a popup.
        /// </summary>
        public void ExitToTitle()
        {
            for (int i = 0; i < 10 && !(CurrentState is GSMenu && !GSMenu.Popup && CurrentMenu is TitleMenu); i++)
            {
                if (InLevel)
                    Press(Keys.Escape);
                else if (CurrentMenu is EscapeMenu || CurrentMenu is DeathMenu)
                    Press(Keys.Down, Keys.Enter);
                else
                    Press(Keys.Escape);
            }
            Assert.IsType<TitleMenu>(CurrentMenu);
        }

        /// <summary>
        /// Play, the level's entry (0 Level One, 1 Level Two, 2 Level Three), then the entry of its
        /// checkpoint menu (0 Beginning, N checkpoint N).
        /// </summary>
        public void StartLevel(int level, int checkPoint = 0)
        {
            Press(Keys.Enter);
            for (int i = 0; i <= level; i++)
                Press(Keys.Down);
            Press(Keys.Enter);
            for (int i = 0; i < checkPoint; i++)
                Press(Keys.Down);
            Press(Keys.Enter);
            Assert.True(InLevel && CurrentLevel.LoadedContent);
        }

        /// <summary>
        /// Writes CheckPoints/level/0N.xml in the form Level.Save writes it; mobs are type names
        /// from Teleportationman.Mobs with their positions.
        /// </summary>
        public static void WriteCheckPoint(string level, int number, float x, float y, int hp = 5, (string type, float x, float y)[] mobs = null, params int[] usedScripts)
        {
            Directory.CreateDirectory("CheckPoints/" + level);
            string xml = "<CheckPoint><Teleportationman.Player1><Position X=\"" + x + "\" Y=\"" + y + "\" /><HP Amount=\"" + hp + "\" /></Teleportationman.Player1><Mobs>";
            foreach ((string type, float mx, float my) in mobs ?? new (string, float, float)[0])
                xml += "<Teleportationman.Mobs." + type + "><Position X=\"" + mx + "\" Y=\"" + my + "\" /></Teleportationman.Mobs." + type + ">";
            xml += "</Mobs><ScriptsUsed>";
            foreach (int script in usedScripts)
                xml += "<Script Index=\"" + script + "\" />";
            File.WriteAllText("CheckPoints/" + level + "/0" + number + ".xml", xml + "</ScriptsUsed></CheckPoint>");
        }

        static List<Keys> HeldKeys => (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        int frame;

        /// <summary>
        /// Runs frames of exactly one 1/60 s update each, however long the last one took to draw;
        /// only every fourth frame is drawn, since drawing is slow without a graphics card.
        /// </summary>
        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Game.ResetElapsedTime();
                if (++frame % 4 != 0)
                    Game.SuppressDraw();
                Game.RunOneFrame();
            }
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
        /// Presses each key once, after the menus' 150 ms input delay has run out, and lets the
        /// game take it in.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                Frames(10);
                Hold(1, key);
                Frames(2);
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
                    Frames(1);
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
        internal static List<Mobs.Mob> MobList => Teleportationman.Mobs.Mob.MobList;
        internal static List<string> Messages => ((List<LevelMessage>)Get(CurrentLevel, "Messages")).ConvertAll(m => (string)Get(m, "Message"));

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
