/*
 * Moves a text message across the screen along the straight line from StartPos to EndPos, with its
 * X speed growing by Acceleration every second. When the message first passes TargetPos.X its
 * speed drops to zero, and it then speeds up again from rest until it passes EndPos.X and Done
 * becomes true. Only the X value of TargetPos is used, because the Y speed always comes from the
 * fixed slope k, so the path never bends toward the target's Y. The owner calls Update each frame
 * and Draw to render it, and can drop it once Done is true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Teleportationman.GameStateManagement;

namespace Teleportationman.Levels
{
    sealed class LevelMessage
    {
        public bool Done
        {
            get { return done; }
        }

        private Color color = Color.Black;

        Vector2 StartPos;
        Vector2 TargetPos;
        Vector2 EndPos;
        SpriteFont font;
        string Message = "A Message!";
        float Acceleration = 400f;
        /// <summary>
        /// The starting speed is 900 pixels per second along X, and Y follows from the slope.
        /// </summary>
        Vector2 Speed = new Vector2(900, 0);
        Vector2 Position;
        float k;
        bool Landed = false, done = false;
        float Scale = 1f;
        float RotationSpeed;
        float Rotation;
        SpriteEffects Seffect;

        public LevelMessage(string Message, ContentManager content)
        {
            this.Message = Message;
            LoadDefault(content);
        }

        public LevelMessage(string Message, float Acceleration, ContentManager content)
        {
            this.Message = Message;
            LoadDefault(content);
            this.Acceleration = Acceleration;
        }

        /// <summary>
        /// Uses the default black color, scale 1 and no rotation.
        /// </summary>
        public LevelMessage(string Message, string SpriteFont, Vector2 StartPos, Vector2 TargetPos, Vector2 EndPos, float Acceleration, ContentManager content)
        {
            font = content.Load<SpriteFont>(SpriteFont);
            this.Message = Message;
            this.StartPos = StartPos;
            this.TargetPos = TargetPos;
            this.EndPos = EndPos;
            this.Acceleration = Acceleration;

            Position = StartPos;
            // k is the slope of the start-to-end line. StartPos.X must differ from EndPos.X, or k
            // becomes infinite or NaN.
            k = (StartPos.Y - EndPos.Y) / (StartPos.X - EndPos.X);
        }

        public LevelMessage(string Message, string SpriteFont, Vector2 StartPos, Vector2 TargetPos, Vector2 EndPos, float Acceleration, ContentManager content,Color color, float Scale, float RotationSpeed, float Rotation, int effect)
        {
            // An effect of 1 flips horizontally and 2 flips vertically. Any other value keeps
            // SpriteEffects.None.
            if (effect == 1)
            {
                Seffect = SpriteEffects.FlipHorizontally;
            }
            if (effect == 2)
            {
                Seffect = SpriteEffects.FlipVertically;
            }
            this.Rotation = Rotation;
            this.RotationSpeed = RotationSpeed;
            this.Scale = Scale;
            this.color = color;
            font = content.Load<SpriteFont>(SpriteFont);
            this.Message = Message;
            this.StartPos = StartPos;
            this.TargetPos = TargetPos;
            this.EndPos = EndPos;
            this.Acceleration = Acceleration;

            Position = StartPos;
            k = (StartPos.Y - EndPos.Y) / (StartPos.X - EndPos.X);
        }

        /// <summary>
        /// Message must already be set before this runs, because its width places the start and end
        /// points.
        /// </summary>
        void LoadDefault(ContentManager content)
        {
            font = content.Load<SpriteFont>("Menu/CalibriBold");

            // The message starts one text width left of x 0 and ends one text width right of x
            // 1280, each at a random Y in [100, 700). For example, a 200-wide message from y 300
            // to y 500 runs from x -200 to x 1480, giving k = -200 / -1680 ≈ 0.119.
            StartPos = new Vector2(-font.MeasureString(Message).X, GSLevel.rand.Next(100, 700));
            TargetPos = new Vector2(640, GSLevel.rand.Next(100, 700));
            EndPos = new Vector2(1280 + font.MeasureString(Message).X, GSLevel.rand.Next(100, 700));

            Position = StartPos;
            k = (StartPos.Y - EndPos.Y) / (StartPos.X - EndPos.X);
        }

        public void Update(GameTime theTime)
        {
            // Only X is accelerated. Y is recomputed from X and k, so the position stays on the
            // line.
            Speed.X += Acceleration * (float)theTime.ElapsedGameTime.TotalSeconds;
            Speed.Y = Speed.X * k;

            Position += Speed * (float)theTime.ElapsedGameTime.TotalSeconds;

            // Landed makes this stop happen only once. The next frame accelerates again from zero.
            if (!Landed)
                if (Position.X > TargetPos.X)
                {
                    Speed = Vector2.Zero;
                    Landed = true;
                }

            if (RotationSpeed != 0)
            {
                Rotation += RotationSpeed * (float)theTime.ElapsedGameTime.TotalSeconds;
            }

            // Position keeps moving after Done is set, so the owner is the one that stops updating
            // it.
            if (Position.X> EndPos.X)
            {
                done = true;
            }

        }

        public void Draw(SpriteBatch sprite)
        {
            // The origin is the center of the text, so Position marks the message's center for
            // both rotation and scaling.
            sprite.DrawString(font, Message, Position, color, Rotation, font.MeasureString(Message) / 2, Scale, Seffect, 1f);
        }
    }
}
