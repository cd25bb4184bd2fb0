/*
 * An enemy with a random tint and size whose hitbox, speeds and HP follow from Scale. Update
 * engages it once the player is within 800 px, then moves it through the base class, and it hurts
 * and knocks back a player touching it from the side or below. It also spins with its speed. When
 * HP falls to 0 it plays a death sound once and runs a death animation, and it clears IsAlive only
 * when that animation is done; Draw shows the animation in place of the body meanwhile.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Teleportationman.Entities;
namespace Teleportationman.Mobs
{
    sealed class testMob : Mob
    {
        EffectAni DeathAni;
        bool Dying;
        public testMob(ContentManager theContentManager, Vector2 Position, bool isEngaged, float NewScale, Player1 player)
            : base(Position, theContentManager, "testMob", isEngaged, player)
        {
            SoundDeaths.Add(theContentManager.Load<SoundEffect>("Mobs\\testMob\\Sound\\s1"));
            SoundDeaths.Add(theContentManager.Load<SoundEffect>("Mobs\\testMob\\Sound\\s2"));
            SoundDeaths.Add(theContentManager.Load<SoundEffect>("Mobs\\testMob\\Sound\\s3"));
            
            // Next(0, 255) gives 0 to 254 per channel; alpha is fully opaque.
            _Color = new Color((byte)GSLevel.rand.Next(0, 255), (byte)GSLevel.rand.Next(0, 255), (byte)GSLevel.rand.Next(0, 255), (byte)255);
            if (NewScale != 0)
            {
                Scale = NewScale;
            }
            else
            {
                // NewScale 0 asks for a random scale: Next(5, 15) / 10 gives 0.5 to 1.4 in steps
                // of 0.1.
                Scale = GSLevel.rand.Next(5, 15);
                Scale /= 10;
            }
            float newW = 104 * Scale;
            float newH = 104 * Scale;
            // This first hitbox is centred on Position; MoveMob rebuilds it above the foot point
            // on its first run.
            Hitbox = new Rectangle((int)Position.X - (int)(newW / 2), (int)Position.Y - (int)(newH / 2), (int)newW, (int)newH);
            HitboxOrigin = new Vector2(0, newH / 10);
            MovMaxSpeedX = 300f;
            MovAccelerationX = 400f;
            JumpMargin = Hitbox.Width * 1.05f;
            JumpLength = 50;
            // Truncated: scale 0.5 gives 3 HP and 1.4 gives 8, and only a passed scale below 1/6
            // reaches the floor of 1. Since Mob's flee test needs HP under 3, a 0.5 mob flees only
            // after being hit.
            HP =(int)( Scale * 6 );
            if (HP <= 0)
                HP = 1;
        }

        public override void Update(GameTime theGameTime, List<Vector2> WayPoints, List<Rectangle> Obstacles)
        {          
            // Engagement is one-way: once the player comes within 800 px horizontally, the mob
            // stays engaged.
            if (!Engaged && MathHelper.Clamp(Position.X, player.thePosition.X - 800, player.thePosition.X + 800) == Position.X)
            {
                Engaged = true;
            }
                        
            if (Engaged && IsAlive && !Dying)
            {
                MoveMob(theGameTime, WayPoints, Obstacles);
                JumpCheck(WayPoints, player);
                // Contact hurts the player only when the player's bottom is below the mob's
                // centre, so landing on top doesn't.
                if (Hitbox.Intersects(player.theHitbox) && player.theHitbox.Bottom > Hitbox.Center.Y)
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
                // At Speed.X 300 this adds 3 radians per second, spinning the sprite with its
                // motion.
                rotation += (float)theGameTime.ElapsedGameTime.TotalSeconds * Speed.X / 100;

            }
            if (HP <= 0)
            {
                // Dying guards the sound and the animation, so they start once.
                if (!Dying)
                {
                    PlayDeath();
                    Hitbox = new Rectangle(0, 0, 0, 0);
                    DeathAni = new EffectAni(content, Position - new Vector2(0, mobStandTexture.Height * Scale / 2), "Mobs/testMob/DeathAni", 4, 100, false, _Color, Scale);
                }
                
                Dying = true;
                if (Dying == true)
                    DeathAni.Update(theGameTime);
                if (DeathAni.Done == true)
                    IsAlive = false;
            }
        }
        public override void Draw(SpriteBatch aSprite)
        {
            if (Dying)
            {
                DeathAni.Draw(aSprite);
            }
            else if (MathHelper.Clamp(Position.X, Camera.Position.X - 200, Camera.Position.X + 1400) == Position.X)
            {
                // A fixed 144×144 source and an origin at the texture's centre rotate the sprite
                // about its middle; shifting up by half the scaled height centres it above the
                // foot point.
                aSprite.Draw(Textures[CurrentTexture], (Position - Camera.Position) - new Vector2(0, mobStandTexture.Height * Scale/2), new Rectangle(0, 0, 144, 144), _Color, rotation, new Vector2(mobStandTexture.Width/2, mobStandTexture.Height/2), Scale, spriteEffect, 0);
            }
            DebugDraw(aSprite);
        }
    }
}
