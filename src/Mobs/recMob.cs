/*
 * A Mob with a 6-frame sheet laid out 3 wide and 2 high and a single constructor whose HP comes
 * only from the scale. Like eyeMob, it engages within 800 pixels of the player along X, moves and
 * jumps through the Mob base, and hurts and knocks back the player on contact. It stops acting
 * once HP reaches zero.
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
    sealed class recMob : Mob
    {
        private EffectAni DeathAni;
        private bool Dying;
        /// <summary>
        /// A NewScale of 0 picks a random scale from 0.5 to 1.4. The 80 by 80 base hitbox scales
        /// with it, so scale 0.5 gives a 40 by 40 box centred on Position. HP is the whole part of
        /// scale times 3, with a minimum of 1; for example, 1.4 gives 4.2, which becomes 4.
        /// </summary>
        public recMob(ContentManager theContentManager, Vector2 Position, bool isEngaged, float NewScale, Player1 player)
            : base(Position, theContentManager, "recMob",isEngaged, player)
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
            float width = 80 * Scale, height = 80 * Scale;
            TotalPicturesH = 2;
            TotalPicturesW = 3;
            Hitbox = new Rectangle((int)Position.X - (int)(width / 2), (int)Position.Y - (int)(height / 2),(int)width, (int)height);
            HitboxOrigin = new Vector2(20, 50 * Scale);

            MovMaxSpeedX = 300.0f;
            MovAccelerationX = 400.0f;
            JumpMargin = Hitbox.Width * 1.05f;
            JumpLength = 50;
            
            HP = (int)(Scale * 3);
            if (HP <= 0)
            { HP = 1;}
        }
        /// <summary>
        /// Frames 0 to 5 advance every 40 ms and wrap to 0.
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
                if (CurrentPicture > 5)
                {
                    CurrentPicture = 0;
                }
            }
            // Once Position.X falls within 800 pixels of the player's X, Engaged stays true for
            // good.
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
                    // Damage applies only while the player's bottom edge is below the mob's centre
                    // on screen. The knockback pushes the player away from the mob along X and
                    // upward.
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
            // Checked after movement, so Dying first blocks action on the next update.
            if (HP <= 0)
            { Dying = true; IsAlive = false; }
        }
    }
}
