/*
 * Plays a horizontal sprite strip at a fixed world position, advancing one frame every AniCD
 * milliseconds and raising Done once the frame index passes the last frame. Each constructor loads
 * the texture and splits its width evenly into NumberTextures frames; the longer overloads also
 * set the mirror flag, tint, scale and rotation. Update must run every frame for the animation to
 * advance. Draw renders the current frame relative to Camera.Position and, when twice is set, also
 * draws a vertically flipped copy below it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Teleportationman.Entities
{
    class EffectAni
    {
        /// <summary>
        /// AniBuffer collects elapsed milliseconds, and AniCD is how long each frame is shown.
        /// </summary>
        protected int AniBuffer, AniCD;
        protected Texture2D texture;
        protected Vector2 Position;
        protected int CurrentAni;
        protected string asset;
        protected int NumberTextures;
        protected float Rotation;

        /// <summary>
        /// Integer division drops any remainder, so a 500 pixel strip split into 6 frames gives 83
        /// pixel frames.
        /// </summary>
        int SingleTexSize;
        protected bool done;
        protected Color color = Color.White;
        protected float Scale = 1;
        /// <summary>
        /// Defaults to true, so the five-argument constructor draws the mirrored copy as well.
        /// </summary>
        protected bool twice = true;
        public bool Done{get{return done;}}

        public EffectAni(ContentManager content, Vector2 Position, string asset, int NumberTextures, int AniCD)
        {
            texture = content.Load<Texture2D>(asset);
            this.Position = Position;
            this.asset = asset;
            this.NumberTextures = NumberTextures;
            this.AniCD = AniCD;
            SingleTexSize = texture.Width / NumberTextures;
        }
        public EffectAni(ContentManager content, Vector2 Position, string asset, int NumberTextures, int AniCD,
            bool twice, Color color, float Scale)
        { 
        texture = content.Load<Texture2D>(asset);
        this.Position = Position;
        this.asset = asset;
        this.NumberTextures = NumberTextures;
        this.AniCD = AniCD;
        this.twice = twice;
        this.color = color;
        this.Scale = Scale;
        SingleTexSize = texture.Width / NumberTextures;
        }
        public EffectAni(ContentManager content, Vector2 Position, string asset, int NumberTextures, int AniCD,
            bool twice, Color color, float Scale, float Rotation)
        { 
        texture = content.Load<Texture2D>(asset);
        this.Position = Position;
        this.asset = asset;
        this.NumberTextures = NumberTextures;
        this.AniCD = AniCD;
        this.twice = twice;
        this.color = color;
        this.Scale = Scale;
        this.Rotation = Rotation;
        SingleTexSize = texture.Width / NumberTextures;
        }

        /// <summary>
        /// The buffer grows until it reaches AniCD; the frame then advances and the buffer resets
        /// to 0, discarding any overflow. With AniCD 20 and 16 ms updates, the buffer reads 16 and
        /// then 32, so the frame advances every second update. An AniCD of 0 advances the frame on
        /// every call. Once set, done is never cleared.
        /// </summary>
        public virtual void Update(GameTime time)
        {
            if (AniBuffer < AniCD)
            {
                AniBuffer += time.ElapsedGameTime.Milliseconds;
            }
            if (AniBuffer >= AniCD)
            {
                CurrentAni++;
                AniBuffer = 0;
            }
            if (CurrentAni == NumberTextures)
            { done = true; }
        }

        /// <summary>
        /// The origin is the centre of a frame, so Position is where the frame's centre lands. The
        /// mirrored copy is unrotated, flipped vertically, and has its bottom-centre origin placed
        /// one texture height below Position.
        /// </summary>
        public virtual void Draw(SpriteBatch sprite)
        {
            sprite.Draw(texture, Position - Camera.Position,
                new Rectangle(CurrentAni * SingleTexSize, 0, SingleTexSize, texture.Height), color, Rotation, new Vector2(texture.Width / NumberTextures / 2, texture.Height / 2), Scale, SpriteEffects.None, 0f);
            if (twice)
            {
                sprite.Draw(texture, Position - Camera.Position + new Vector2(0, texture.Height),
                    new Rectangle(CurrentAni * SingleTexSize, 0, SingleTexSize, texture.Height), color, 0, new Vector2(texture.Width / NumberTextures / 2, texture.Height), Scale, SpriteEffects.FlipVertically, 0);
            }
        }
    }
}
