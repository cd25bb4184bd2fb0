/*
 * Moves a decorative cloud across the screen: it drifts left while its vertical speed swings up
 * and down, and once past X -700 it respawns beyond the right edge with a new size and speed.
 * Every random choice comes from the shared GSLevel.rand, and the scale sizes the sprite and
 * speeds it up.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
namespace Teleportationman.Entities
{
    sealed class Cloud
    {
        Texture2D texture;
        Vector2 Position;
        float _Scale;
        public float Scale { get { return _Scale; } }
        Vector2 Speed = new Vector2(0, 0);
        float DirectionY = -1f;
        float MaxSpeedX = 15f;
        float AccelerationY = 0.5f;
        float MaxYMovement = 1.8f; 

        public Cloud(ContentManager theContentManager)
        {
            // The first X spans -700 to 1779, so clouds are already spread across the 1280-wide
            // view, unlike respawns, which enter from the right.
            Position = new Vector2(GSLevel.rand.Next(-700, 1780), GSLevel.rand.Next(-200, 450));
            // rand.Next(1, 3) returns 1 or 2, picking one of two cloud textures.
            texture = theContentManager.Load<Texture2D>("Environment/Clouds/bana1cloud" + GSLevel.rand.Next(1, 3).ToString());
            RandomScaleSpeed();
        }

        /// <summary>
        /// AccelerationY and MaxYMovement are set from their starting values and the new scale, so
        /// they don't compound over respawns. Clouds always drift left.
        /// </summary>
        void RandomScaleSpeed()
        {
            this._Scale = GSLevel.rand.Next(4, 20) / 10f;
            AccelerationY = 0.5f * this._Scale;
            MaxYMovement = 1.8f * this._Scale;
            Speed.X = -GSLevel.rand.Next(4, (int)MaxSpeedX) * this._Scale;
            // The int casts truncate the bounds: at scale 0.4 both become 0, and Next(0, 0)
            // returns 0, so small clouds start with no vertical speed.
            Speed.Y = GSLevel.rand.Next((int)AccelerationY, (int)MaxYMovement) * this._Scale;
        }

        public void Update(float elapsed)
        {
            if(Position.X < -700)
            {
                Position = new Vector2(1280+GSLevel.rand.Next(0, 500), GSLevel.rand.Next(-200, 450));
                RandomScaleSpeed();
            }
            // DirectionY flips the vertical acceleration here. Horizontal speed isn't affected.
            if (MathHelper.Clamp(Speed.Y, -MaxYMovement, MaxYMovement) != Speed.Y)
            {
                DirectionY = DirectionY * -1;
            }
            Speed.Y += DirectionY * AccelerationY * elapsed;
            // Scale is applied a second time here, so a cloud at scale 1.5 with Speed.X -15 moves
            // 22.5 px per second.
            Position += new Vector2(Speed.X * elapsed * this._Scale, Speed.Y * elapsed * this._Scale);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // No camera offset is subtracted, so clouds stay fixed to the screen, not the level.
            spriteBatch.Draw(texture, Position, new Rectangle(0, 0, texture.Width, texture.Height), Color.White, 0, Vector2.Zero, this._Scale, SpriteEffects.None, 0);
        }
    }
}
