/*
 * Animates a vertical strip in which frames are stacked top to bottom, each texture.Height /
 * NumberTextures tall. Each frame is drawn centred on Position minus the camera, without rotation
 * or a mirrored copy. With Repeat, Update moves the frame index back and forth between the last
 * frame and 0 indefinitely. Neither mode sets Done.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Teleportationman.Entities
{
    class EffectAniHeight : EffectAni
    {
        private int Direction = 1; // 1 = downwards, -1 = Upwards
        private bool Repeat;
        public EffectAniHeight(ContentManager content, Vector2 Position, string asset, int NumberTextures, int AniCD)
            : base(content, Position, asset, NumberTextures, AniCD)
        {
        }
        public EffectAniHeight(ContentManager content, Vector2 Position, string asset, int NumberTextures, int AniCD, bool twice, Color color, float Scale, bool Repeat)
            : base(content, Position, asset, NumberTextures, AniCD, twice, color, Scale)
        {
            this.Repeat = Repeat;
        }
        /// <summary>
        /// Direction flips in the same update that reaches an end frame, so each end frame is shown
        /// once per pass. With 4 frames and Repeat, the index runs 0, 1, 2, 3, 2, 1, 0, 1 and so
        /// on. Without Repeat, the index keeps growing past the last frame.
        /// </summary>
        public override void Update(GameTime time)
        {
            if (AniBuffer < AniCD)
            {
                AniBuffer += time.ElapsedGameTime.Milliseconds;
            }
            if (AniBuffer >= AniCD)
            {
                CurrentAni += Direction;
                AniBuffer = 0;
            }
            if (CurrentAni == NumberTextures - 1 && Direction == 1 && Repeat)
            { Direction = -1; }
            if (Direction == -1 && CurrentAni == 0 && Repeat)
            { Direction = 1; }
        }

        public override void Draw(SpriteBatch sprite)
        {
            sprite.Draw(texture, Position - Camera.Position,
                new Rectangle(0, CurrentAni * (texture.Height / NumberTextures), texture.Width, texture.Height / NumberTextures), color,
                0, new Vector2(texture.Width / 2, texture.Height / NumberTextures / 2), Scale, SpriteEffects.None, 0f);
        }
    }
}
