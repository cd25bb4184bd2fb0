/*
 * Abstract base for game states. Each state creates its own ContentManager rooted at "Content"
 * from the given service provider and keeps the callback it uses to request a state change.
 * Subclasses override the empty Update, Draw and Dispose methods and the two GSReceiver hooks,
 * which receive an int value and, in one overload, a popup flag.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Teleportationman
{
    abstract class GameState
    {
        protected IServiceProvider Service;
        protected ContentManager Content;
        protected GameStateManagement.GameStateHandler.StateEventHandler GSChange;

        public bool Loading = false;

        public Color BGColor
        {
            get { return _BGColor; }
            protected set { _BGColor = value; }
        }

        Color _BGColor = Color.Black;

        public GameState(IServiceProvider Service, GameStateManagement.GameStateHandler.StateEventHandler GSChange)
        {
            this.GSChange = GSChange;
            this.Service = Service;
            Content = new ContentManager(Service, "Content");
        }

        public virtual void GSReceiver(int value, bool Popup) { }
        public virtual void GSReceiver(int value) { }
        public virtual void Update(GameTime theGameTime) { }
        public virtual void Dispose() { }
        public virtual void Draw(SpriteBatch spritebatch) { }
    }
}
