/*
 * A Mob whose constructors set its scale, hitbox, movement values and HP. Its Update cycles an
 * 8-frame sheet laid out 4 wide and 2 high, and the mob engages once it is within 800 pixels of
 * the player along X. When engaged, it moves and jumps through the Mob base and hurts and knocks
 * back the player on contact. Reaching zero HP sets Dying and clears IsAlive, which stops movement
 * and contact damage while the sheet keeps cycling.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Teleportationman.Entities;

namespace Teleportationman.Mobs
{
    sealed class eyeMob :Mob
    {
        private EffectAni DeathAni;
        private bool Dying;
        /// <summary>
        /// A NewScale of 0 picks a random scale: rand.Next(5, 15) returns 5 to 14, which divided by
        /// 10 gives 0.5 to 1.4. The hitbox is 110 by 90 times the scale, centred on Position; at
        /// scale 1 and position (500, 300) it is (445, 255, 110, 90). HP is the whole part of scale
        /// times 3, so scale 1.4 gives 4. A positive NewHP overrides this, and anything that ends
        /// at or below zero becomes 1.
        /// </summary>
        public eyeMob(ContentManager theContentManager, Vector2 Position, bool isEngaged, float NewScale, Player1 player, float NewHP)
            : base(Position, theContentManager, "eyeMob", isEngaged, player)
        {
            SheetMinimumTime = 40;
            SheetBuffer = 0;
            _Color = Color.White;

            if (NewScale == 0)
            {
                Scale = GSLevel.rand.Next(5, 15);
                Scale /= 10;
            }
            else
            {
                Scale = NewScale;
            }
            TotalPicturesW = 4;
            TotalPicturesH = 2;

            float width = 110 * Scale, height = 90 * Scale;
            Hitbox = new Rectangle((int)Position.X - (int)(width / 2), (int)Position.Y - (int)(height / 2), (int)width, (int)height);
            HitboxOrigin = new Vector2(0, 90 * Scale);

            MovMaxSpeedX = 300.0f;
            MovAccelerationX = 400.0f;
            JumpMargin = Hitbox.Width * 1.05f;
            JumpLength = 50;

            HP = (int)(Scale * 3);
            if (NewHP > 0)
            {
                HP = NewHP;
            }
            if (HP <= 0)
            { HP = 1; }
        }
        /// <summary>
        /// The same setup without the NewHP override, so HP always comes from the scale; scale 0.5
        /// gives 1.5, which truncates to 1.
        /// </summary>
        public eyeMob(ContentManager theContentManager, Vector2 Position, bool isEngaged, float NewScale, Player1 player)
            : base(Position, theContentManager, "eyeMob", isEngaged, player)
        {
            SheetMinimumTime = 40;
            SheetBuffer = 0;
            _Color = Color.White;

            if (NewScale == 0)
            {
                Scale = GSLevel.rand.Next(5, 15);
                Scale /= 10;
            }
            else
            {
                Scale = NewScale;
            }
            TotalPicturesW = 4;
            TotalPicturesH = 2;

            float width = 110 * Scale, height = 90 * Scale;
            Hitbox = new Rectangle((int)Position.X - (int)(width / 2), (int)Position.Y - (int)(height / 2), (int)width, (int)height);
            HitboxOrigin = new Vector2(0, 90 * Scale);

            MovMaxSpeedX = 300.0f;
            MovAccelerationX = 400.0f;
            JumpMargin = Hitbox.Width * 1.05f;
            JumpLength = 50;

            HP = (int)(Scale * 3);
            if (HP <= 0)
            { HP = 1; }
        }
        /// <summary>
        /// Frames 0 to 7 advance every 40 ms and wrap to 0.
        /// </summary>
        public override void Update(GameTime theGameTime, List<Vector2> WayPoints, List<Rectangle> Obstacles)
        {
            if (SheetBuffer < SheetMinimumTime)
            {
                SheetBuffer += theGameTime.ElapsedGameTime.Milliseconds;
            }
            if (SheetBuffer >= SheetMinimumTime)
            {
                SheetBuffer = 0;
                CurrentPicture++;
                if (CurrentPicture > 7)
                {
                    CurrentPicture = 0;
                }
            }
            // Engagement is set here once and never cleared, so the mob keeps chasing even after
            // the player moves more than 800 pixels away.
            if (!Engaged)
            { 
                if (MathHelper.Clamp(Position.X, (player.thePosition.X - 800), (player.thePosition.X + 800)) == Position.X)
                { Engaged = true; }
            }
            if (Engaged && IsAlive && !Dying)
            {
                base.MoveMob(theGameTime, WayPoints, Obstacles);
                JumpCheck(WayPoints, player);

                if (Hitbox.Intersects(player.theHitbox))
                {
                    // Damage applies only while the player's bottom edge is lower on screen than
                    // the mob's centre. The player is knocked away from the mob with 160000
                    // horizontal and -4000 vertical, which points upward on screen.
                    if (player.theHitbox.Bottom > Hitbox.Center.Y)
                    {
                        player.HP(1);
                        if (player.thePosition.X > thePosition.X)
                        {
                            player.KnockBack(new Vector2(160000, -4000), false);
                        }
                        else
                        {
                            player.KnockBack(new Vector2(-160000, -4000), false);
                        }
                    }
                }
            }
            // Checked after movement, so the mob that dies this update has already acted, and the
            // Dying flag blocks the movement branch from the next update onward.
            if (HP <= 0)
            { Dying = true; IsAlive = false; }
        }
    }
}
