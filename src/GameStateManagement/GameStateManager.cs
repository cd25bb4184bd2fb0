/*
 * Owns the menu and level states and switches between them when either raises ChangeGS, disposing
 * the outgoing state first. Update and Draw forward to the current state; while the menu popup is
 * open, only the menu updates and it is drawn over the current state. During a loading change a
 * background thread draws the loading screen with the static BGTime and BGSprite, which Update and
 * Draw keep refreshing, and Draw stays idle so the two threads don't both use the sprite batch.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using System.Threading;
using Microsoft.Xna.Framework.Content;

namespace Teleportationman.GameStateManagement
{
    /// <summary>
    /// The main game state manager. Controls the creation, etc. of game states.
    /// </summary>
    sealed class GameStateManager : DrawableGameComponent
    {
        #region Fields
        /// <summary>
        /// Index 0 holds the menu and index 1 the level; ChangeGS and the popup code reach them by
        /// these fixed positions.
        /// </summary>
        List<GameState> gameStates = new List<GameState>();

        // Background loader
        private ContentManager content;
        /// <summary>
        /// Made anew in ChangeGS for each loading phase; StartLoader and StopLoader act on the
        /// thread made last.
        /// </summary>
        Thread BGLoader;

        // Current game state
        GameState CurrentState;

        // Time
        static GameTime BGTime;

        // Sprite object
        SpriteBatch sprite;
        static SpriteBatch BGSprite;
        IServiceProvider theService;
        #endregion

        public GameStateManager(Game1 theGame, IServiceProvider Service) : base(theGame)
        {
            content = new ContentManager(Service, "Content");
            MediaPlayer.Stop();
            theService = Service;
            // Creates all game states

            gameStates.Add(new GSMenu(Service, new GameStateHandler.StateEventHandler(ChangeGS)));
            gameStates.Add(new GSLevel(Service, 0, new GameStateHandler.StateEventHandler(ChangeGS)));
            
            CurrentState = gameStates[0];
        }

        public void StartLoader()
        {
            // Starts the loader only if it isn't running, and needs a thread already made by a
            // loading change in ChangeGS.
            if (!BGLoader.IsAlive) BGLoader.Start();

        }
        public void StopLoader()
        {
            BGLoader.Abort();
        }
        void Loading()
        {
            // Spins with no wait until LoadingScreen.Done clears the flag. BGTime is the last time
            // stored by Update, and BGSprite is set only in Draw, so Draw must have run once
            // before loading starts.
            while (LoadingScreen.Loading)
            {
                LoadingScreen.Update(BGTime);
                this.GraphicsDevice.Clear(Color.Blue);
                BGSprite.Begin();
                LoadingScreen.Draw(BGSprite);
                BGSprite.End();
            }
        }
        private void ChangeGS(object o, GameStateEventArgs GSargs)
        {
            
            // No return follows, so the branches below still run in the same call.
            if (GSargs.Quit == true)
            {
                Game.Exit();
            }
            if (GSargs.LoadingChange == true)
            {
                if (GSargs.Loading == true)
                {
                    LoadingScreen.Start();
                    
                    BGLoader = new Thread(Loading);
                    BGLoader.Priority = ThreadPriority.AboveNormal;
                    BGLoader.IsBackground = true;
                    
                    BGLoader.Start();
                }
                else
                {
                    LoadingScreen.Done();
                    // Waits for the loader thread to finish its last frame, so the shared sprite
                    // batch is ended before the main thread draws again.
                    BGLoader.Join();
                }
                
            }
            // A popup leaves the current state in place and only tells the menu which popup to
            // show.
            if (GSargs.Popup == true)
            {
                gameStates[0].GSReceiver(GSargs.PopMenu, true);
            }
            else if (GSargs.LoadLatestCheckPoint == true)
            {
                // The outgoing state is disposed before switching, even when the level state was
                // already current.
                CurrentState.Dispose();
                CurrentState = gameStates[1];
                (CurrentState as GSLevel).LoadLatestCheckPoint();
            }
            else if (GSargs.CP != 0)
            {
                CurrentState.Dispose();
                CurrentState = gameStates[1];
                (CurrentState as GSLevel).LoadCheckPoint(GSargs.Value, GSargs.CP);
            }
            else
            {
                CurrentState.Dispose();
                // GSargs.State indexes gameStates directly, so it must be 0 or 1.
                CurrentState = gameStates[GSargs.State];
                CurrentState.GSReceiver(GSargs.Value);
            }
        }
        public override void Update(GameTime theGameTime)
        {
            BGTime = theGameTime;
            // While the popup is open, the current state isn't updated, which pauses it under the
            // menu.
            if (!GSMenu.Popup)
                CurrentState.Update(theGameTime);
            else
            {
                gameStates[0].Update(theGameTime);
            }
            base.Update(theGameTime);
        }

        
        public override void Draw(GameTime theGameTime)
        {
            // While the loader thread runs, it owns the device and the sprite batch, so this
            // thread draws nothing.
            if (!LoadingScreen.Loading)
            {
                GraphicsDevice.Clear(CurrentState.BGColor);

                sprite = (Game as Game1).SpriteBatch;
                BGSprite = (Game as Game1).SpriteBatch;
                sprite.Begin();
                CurrentState.Draw(sprite);
                if (GSMenu.Popup)
                {
                   gameStates[0].Draw(sprite);
                }
                sprite.End();
            }


            base.Draw(theGameTime);
        }
    }
}
