/*
 * Moves ground enemies along a polyline of waypoints toward the player. Each frame a subclass
 * calls MoveMob, which finds the segment under the mob and derives its slope and ground height. It
 * then runs an Idle, Running, Jumping and Falling state machine and pushes against obstacles and
 * the other mobs in the static MobList, then integrates Position and rebuilds Hitbox. JumpCheck
 * then may launch a jump along a parabola. Position is the mob's foot point, with the hitbox
 * placed above it, and RotationCalc, DirectionAndState and Draw turn the slope and speed into an
 * angle, a facing and a sprite-sheet frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Teleportationman.Entities;

namespace Teleportationman.Mobs
{
    abstract class Mob
    {
        /// <summary>
        /// Filled by subclasses; PlayDeath picks from it, so it needs at least one sound.
        /// </summary>
        protected List<SoundEffect> SoundDeaths = new List<SoundEffect>(); 

        protected const int depth = 0;
        protected Player1 player;

        /// <summary>
        /// Shared by all mobs; MoveMob tests every entry for overlap with the mob being moved.
        /// </summary>
        static public List<Mob> MobList = new List<Mob>();
        /// <summary>
        /// Each asset name is added once, by the first mob built with it.
        /// </summary>
        static public List<string> MobTypes = new List<string>();

        private string MobAsset;

        private enum direction { Right, Left }
        private enum state { Idle, Running, Jumping, Falling }

        private bool isAlive = true;
        protected ContentManager content;

        protected bool Scared;

        Texture2D debugTex;
        SpriteFont debbugg;

        protected float HP;

        protected List<Texture2D> Textures = new List<Texture2D>();

        protected Texture2D mobStandTexture;
        public Texture2D theMobStandTexture { get { return mobStandTexture; } }
        protected Vector2 Position;
        public Vector2 thePosition { get { return Position; } set { Position = value; } }
        protected Vector2 prevPosition;
        protected Rectangle Hitbox;
        public Rectangle theHitbox { get { return Hitbox; } set { Hitbox = value; } }
        protected Vector2 HitboxOrigin;
        public Vector2 theHitboxOrigin { get { return HitboxOrigin; } set { HitboxOrigin = value; } }
        protected Vector2 Speed;
        protected float Scale = 1f;

        protected float rotation;
        direction Direction = direction.Left;
        protected SpriteEffects spriteEffect;

        protected Rectangle sheetFrame;
        protected int CurrentTexture;
        protected int SheetMinimumTime;
        protected int SheetBuffer;
        protected Vector2 CurrentFrame = new Vector2(0, 0);
        protected int CurrentPicture;
        protected int TotalPicturesW;
        protected int TotalPicturesH;

        protected Color _Color;

        state State = state.Idle;
        /// <summary>
        /// In pixels per second squared; MoveMob applies it while falling, and JumpCheck uses it to
        /// solve jump arcs.
        /// </summary>
        float Gravity = 2000f;
        public bool IsAlive { get { return isAlive; } set { isAlive = value; } }
        bool _Engaged;
        public bool Engaged { get { return _Engaged; } set { _Engaged = value; } }

        protected float MovMaxSpeedX;
        protected float MovAccelerationX;

        protected float JumpMargin;
        protected float JumpLength;

        /// <summary>
        /// These three are recomputed at the start of each MoveMob and reused by JumpCheck and
        /// RotationCalc, so those must run after it.
        /// </summary>
        int WayPointIndex;
        float KSlope;
        Vector2 YSlope;

        protected Mob(Vector2 thePosition, ContentManager theContentManager, string theMob, bool isEngaged, Player1 player)
        {
            if (!MobTypes.Contains(theMob)) MobTypes.Add(theMob);

            this.content = theContentManager;
            this.player = player;
            Position = thePosition;
            _Engaged = isEngaged;
            prevPosition = Position;
            MobAsset = theMob;
            // LoadContent is virtual and called from this constructor, so an override runs before
            // the subclass constructor body and can't rely on fields that body sets.
            LoadContent(theContentManager);
        }

        public virtual void LoadContent(ContentManager Content)
        {
            mobStandTexture = Content.Load<Texture2D>("Mobs\\" + MobAsset + "\\Stand");
            // The stand texture goes in at index 0, which is what CurrentTexture 0 draws.
            Textures.Add(mobStandTexture);
        }

        public void PlayDeath()
        {
            // Next(0, Count) returns an index from 0 to Count - 1.
            SoundDeaths[GSLevel.rand.Next(0, SoundDeaths.Count)].Play();
        }

        public abstract void Update(GameTime theGameTime, List<Vector2> WayPoints, List<Rectangle> Obstacles);
        protected virtual void MoveMob(GameTime theGameTime, List<Vector2> WayPoints, List<Rectangle> Obstacles)
        {
            float CurrentSec = (float)theGameTime.ElapsedGameTime.TotalSeconds;
           
            // Order matters: KSlope reads WayPointIndex, and YSlope reads both.
            WayPointIndex = CalculateClampWayPoints(WayPoints);
            KSlope = CalculateKSlope(WayPoints);
            YSlope = CalculateYPoint(WayPoints);


            if (State == state.Running || State == state.Idle)
            {
                // Scared when the player is above the mob, falling and within its left and right
                // edges, and the mob has under 3 HP.
                if (player.theHitbox.Bottom < Hitbox.Top && player.theState == Player1.state.Falling && HP < 3 &&
                    MathHelper.Clamp(player.thePosition.X, Hitbox.Left, Hitbox.Right) == player.thePosition.X)
                {
                    Scared = true;
                    if (player.thePosition.X > Position.X)
                    {
                        // It flees only when the player isn't already moving toward the flee side;
                        // otherwise Speed.X keeps its value.
                        if (player.theSpeed.X <= 0 ) 
                        {
                            Speed.X = -MovMaxSpeedX*2;
                        }
                    }
                    else
                        if (player.theSpeed.X >= 0 )
                        {                            
                            Speed.X = MovMaxSpeedX*2;
                        }
                
                    // Jumping lasts only until the state block below turns it into Falling in this
                    // same frame, so the upward 500 px/s is then slowed by gravity.
                    Speed.Y -= 500;
                    State = state.Jumping;

                }
                else
                {
                    Scared = false;
                    if (Position.X > player.thePosition.X && Speed.X > -MovMaxSpeedX)
                    {
                        // With MovAccelerationX 400 and a 1/60 s frame, Speed.X changes by about
                        // 6.7 per frame and reaches 300 after 45 frames.
                        Speed.X += -MovAccelerationX * CurrentSec;
                    }
                    else if (Position.X < player.thePosition.X && Speed.X < MovMaxSpeedX)
                    {
                        Speed.X += MovAccelerationX * CurrentSec;
                    }
                    // The clamp also pulls back the doubled speed left from a flee once the mob
                    // chases again.
                    Speed.X = MathHelper.Clamp(Speed.X, -MovMaxSpeedX, MovMaxSpeedX);
                    

                }
            }
            if (State == state.Falling)
            {
                Speed.Y += Gravity * CurrentSec;
                // Lands when the next step would put the feet between the ground and one hitbox
                // height below it while descending; it then snaps to the ground and takes the
                // slope's vertical speed.
                if (Position.Y + Speed.Y * CurrentSec > YSlope.Y && Position.Y + Speed.Y * CurrentSec <= YSlope.Y + Hitbox.Height && Speed.Y > 0)
                {
                    Position.Y = YSlope.Y;
                    Speed.Y = Speed.X * KSlope;

                }
            }

            //State calc
            if (Speed == Vector2.Zero && State != state.Jumping)
            {
                State = state.Idle;
            }
            if (Speed.X != 0 && Position.Y == YSlope.Y && State != state.Jumping)
            {
                State = state.Running; 
            }
            // Being more than 10 px off the ground starts a fall; closer than that, the check
            // below still catches any Y not exactly on the ground, unless Running snapped it.
            if (State != state.Jumping && State != state.Falling && MathHelper.Clamp(Position.Y, YSlope.Y - 10, YSlope.Y + 10) != Position.Y)
            {
                State = state.Falling;
            }

            if (State == state.Running)
            {
                // Vertical speed follows the slope: KSlope 0.5 and Speed.X 300 give Speed.Y 150,
                // down the slope, since Y grows downward.
                Speed.Y = Speed.X * KSlope;
                Position.Y = YSlope.Y;
            }
            if (State != state.Jumping && State != state.Falling && Position.Y != YSlope.Y)
            {
                State = state.Falling;
            }

            // A jump started by JumpCheck on the last frame becomes Falling here, after the checks
            // above skipped it, so its launch speed is kept and gravity takes over next frame.
            if (State == state.Jumping)
            {
                State = state.Falling;
            }
            // end of state calc

            //Colision box interactions
            foreach (Rectangle aRect in Obstacles)
            {
                if (Hitbox.Intersects(aRect))
                {
                    // Side stops use a 5 px margin and need the hitbox top to be less than 10 px
                    // below the obstacle's bottom, so an obstacle overhead doesn't block walking.
                    // The last case cuts upward speed when the mob rises into an obstacle from
                    // below.
                    if (aRect.Left + 5 > Position.X && Speed.X > 0 && Hitbox.Top < aRect.Bottom + 10)
                    {
                        Speed.X = 0;
                    }
                    else if (aRect.Right - 5 < Position.X && Speed.X < 0 && Hitbox.Top < aRect.Bottom + 10)
                    {
                        Speed.X = 0;
                    }
                    else if (Hitbox.Top > aRect.Top && Speed.Y < 0)
                    {
                        Speed.Y = 0;
                    }                    
                }
            }
            foreach (Mob aMob in MobList)
            {
                if (this.Hitbox.Intersects(aMob.Hitbox))
                {
                    if (aMob.Scared)
                    {
                        // Touching a scared mob copies its horizontal speed, so a fleeing mob
                        // carries its neighbours along.
                        Speed.X = aMob.Speed.X;
                    }
                    else
                    {
                        if (aMob.Hitbox.Left + 5 > Position.X && Speed.X > 0)
                        {
                            // This push-back speed is scaled by frame time: 300 at 1/60 s gives 5
                            // px/s away from the other mob.
                            Speed.X = -MovMaxSpeedX * CurrentSec;
                            Speed.Y = Speed.X * KSlope;
                        }
                        else if (aMob.Hitbox.Right - 5 < Position.X && Speed.X < 0)
                        {
                            Speed.X = MovMaxSpeedX * CurrentSec;
                            Speed.Y = Speed.X * KSlope;
                        }
                    }
                }
            }
            //End of colission box interactions

            Position += Speed * CurrentSec;
            prevPosition = Position;
            // The hitbox is centred on Position.X and sits above Position.Y, both shifted by
            // HitboxOrigin; e.g. width and height 104, origin (0, 10.4) and Position (500, 300)
            // give X 448 and Y 185.
            Hitbox = new Rectangle((int)(Position.X - Hitbox.Width / 2 - HitboxOrigin.X), (int)(Position.Y - Hitbox.Height - HitboxOrigin.Y), Hitbox.Width, Hitbox.Height);

            //Abyss check
            if (Position.Y > 1200)
                isAlive = false;
        }
        public void Hit(float dmg)
        {
            HP -= dmg;
        }       

        /// <summary>
        /// While running, scans the waypoints ahead toward the player. It jumps over a drop of more
        /// than 600 px to the next walkable segment (slope within ±1.4), or up a step that is too
        /// steep or flat and rising. The scans stop at the ends of WayPoints.
        /// </summary>
        protected void JumpCheck(List<Vector2> WayPoints, Player1 player)
        {
            // Only a running mob can start a jump, so one already in the air is left alone.
            if (State == state.Running)
            {
                if (Position.X < player.thePosition.X)
                {
                    // Scans forward segments while their start lies within JumpMargin of the
                    // hitbox's right edge and a next point exists.
                    for (int i = 0; WayPointIndex + i + 1 < WayPoints.Count && WayPoints[WayPointIndex + i].X - Hitbox.Right < JumpMargin; i++)
                    {
                        //Deth Check
                        if (WayPoints[WayPointIndex + i + 1].Y - WayPoints[WayPointIndex + i].Y > 600)
                        {

                            bool Found = false;
                            // Looks for a landing segment from 3 segments ahead, within 400 px of
                            // the hitbox, whose slope is within ±1.4 and whose end lies less than
                            // 1000 px below the mob.
                            for (int j = 3; WayPointIndex + j + 1 < WayPoints.Count && WayPoints[WayPointIndex + j].X - Hitbox.Right < 400; j++)
                            {
                                float NextSlope = (WayPoints[WayPointIndex + j + 1].Y - WayPoints[WayPointIndex + j].Y)
                                    / (WayPoints[WayPointIndex + j + 1].X - WayPoints[WayPointIndex + j].X);
                                if (MathHelper.Clamp(NextSlope, -1.4f, 1.4f) == NextSlope && WayPoints[WayPointIndex + j + 1].Y - Position.Y < 1000)
                                {
                                    State = state.Jumping;
                                    // Speed.X covers the distance to the target (waypoint X plus
                                    // JumpLength) in 0.8 s, so x below is that flight time, not a
                                    // distance.
                                    Speed.X = (WayPoints[WayPointIndex + j].X + JumpLength - Position.X) / 0.8f;
                                    float x = (WayPoints[WayPointIndex + j].X + JumpLength - Position.X) / Speed.X;
                                    float y = WayPoints[WayPointIndex + j].Y - Position.Y;
                                    // Solves y = v·t + g·t²/2 for the launch speed v; e.g. a
                                    // target 100 px up (y -100) with t 0.8 and g 2000 gives (-100
                                    // - 640) / 0.8 = -925 px/s.
                                    double yForce = (y - Math.Pow(x, 2) * Gravity / 2) / x;
                                    Speed.Y = (float)yForce;
                                    Found = true;
                                    break;
                                }
                            }
                            // A jump found over the drop ends the scan and skips the step test for
                            // this segment.
                            if (Found) break;                           
                        }
                        float CurrentSlope = (WayPoints[WayPointIndex + i + 1].Y - WayPoints[WayPointIndex + i].Y)
                            / (WayPoints[WayPointIndex + i + 1].X - WayPoints[WayPointIndex + i].X);
                        // With equal X the float slope is infinite and outside ±1.4, so a vertical
                        // step counts as too steep; the rise test below then requires the next
                        // point to be higher.
                        if (MathHelper.Clamp(CurrentSlope, -1.4f, 1.4f) != CurrentSlope || CurrentSlope == 0)
                        {
                            if (WayPoints[WayPointIndex + i + 1].Y < WayPoints[WayPointIndex + i].Y && WayPoints[WayPointIndex + i + 1].Y - Position.Y < 1000)
                            {

                                State = state.Jumping;
                                Speed.X = (WayPoints[WayPointIndex + i].X + JumpLength - Position.X) / 0.8f;
                                float x = (WayPoints[WayPointIndex + i].X + JumpLength - Position.X) / Speed.X;
                                float y = WayPoints[WayPointIndex + i].Y - Position.Y;
                                double yForce = (y - Math.Pow(x, 2) * Gravity / 2) / x;
                                Speed.Y = (float)yForce;
                                break;
                            }
                        }
                    }
                }
                // Mirrors the forward scan with JumpLength subtracted; its landing search starts 4
                // segments back, and a found jump returns at once.
                if (Position.X > player.thePosition.X)
                {
                    // Starting at i = 1 checks first the segment that ends one point before
                    // WayPointIndex.
                    for (int i = 1; WayPointIndex - i - 1 >= 0 && Hitbox.Left - WayPoints[WayPointIndex - i].X < JumpMargin; i++)
                    {
                        if (WayPoints[WayPointIndex - i - 1].Y - WayPoints[WayPointIndex - i].Y > 600)
                        {
                            bool Found = false;
                            for (int j = 4; WayPointIndex - j - 1 >= 0 && WayPoints[WayPointIndex - j].X - Hitbox.Left > -400; j++)
                            {
                                float NextSlope = (WayPoints[WayPointIndex - j - 1].Y - WayPoints[WayPointIndex - j].Y)
                                     / (WayPoints[WayPointIndex - j - 1].X - WayPoints[WayPointIndex - j].X);
                                if (MathHelper.Clamp(NextSlope, -1.4f, 1.4f) == NextSlope && WayPoints[WayPointIndex - j - 1].Y - Position.Y < 1000)
                                {
                                    State = state.Jumping;
                                    Speed.X = (WayPoints[WayPointIndex - j].X - JumpLength - Position.X)  / 0.8f;
                                    float x = (WayPoints[WayPointIndex - j].X - JumpLength - Position.X) / Speed.X;
                                    float y = WayPoints[WayPointIndex - j].Y - Position.Y;
                                    double yForce = (y - Math.Pow(x, 2) * Gravity / 2) / x;
                                    Speed.Y = (float)yForce;
                                    Found = true;
                                    break;
                                }                                
                            }
                            if (Found) return;
                        }
                            float CurrentSlope = (WayPoints[WayPointIndex - i - 1].Y - WayPoints[WayPointIndex - i].Y)
                                / (WayPoints[WayPointIndex - i - 1].X - WayPoints[WayPointIndex - i].X);
                            if (MathHelper.Clamp(CurrentSlope, -1.4f, 1.4f) != CurrentSlope || CurrentSlope == 0)
                            {
                                if (WayPoints[WayPointIndex - i - 1].Y < WayPoints[WayPointIndex - i].Y && WayPoints[WayPointIndex - i - 1].Y - Position.Y < 1000)
                                {

                                    State = state.Jumping;
                                    Speed.X = (WayPoints[WayPointIndex - i].X - JumpLength - Position.X) / 0.8f;
                                    float x = (WayPoints[WayPointIndex - i].X - JumpLength - Position.X) / Speed.X;
                                    float y = WayPoints[WayPointIndex - i].Y - Position.Y;
                                    double yForce = (y - Math.Pow(x, 2) * Gravity / 2) / x;
                                    Speed.Y = (float)yForce;
                                    return;
                                }
                            }
                    }
                }
            }
        }       

        protected virtual void RotationCalc()
        {
            // For positive k, atan(-1/k) + π/2 equals atan(k), so both branches give the slope's
            // angle; e.g. k = 1 gives -π/4 + π/2 = π/4.
            if (KSlope > 0)
            {
                if ((State == state.Running || State==state.Idle))
                {
                    rotation = ((float)Math.Atan(-1.0f / KSlope) + (float)Math.PI / 2f);
                }
            }
            if (KSlope < 0)
            {
                if ((State == state.Running || State == state.Idle))
                {
                    rotation = ((float)Math.Atan(KSlope));
                }
            }
            // A flat slope resets rotation in any state, while sloped ground changes it only when
            // running or idle, so a mob in the air keeps its last angle.
            if (KSlope == 0)
                rotation = 0f;
        }

        protected void DirectionAndState()
        {
            if (this.Speed.X > 0)
            {
                Direction = direction.Right;
                // Flipping when moving right means the textures face left unflipped; a zero
                // Speed.X keeps the last facing.
                spriteEffect = SpriteEffects.FlipHorizontally;

            }
            if (this.Speed.X < 0)
            {
                Direction = direction.Left;
                spriteEffect = SpriteEffects.None;
            }
            if (this.Speed.X == 0 && this.Speed.Y == 0 && State == state.Running)
            {
                State = state.Idle;
            }
        }

        /// <summary>
        /// Returns the index of the end of the first segment whose X range holds Position.X, or 1
        /// if none does; the callers then find that segment doesn't hold Position.X.
        /// </summary>
        protected int CalculateClampWayPoints(List<Vector2> WayPoints)
        {
            int ReturnWhat = 1;
            for (int i = 1; i < WayPoints.Count; i++)
            {
                // Clamp takes the earlier point as the lower bound, so a segment matches only when
                // its points run left to right; e.g. X values 0, 100, 250 with Position.X 180 give
                // 2.
                if (MathHelper.Clamp(Position.X, WayPoints[i - 1].X, WayPoints[i].X) == Position.X)
                {
                    ReturnWhat = i;
                    break;
                }
            }
            return ReturnWhat;
        }
        protected float CalculateKSlope(List<Vector2> WayPoints)
        {
            float ReturnWhat = 0;
            // Needs more than 2 points, and the mob must lie inside segment WayPointIndex;
            // otherwise the slope stays 0.
            if (WayPoints.Count > 2)
                if (MathHelper.Clamp(Position.X, WayPoints[WayPointIndex - 1].X, WayPoints[WayPointIndex].X) == Position.X)
                {
                    // Segment (100,400) to (200,350) gives 50 / -100 = -0.5, rising to the right.
                    ReturnWhat = (WayPoints[WayPointIndex - 1].Y - WayPoints[WayPointIndex].Y) / (WayPoints[WayPointIndex - 1].X - WayPoints[WayPointIndex].X);
                }
            // Slopes steeper than 2, and NaN, fail this test and become 0, so the mob treats such
            // segments as flat.
            if (!(ReturnWhat >= -2 && ReturnWhat <= 2))
                ReturnWhat = 0;
            return (float)Math.Round(ReturnWhat, 2);
        }
        /// <summary>
        /// Ground height under the mob, rounded to whole pixels. Standing on a waypoint X uses that
        /// waypoint's Y. Off the path, or with 2 or fewer points, it returns (0,0).
        /// </summary>
        protected Vector2 CalculateYPoint(List<Vector2> WayPoints)
        {
            Vector2 ReturnWhat = new Vector2(0, 0);

            if (WayPoints.Count > 2)
            {
            if (Math.Round(WayPoints[WayPointIndex].X, 0) == Math.Round(Position.X, 0) || Math.Round(WayPoints[WayPointIndex - 1].X, 0) == Math.Round(Position.X, 0))
            ReturnWhat = new Vector2(Position.X, Math.Round(WayPoints[WayPointIndex].X, 0) == Math.Round(Position.X, 0) ? WayPoints[WayPointIndex].Y : WayPoints[WayPointIndex - 1].Y);
            else
                if (MathHelper.Clamp(Position.X, WayPoints[WayPointIndex - 1].X, WayPoints[WayPointIndex].X) == Position.X)
            {
                // Interpolates with the already-limited KSlope: on (100,400) to (200,350) at X 150
                // it gives 400 + 50 × -0.5 = 375; where KSlope was zeroed, it gives the segment's
                // start Y.
                float nY = (Position.X - WayPoints[WayPointIndex-1].X) * (KSlope) + WayPoints[WayPointIndex - 1].Y;
                ReturnWhat = new Vector2(Position.X, (float)Math.Round(nY, 2));
            }
            }

            return new Vector2((float)Math.Round(ReturnWhat.X,0), (float)Math.Round(ReturnWhat.Y, 0));
        }

        public virtual void Draw(SpriteBatch aSprite)
        {
            // Draws only between 200 px left of the camera and 1400 px right of it.
            if (MathHelper.Clamp(Position.X, Camera.Position.X - 200, Camera.Position.X + 1400) == Position.X)
            {
                // The sheet cell is column CurrentPicture % TotalPicturesW and row CurrentPicture
                // / TotalPicturesW; e.g. 5 on a 4-wide sheet is column 1, row 1. Cell sizes come
                // from the stand texture, and both totals must be non-zero.
                aSprite.Draw(Textures[CurrentTexture], (Position - Camera.Position) - new Vector2(0, mobStandTexture.Height * Scale / TotalPicturesH), new Rectangle((CurrentPicture % TotalPicturesW) * mobStandTexture.Width / TotalPicturesW, (CurrentPicture / TotalPicturesW) * mobStandTexture.Height / TotalPicturesH, mobStandTexture.Width / TotalPicturesW, mobStandTexture.Height / TotalPicturesH), _Color, rotation, new Vector2(mobStandTexture.Width / (TotalPicturesW * 2), 0), Scale, spriteEffect, 0);
            }
            DebugDraw(aSprite);
        }
        protected void DebugDraw(SpriteBatch aSprite)
        {
            
            
        }
    }
}
