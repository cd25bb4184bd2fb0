/*
 * Runs the level game state: it holds three levels in a fixed order, keeps one of them as the
 * current level, and passes update and draw calls to it. Levels report back through two delegates
 * made in the constructor. ChangeLevel switches or disposes levels and clears checkpoint folders,
 * and MEPHandle turns death and escape requests into menu changes through GSChange. Code that only
 * swaps CurrentLevel relies on the next Update to load the new level's content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using System.IO;
using Teleportationman.GameStateManagement;
using Teleportationman.Levels;

namespace Teleportationman
{
    sealed class GSLevel : GameState
    {
        /// <summary>
        /// A single static instance; DeathMenu also draws its random message layout from it.
        /// </summary>
        public static readonly Random rand = new Random();

        /// <summary>
        /// Milliseconds that InputBuffer must reach between two accepted Escape presses; at 16 ms a
        /// frame, that takes 10 frames (160 ms).
        /// </summary>
        const int InputCD = 150;
        int InputBuffer;

        /// <summary>
        /// Static, so all GSLevel instances share it, and each constructor resets it to the first
        /// level.
        /// </summary>
        static Level CurrentLevel;
        static string theCurrentLevel { get { return CurrentLevel.ToString(); } }

        List<Level> LevelList = new List<Level>();

        GameStateHandler.LevelEventHandler lEventHandler;
        GameStateHandler.MenuEventPopupHandler MEPHandler;
        #region Constructors

        /// <summary>
        /// The Level argument is not read. Each level's index is LevelList.Count taken before its
        /// Add, giving 0, 1 and 2 in list order.
        /// </summary>
        public GSLevel(IServiceProvider Service, int Level, GameStateHandler.StateEventHandler GSChange)
            : base(Service, GSChange)
        {
            lEventHandler = ChangeLevel;
            MEPHandler = MEPHandle;

            LevelList.Add(new firstLevel(this.Service, lEventHandler, MEPHandler, LevelList.Count));
            LevelList.Add(new SpaceLevel1(this.Service, lEventHandler, MEPHandler, LevelList.Count));
            LevelList.Add(new SpaceLevel2(this.Service, lEventHandler, MEPHandler, LevelList.Count));
            CurrentLevel = LevelList[0];
            Dispose();
        }

        #endregion

        #region Handlers

        /// <summary>
        /// The two flags are checked separately, so args with both set send the death menu change
        /// and then the popup change.
        /// </summary>
        private void MEPHandle(object o, MenuEventPopArgs MEPargs)
        {
            if (MEPargs.Death)
                GSChange(this, new GameStateEventArgs(true, (int)MenuState.DeathMenu));
            if (MEPargs.Escape)
                GSChange(this, new GameStateEventArgs(true, (int)MenuState.MenuPopup));
        }
        private void ChangeLevel(object o, LevelEventArgs lArgs)
        {
            // The loading flag is forwarded on its own. The cases after it exclude each other:
            // DeleteCPs comes before ChangeGS, and a level switch is the fallback.
            if (lArgs.ChangingLoading)
                GSChange(this, new GameStateEventArgs(lArgs.Loading));
            if (lArgs.DeleteCPs)
            {
                foreach (string s in Directory.GetDirectories("CheckPoints"))
                    if (s != "CheckPoints/" + lArgs.LevelName)
                        Directory.Delete(s, true);
            }
            else if (lArgs.ChangeGS)
                GSChange(this, new GameStateEventArgs((int)MenuState.Active, lArgs.Value));
            else
            {
                // The old level is disposed before the switch. The new level is not loaded here;
                // Update loads it when it sees LoadedContent unset.
                CurrentLevel.Dispose();
                // This uses the list position, so on the last of the three levels IndexOf plus one
                // equals Count and the indexer throws ArgumentOutOfRangeException.
                if (lArgs.NextLevel)
                    CurrentLevel = LevelList[LevelList.IndexOf(CurrentLevel) + 1];
                else
                    CurrentLevel = LevelList[lArgs.Value];
            }
        }

        #endregion

        #region Dispose

        public override void Dispose()
        {
            foreach (Level l in LevelList)
                if (l.LoadedContent)
                    l.Dispose();
        }

        #endregion

        #region Receivers

        /// <summary>
        /// Only swaps the current level by list index; nothing is disposed or loaded here.
        /// </summary>
        public override void GSReceiver(int value)
        {
            CurrentLevel = LevelList[value];
        }
        public void LoadLatestCheckPoint()
        {
            // Searches from the last level backward for the first folder that contains checkpoint
            // files. The number of files is used as the index of the newest checkpoint. A missing
            // folder moves the search on to the previous level; other errors are not swallowed.
            for (int i = LevelList.Count - 1; i > -1; i--)
                try
                {
                    string[] CPList = Directory.GetFiles("CheckPoints/" + LevelList[i].theLevelName);
                    if (CPList.Length > 0)
                    {
                        // If the folder found belongs to an earlier level than the current one,
                        // the current level is kept and only its content is reloaded, with no
                        // checkpoint restored.
                        if (i < LevelList.IndexOf(CurrentLevel))
                            CurrentLevel.LoadContent(Service);
                        else
                        {
                            CurrentLevel = LevelList[i];
                            CurrentLevel.LoadContent(Service);
                            // The file count is the checkpoint number, so a folder holding two
                            // files loads checkpoint 2.
                            CurrentLevel.Load(CPList.Length);
                        }
                        // Stops at the latest level that has files; if no folder has any, nothing
                        // changes.
                        break;
                    }
                }
                catch (DirectoryNotFoundException)
                {

                }
        }
        public void LoadCheckPoint(int Level, int CP)
        {
            CurrentLevel = LevelList[Level];
            CurrentLevel.LoadContent(Service);
            CurrentLevel.Load(CP);
        }

        #endregion

        #region Updating/Input

        public override void Update(GameTime theGameTime)
        {
            // Counts up only until the cooldown is reached, so the buffer does not keep growing.
            if (InputBuffer < InputCD)
                InputBuffer += theGameTime.ElapsedGameTime.Milliseconds;

            // While LoadingScreen.Loading is set, the else branch calls LoadContent again on every
            // frame and skips Update.
            if (CurrentLevel.LoadedContent && !LoadingScreen.Loading)
                CurrentLevel.Update(theGameTime);
            else
            {
                CurrentLevel.LoadContent(Service);
                if (!LoadingScreen.Loading)
                    CurrentLevel.Update(theGameTime);
            }

            #region PauseMenu

            if (Keyboard.GetState().IsKeyDown(Keys.Escape) && InputBuffer >= InputCD && !GSMenu.Popup)
            {
                InputBuffer = 0;
                // Sends the pause request through MEPHandle, the same handler the levels use,
                // instead of calling GSChange directly.
                MEPHandler(this, new MenuEventPopArgs(false, true));
            }
            #endregion
        }

        #endregion

        #region Drawing

        public override void Draw(SpriteBatch spritebatch)
        {
            BGColor = CurrentLevel.BGColor;
            if (CurrentLevel.LoadedContent)
                CurrentLevel.Draw(spritebatch);
        }

        #endregion
    }
}
