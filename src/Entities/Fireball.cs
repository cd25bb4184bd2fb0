/*
 * A single projectile that moves in a straight line at Velocity while looping a 5-frame strip. It
 * flies until Impact switches it to a 7-frame explosion, or until it leaves a window around the
 * camera; Done then tells the owning weapon to drop it. The shoot and explosion sounds are static,
 * so all fireballs share them. Each constructor loads a sound when it is missing or disposed.
 * Update advances the animation, moves the ball and re-centres its hitbox, and Draw chooses a
 * strip by state and draws it relative to Camera.Position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Teleportationman.Entities
{
    sealed class Fireball
    {
        /// <summary>
        /// state starts as Flying, because that is the first enum member and fields begin at their
        /// default.
        /// </summary>
        enum State { Flying, Exploding }
        /// <summary>
        /// The number of milliseconds each flying frame and each explosion frame is shown.
        /// </summary>
        const int FlyingCD = 150;
        const int ExploCD = 20;
        int FlyingBuffer;
        int ExploBuffer;
        int CurrentFrame;
        State state;
        /// <summary>
        /// Effect of the texture on the drawing
        /// </summary>
        SpriteEffects fEffect;
        float Rotation;
        /// <summary>
        /// Positon of the Flyball, needed for collision detection
        /// </summary>
        Vector2 Position;
        /// <summary>
        /// needed the Velocity for Collision Detection
        /// </summary>
        public Vector2 theVelocity
        {
            get { return Velocity; }
            set { Velocity = value; }
        }
        Vector2 Velocity;

        Texture2D ball, explosion;

        Rectangle _Hitbox;
        public Rectangle Hitbox { get { return _Hitbox; } }

        /// <summary>
        /// Shared by every instance, so a sound loaded by one fireball is reused by later ones.
        /// </summary>
        static SoundEffect SoundShoot, SoundExplo;

        public Fireball(Vector2 Position, Vector2 Velocity, ContentManager Content, float Rotation)
        {
            this.Position = Position;
            this.Velocity = Velocity;
            this.Rotation = Rotation;

            ball = Content.Load<Texture2D>("Player/Graphics/Fireball/FlyingAni");
            explosion = Content.Load<Texture2D>("Player/Graphics/Fireball/ExploAni");
            // On the first construction both fields are null, so reading IsDisposed throws a
            // NullReferenceException and the catch loads both sounds. Later constructions reload
            // only a sound that has been disposed.
            try
            {
                if (SoundShoot.IsDisposed)
                {
                    SoundShoot = Content.Load<SoundEffect>("Player/Sound/Shoot");
                }
                if (SoundExplo.IsDisposed)
                {
                    SoundExplo = Content.Load<SoundEffect>("Player/Sound/ShotExplo");
                }
            }
            catch
            {
                SoundShoot = Content.Load<SoundEffect>("Player/Sound/Shoot");
                SoundExplo = Content.Load<SoundEffect>("Player/Sound/ShotExplo");
            }
            // The hitbox takes one frame of the 5-frame flying strip and is centred on the ball's
            // position, as the ball is drawn.
            _Hitbox = new Rectangle((int)Position.X - ball.Width / 10, (int)Position.Y - ball.Height / 2, ball.Width / 5, ball.Height);
            SoundShoot.Play();
        }
        /// <summary>
        /// Same setup as the first constructor, except that the shoot sound plays only when Sound
        /// is true. BombGun passes false so that its 40 balls spawn silently.
        /// </summary>
        public Fireball(Vector2 Position, Vector2 Velocity, ContentManager Content, float Rotation, bool Sound)
        {
            this.Position = Position;
            this.Velocity = Velocity;
            this.Rotation = Rotation;

            ball = Content.Load<Texture2D>("Player/Graphics/Fireball/FlyingAni");
            explosion = Content.Load<Texture2D>("Player/Graphics/Fireball/ExploAni");
            try
            {
                if (SoundShoot.IsDisposed)
                {
                    SoundShoot = Content.Load<SoundEffect>("Player/Sound/Shoot");
                }
                if (SoundExplo.IsDisposed)
                {
                    SoundExplo = Content.Load<SoundEffect>("Player/Sound/ShotExplo");
                }
            }
            catch
            {
                SoundShoot = Content.Load<SoundEffect>("Player/Sound/Shoot");
                SoundExplo = Content.Load<SoundEffect>("Player/Sound/ShotExplo");
            }
            if (Sound)
            {
                SoundShoot.Play();
            }
            _Hitbox = new Rectangle((int)Position.X - ball.Width / 10, (int)Position.Y - ball.Height / 2, ball.Width / 5, ball.Height);
        }
        bool done;
        public bool Done { get { return done; } }
        /// <summary>
        /// Runs the flying branch or the exploding branch depending on state. Because Impact sets
        /// the state between updates, the ball stops moving as soon as it explodes.
        /// </summary>
        public void Update(GameTime time)
        {
            if (state == State.Flying)
            {
                if (FlyingBuffer < FlyingCD)
                {
                    FlyingBuffer += time.ElapsedGameTime.Milliseconds;
                }
                else
                {
                    // Loops frames 0 to 4. An update that advances the frame does not add that
                    // update's time to the buffer.
                    if (CurrentFrame != 4)
                    {
                        CurrentFrame++;
                    }
                    else
                    {
                        CurrentFrame = 0;
                    }
                    FlyingBuffer = 0;
                }
                Position += Velocity * (float)time.ElapsedGameTime.TotalSeconds;
                // Rotation follows the slope of the velocity. For (800, 200) the tangent is 0.25,
                // and atan(-4) + π/2 gives about 0.245, which equals atan(0.25). A tangent of zero
                // or NaN (from zero velocity) matches neither branch and keeps the earlier
                // rotation. A zero X velocity gives an infinite tangent, resulting in ±π/2.
                float Tangent = Velocity.Y / Velocity.X;
                if (Tangent < 0)
                {
                    Rotation = (float)Math.Atan(Tangent);
                }
                else if (Tangent > 0)
                {
                    Rotation = (float)Math.Atan(-1f / Tangent) + (float)(Math.PI / 2);
                }
                // Keeps the size set in the constructor and re-centres the box on Position by
                // reading the earlier box's width and height.
                _Hitbox = new Rectangle((int)Position.X - Hitbox.Width / 2, (int)Position.Y - Hitbox.Height / 2, Hitbox.Width, Hitbox.Height);
                Vector2 RelativePos = Position - Camera.Position;
                // The fireball finishes once its camera-relative position leaves X -300 to 1580 or
                // Y -400 to 1100, a window wider than the 1280 by 720 back buffer. At relative X
                // 1600, the clamp returns 1580, which differs from 1600, so done becomes true.
                if (MathHelper.Clamp(RelativePos.X, -300, 1580) != RelativePos.X || MathHelper.Clamp(RelativePos.Y, -400, 1100) != RelativePos.Y)
                {
                    done = true;
                }
            }
            if (state == State.Exploding)
            {
                if (ExploBuffer < ExploCD)
                {
                    ExploBuffer += time.ElapsedGameTime.Milliseconds;
                }
                else
                {
                    // The explosion plays frames up to 6, one every 20 ms, and then finishes.
                    if (CurrentFrame != 6)
                    {
                        CurrentFrame++;
                    }
                    else
                    { done = true; }
                    ExploBuffer = 0;
                }
            }
            // Runs in both states. A rightward velocity mirrors the sprite horizontally, and an X
            // velocity of zero counts as unmirrored.
            if (Velocity.X > 0)
            {
                fEffect = SpriteEffects.FlipHorizontally;
            }
            else { fEffect = SpriteEffects.None; }
        }
        /// <summary>
        /// Starts the explosion from its first frame and clears the hitbox so the ball cannot hit
        /// again.
        /// </summary>
        public void Impact()
        {
            SoundExplo.Play();
            state = State.Exploding;
            CurrentFrame = 0;
            _Hitbox = Rectangle.Empty;
        }
        /// <summary>
        /// A frame's width is the texture width divided by 5 when flying or 7 when exploding, and
        /// CurrentFrame selects the column. The explosion is drawn at six times its size, centred
        /// on the position where the ball stopped.
        /// </summary>
        public void Draw(SpriteBatch sprite)
        {
            Texture2D texture;
            int TotalPicturesW = 0;
            float Scale = 1;
            if (state == State.Flying)
            {
                texture = ball;
                TotalPicturesW = 5;
            }
            else
            {
                texture = explosion;
                TotalPicturesW = 7;
                Scale = 6;
            }
            sprite.Draw(texture, Position - Camera.Position,
                new Rectangle(texture.Width / TotalPicturesW * CurrentFrame, 0, texture.Width / TotalPicturesW, texture.Height),
                Color.White, Rotation, new Vector2(texture.Width / TotalPicturesW / 2, texture.Height / 2), Scale, fEffect, 0f);
        }
    }
}
