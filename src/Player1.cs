/*
 * Drives a player character in a platform-style game: it reads the keyboard, moves the character
 * along a ground line built from a list of waypoints, handles bumps against obstacle rectangles
 * and mobs, picks a sprite-sheet frame, and draws the character with its weapon bar and health
 * icons. Update is the per-frame entry point and runs input, physics, collision, frame choice and
 * then position integration in that order, so each step sees the speeds the one before it left
 * behind. The state field (Idle, Running, Jumping, Falling), Speed and the ground point YSlope are
 * shared by most methods and decide which branch each one takes. Damage from outside goes through
 * HP, which drops hits that land inside a short invulnerability window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Teleportationman.Weapons;
using Teleportationman.Entities;
using Teleportationman.Mobs;
using Teleportationman.Levels;

namespace Teleportationman
{
    public sealed class Player1
    {
        #region Properties
        public state theState { get { return State; } }
        public Rectangle theHitbox { get { return Hitbox; } set { Hitbox = value; } }
        /// <summary>
        /// Setting theHP writes the value directly and skips the invulnerability window that
        /// HP(int) applies.
        /// </summary>
        public int theHP { get { return _HP; } set { _HP = value; } }

        /// <summary>
        /// Damage is applied only when at least JumpCooldown (400) ms have passed since the last
        /// accepted hit, as counted by GodModeBuffer in ApplyPhysics; a hit inside that window is
        /// dropped, not queued. GodModeBuffer starts at 0, so the first 400 ms after construction
        /// are protected too.
        /// </summary>
        public void HP(int dmg)
        {
            if (GodModeBuffer>=JumpCooldown)
            {
                _HP -= dmg;
                GodModeBuffer = 0;
                // Next's upper bound is exclusive, so any of the three loaded hurt sounds can
                // play.
                Hurt[GSLevel.rand.Next(0, Hurt.Count)].Play();
            }
        }

        public Vector2 theSpeed { get { return Speed; } }
        public Vector2 thePosition { get { return Position; } set { Position = value; } }
        /// <summary>
        /// Jumping lasts for only one physics step before ApplyPhysics turns it into Falling, so
        /// Falling covers both rising and descending through the air.
        /// </summary>
        public enum state
        {
            Idle,
            Running,
            Jumping,
            Falling
        }

        /// <summary>
        /// Update sets this when HP reaches zero or the player drops below YDeathMargin; nothing in
        /// this class clears it again.
        /// </summary>
        public bool Dead;
        /// <summary>
        /// Index into Textures: 0 is the stand sheet, 1 the run sheet and 2 the jump sheet,
        /// following the load order in the constructor.
        /// </summary>
        public int CurrentTexture;
        #endregion
        #region assetNames
        private const string playerAssetStand = "Player\\Graphics\\Idle";
        private const string playerAssetRun = "Player\\Graphics\\Run";
        private const string playerAssetJump = "Player\\Graphics\\Jump";
        #endregion
        #region Constants

        private const int depth = 0;
        private enum direction
         {
             Right,
             Left
         }

        //Movement constants
        private const float MaxMoveSpeed = 500;
        private const float MoveAcceleration = 1000;
        private const float BreakDifference = 1200;
        private const float FallingMaxSpeed = 600;

        //Framechange constants
        private const float FallingMarginLimit = 30f;
        private const float FallingMaxSpeedX = 550f;
        private const int FallingResetMinimum = 100;
        private const int FallingTimeLimitGFX = 10;
        private const int FallingGFXHz = 40;
        /// <summary>
        /// This value is read in milliseconds, both as the delay between jumps and as the
        /// invulnerability window after a hit.
        /// </summary>
        private const int JumpCooldown = 400;

        private const float JumpInitialSpeedY = 1500f; //If we need bigger jump, try to balance with X movement as well
        private const float JumpInitialSpeedX = 550;
        private const float JumpMaxSpeed = 1100f;

        private const int ShootCD = 200;
        private const int ChangeWeaponCD = 200;
        #endregion
        #region Members
        /// <summary>
        /// Screen Y, growing downward, beyond which the player counts as dead.
        /// </summary>
        private float YDeathMargin;
        private List<SoundEffect> Jumps = new List<SoundEffect>();
        private List<SoundEffect> Hurt = new List<SoundEffect>();
        private List<SoundEffect> Boing = new List<SoundEffect>();

        private float Scale = 1.0f;

        /// <summary>
        /// Source rectangle into the current sprite sheet; the frames lie side by side in one row,
        /// 144 px apart.
        /// </summary>
        private Rectangle sheetFrame = new Rectangle(0, 0, playerWidth, playerHeight);

        private Vector2 CurrentFrame = new Vector2(0, 0);
        /// <summary>
        /// X holds the leftmost and Y the rightmost allowed Position.X, applied as a clamp in
        /// Update.
        /// </summary>
        private Vector2 Boundry;

        /// <summary>
        /// Pixels per second squared; positive Y points down the screen.
        /// </summary>
        private Vector2 Gravity = new Vector2(0, 4000);

        private ContentManager content;
        private float elapsed;
        private float rotation = 0f;
        private SpriteEffects spriteEffect = SpriteEffects.None;

        private int SheetMinimumTime = 0;
        private int SheetBuffer = 0;
        private int PreviousTexture;

        private Vector2 PrevPosition;
        private Vector2 PrevYSlope;

        
        // Textures and positions
        private Texture2D playerStandTexture;
        private Texture2D playerRunTexture;
        private Texture2D playerJumpTexture;
        private List<Texture2D> Textures = new List<Texture2D>();

        private Vector2 Position = new Vector2(playerPosX, playerPosY);
        private direction Direction = direction.Right;
        private state State = state.Falling;
        private Vector2 Speed = new Vector2(0, 0);

        private Texture2D HPBar;
        /// <summary>
        /// Each Update places this at Position plus the offsets below, so it spans from 32 px left
        /// to 28 px right of Position.X and from 124 to 14 px above Position.Y.
        /// </summary>
        private Rectangle Hitbox = new Rectangle(0, 0, playerHitboxWidth, playerHitboxHeight);
        /// <summary>
        /// Starts above JumpCooldown so the first jump is available at once.
        /// </summary>
        private int JumpBuffer = 601;
        private int GodModeBuffer = 0;

        private int _HP = 5;
        private int ShootBuffer = 0;

        private List<Fireball> Fireballs = new List<Fireball>();
        private List<Weapon> MyWeapon = new List<Weapon>();
        /// <summary>
        /// Index into MyWeapon and into Weapon.Icon; the Tab wrap and the number keys keep it
        /// within 0 to 3.
        /// </summary>
        private int CurrentWeapon = 0;
        private Texture2D WepIcon;
        private int ChangeWeaponBuffer = 0;

        /// <summary>
        /// Segment index into the waypoint list, recomputed at the start of every ApplyPhysics.
        /// </summary>
        private int WayPointIndex = 1;
        private float KSlope;
        /// <summary>
        /// Ground point under the player: X is Position.X and Y is the ground height there, both
        /// rounded to whole pixels.
        /// </summary>
        private Vector2 YSlope;

        //Constants
        const int playerWidth = 144;
        const int playerHeight = 144;

        const int playerHitboxWidth = 60;
        const int playerHitboxOffsetX = -32;
        const int playerHitboxHeight = 110;
        const int playerHitboxOffsetY = -124;

        const int playerPosX = 640;
        const int playerPosY = 380;

        #endregion

        public Player1(ContentManager theContent, Vector2 newPosition, float theYDeathMargin, Vector2 Boundry)
        {
            // The add order fixes each weapon's number key (D1 to D4), its Tab order and its icon
            // slot.
            MyWeapon.Add(new MachineGun());
            MyWeapon.Add(new ShotGun());
            MyWeapon.Add(new GrenadeGun());
            MyWeapon.Add(new BombGun());
            this.YDeathMargin = theYDeathMargin;
            this.Boundry = Boundry;
            content = theContent;

            //Load spriteSheet and put onto a list in higer order
            playerStandTexture = theContent.Load<Texture2D>(playerAssetStand);
            // Textures must stay in stand, run, jump order because CurrentTexture indexes this
            // list.
            Textures.Add(playerStandTexture);
            playerRunTexture = theContent.Load<Texture2D>(playerAssetRun);
            Textures.Add(playerRunTexture);
            playerJumpTexture = theContent.Load<Texture2D>(playerAssetJump);
            Textures.Add(playerJumpTexture);
            HPBar = theContent.Load<Texture2D>("Player\\Graphics\\hpbars");
            Jumps.Add(theContent.Load<SoundEffect>("Player\\Sound\\Jump1"));
            Jumps.Add(theContent.Load<SoundEffect>("Player\\Sound\\Jump2"));
            Jumps.Add(theContent.Load<SoundEffect>("Player\\Sound\\Jump3"));
            Hurt.Add(theContent.Load<SoundEffect>("Player\\Sound\\oh1"));
            Hurt.Add(theContent.Load<SoundEffect>("Player\\Sound\\oh2"));
            Hurt.Add(theContent.Load<SoundEffect>("Player\\Sound\\oh3"));
            Boing.Add(theContent.Load<SoundEffect>("Player/Sound/Boing1"));
            Boing.Add(theContent.Load<SoundEffect>("Player/Sound/Boing2"));
            Boing.Add(theContent.Load<SoundEffect>("Player/Sound/Boing3"));
            WepIcon = theContent.Load<Texture2D>("Player/Graphics/Weapons/WepIcons");



            // Replaces the default start position from the field initializer.
            Position = newPosition;

        }

        /// <summary>
        /// WayPoints needs at least two points ordered by X that span the player's reachable X
        /// range, because the slope and ground lookups index the segment before the one found.
        /// </summary>
        public void Update(GameTime theGameTime, List<Vector2> WayPoints, List<Rectangle> Obstacles)

            
        {

            elapsed = (float)theGameTime.ElapsedGameTime.TotalSeconds;

            KeyboardState KS = Keyboard.GetState();
            // Holding LeftShift ignores all keyboard control for the frame while physics keeps
            // running.
            if (!KS.IsKeyDown(Keys.LeftShift))
            {
                KeyboardInput();
            }

            ApplyPhysics(theGameTime, WayPoints);
                // Collision tests the Hitbox placed at the end of the previous Update, since the
                // hitbox is moved only further down.
                CollisionDetection(Obstacles); 

            if (_HP <= 0)
            {
                Dead = true;
            }

            if (Position.Y > YDeathMargin)
            {
                Dead = true;
            }

            CheckDirection();
            ChoiceOfFrame(theGameTime);

            // Turns the frame number chosen by ChoiceOfFrame into a pixel offset; for example,
            // frame 3 starts at x = 432.
            sheetFrame = new Rectangle((int)CurrentFrame.X * playerWidth, 0, playerWidth, playerHeight);

            PrevPosition = Position;
            PrevYSlope = YSlope;
           
            // Integration comes after physics and collision have adjusted Speed, so a landing snap
            // or a zeroed X speed takes effect in this same step.
            Position += Speed * elapsed; 
            Position.X = MathHelper.Clamp(Position.X, Boundry.X, Boundry.Y);
            Hitbox = new Rectangle((int)(Position.X + playerHitboxOffsetX), (int)(Position.Y + playerHitboxOffsetY), Hitbox.Width, Hitbox.Height);
            
            foreach(Weapon x in MyWeapon)
            {
                x.Update(theGameTime);
            }

            // The counter stops growing once it reaches the cooldown, so it stays small while the
            // player does not switch weapons.
            if (ChangeWeaponBuffer < ChangeWeaponCD)
            {
                ChangeWeaponBuffer += theGameTime.ElapsedGameTime.Milliseconds;
            }

            
                // Every weapon's shots are checked against every mob. A shot that is still live
                // damages each mob it overlaps. Finished shots are removed from the list, and the
                // shot that moves into the freed index is checked next.
                foreach (Weapon Weapon in MyWeapon)
                {
                    foreach (Mob x in Mob.MobList)
                    {
                        // This loop sits inside the mob loop, so finished shots are cleared only
                        // while at least one mob exists, and a live shot is tested against every
                        // mob in turn.
                        for (int i = 0; i < Weapon.Shots.Count; i++)
                        {
                            if (Weapon.Shots[i].Done)
                            {
                                Weapon.Shots.RemoveAt(i--);
                            }
                            else if (Weapon.Shots[i].Hitbox.Intersects(x.theHitbox))
                            {
                                x.Hit(Weapon.Damage);
                                Weapon.Shots[i].Impact();
                            }
                        }
                    }
                }
            
        }

        #region Private methods
        /// <summary>
        /// Turns held keys into speed changes, jumps, shots and weapon switches; horizontal
        /// acceleration is scaled by elapsed, so its constants are per second.
        /// </summary>
        private void KeyboardInput()
        {

            KeyboardState KS = Keyboard.GetState();

            if (KS.IsKeyDown(Keys.Left) && !KS.IsKeyDown(Keys.Right))
            {
                // Reversing brakes harder: pressing Left while moving right removes 2200 px/s per
                // second instead of 1000, about 36.7 versus 16.7 per step at 60 frames per second.
                if (Speed.X > 0)
                    Speed.X -= (BreakDifference + MoveAcceleration)*elapsed;
                else
                    Speed.X -= MoveAcceleration*elapsed;
                Direction = direction.Left;
            }
            if (KS.IsKeyDown(Keys.Right) && !KS.IsKeyDown(Keys.Left))
            {
                if(Speed.X < 0)
                    Speed.X += (BreakDifference + MoveAcceleration)*elapsed;
                else
                Speed.X += MoveAcceleration*elapsed;
                Direction = direction.Right;
            }
            if (KS.IsKeyDown(Keys.Up) && !KS.IsKeyDown(Keys.Down) && JumpBuffer >= JumpCooldown)
            {
                // A jump starts only from the ground, and resetting JumpBuffer makes the next one
                // wait JumpCooldown ms.
                if ((State == state.Running || State == state.Idle))
                {
                    InitiateJump(true);
                    JumpBuffer = 0;
                }
            }
            // Friction applies when no direction is held, or when both are held on the ground; in
            // the air with both keys held, the horizontal speed is kept.
            if ((!KS.IsKeyDown(Keys.Right) && !KS.IsKeyDown(Keys.Left)) ||
                (KS.IsKeyDown(Keys.Right) && KS.IsKeyDown(Keys.Left) && State != state.Jumping && State != state.Falling))
            {
                SlowSpeedDown(new Vector2(MoveAcceleration, 0));
            }
            // Fires on every frame that Space is held, and any rate limit is left to the weapon's
            // Shoot. The shot starts at the player's position raised by the stand texture height
            // minus 50, heading +1 for right and -1 for left.
            if (KS.IsKeyDown(Keys.Space))
            {
                if (Direction == direction.Right)
                {
                    MyWeapon[CurrentWeapon].Shoot(Position - new Vector2(0, playerStandTexture.Height - 50), 1f, content);
                }
                else
                {
                    MyWeapon[CurrentWeapon].Shoot(Position - new Vector2(0, playerStandTexture.Height - 50), -1f, content);
                }
                ShootBuffer = 0;
            }

            if (KS.IsKeyDown(Keys.Tab) && ChangeWeaponBuffer >= ChangeWeaponCD)
            {
                ChangeWeaponBuffer = 0;
                CurrentWeapon++;
                // Wraps from the last weapon back to the first.
                if (CurrentWeapon > MyWeapon.Count - 1)
                {
                    CurrentWeapon = 0;
                }
            }

            // The number keys pick a weapon directly and ignore the switch cooldown; when several
            // are held, the last one checked, the highest, wins.
            if (KS.IsKeyDown(Keys.D1))
            {
                CurrentWeapon = 0;
            }
            if (KS.IsKeyDown(Keys.D2))
            {
                CurrentWeapon = 1;
            }
            if (KS.IsKeyDown(Keys.D3))
            {
                CurrentWeapon = 2;
            }
            if (KS.IsKeyDown(Keys.D4))
            {
                CurrentWeapon = 3;
            }

        }

        /// <summary>
        /// Recomputes the ground segment, slope and ground point, advances the hit and jump timers,
        /// applies gravity while airborne, and then settles the state from speed and height.
        /// </summary>
        private void ApplyPhysics(GameTime theGameTime, List<Vector2> WayPoints)

        {
            // The order matters: CalculateKSlope needs the new WayPointIndex, and CalculateYPoint
            // reads the new KSlope.
            WayPointIndex = CalculateClampWayPoints(WayPoints);
            KSlope = CalculateKSlope(WayPoints);
            YSlope = CalculateYPoint(WayPoints);

            if (GodModeBuffer < JumpCooldown)
            {
                GodModeBuffer += theGameTime.ElapsedGameTime.Milliseconds;
            }

            if(JumpBuffer < JumpCooldown)
            {
                JumpBuffer += theGameTime.ElapsedGameTime.Milliseconds;
            }

            //FALLING THE UPDATED SYSTEM

            if (State == state.Falling)
            {

                // Gravity adds 4000 px/s each second. Upward speed is capped at JumpMaxSpeed
                // (1100) and downward speed at FallingMaxSpeed (600), while air control is capped
                // at 550 px/s.
                Speed.Y += Gravity.Y * elapsed;
                Speed.Y = MathHelper.Clamp(Speed.Y, -JumpMaxSpeed, FallingMaxSpeed);
                Speed.X = MathHelper.Clamp(Speed.X, -FallingMaxSpeedX, FallingMaxSpeedX);

                // The player lands when the next step would cross the ground line while moving
                // down, but only if it would end no more than one hitbox height (110 px) below
                // that line. Landing copies the slope into the vertical speed so the player keeps
                // following the ground.
                if (Position.Y + (Speed.Y * elapsed) > YSlope.Y && !(Position.Y + (Speed.Y * elapsed) > (YSlope.Y + Hitbox.Height)) && Speed.Y > 0)
                {
                    Position.Y = YSlope.Y;
                    Speed.Y = Speed.X * KSlope;
                }

            }

            // These checks run one after another, so a later one can override an earlier one in
            // the same call; for example, an Idle result becomes Falling if the player is more
            // than 10 px off the ground.
            if (Speed==Vector2.Zero&&State!=state.Jumping)
            {
                State = state.Idle;
            }
            if (Speed.X != 0 && Position.Y == YSlope.Y && State!=state.Jumping)
            {
                State = state.Running;
            }
            if ((State != state.Jumping && State != state.Falling) && MathHelper.Clamp(Position.Y, YSlope.Y - 10, YSlope.Y + 10) != Position.Y)
            {
                State = state.Falling;
            }

            // While running, the player is pinned to the ground and Speed.Y follows the slope; for
            // example, Speed.X 500 on slope -0.5 gives Speed.Y -250, so the step climbs with the
            // ground.
            if (State == state.Running)
            {
                Speed.X = MathHelper.Clamp(Speed.X, -MaxMoveSpeed, MaxMoveSpeed);
                Speed.Y = Speed.X*KSlope ;
                Position.Y = YSlope.Y;
            }

            // After the running snap, any remaining gap from the ground height, even one inside
            // the 10 px tolerance above, puts an Idle player into Falling.
            if (State!=state.Jumping && State != state.Falling)
            {
                if (Position.Y != YSlope.Y)
                {
                        State = state.Falling;
                        
                }
            }
            
            // Jumping lasts only until this point, so the step that starts a jump skips gravity
            // and the landing check. From the next step on, Falling clamps Speed.Y to -1100, so
            // the full -1500 jump speed moves the player for one step only.
            if (State==state.Jumping)
            {
                State = state.Falling;
            }
        }

        /// <summary>
        /// Stops horizontal motion into obstacles and handles landing on mobs; it only changes
        /// speeds and never pushes the player out of an overlap.
        /// </summary>
        private void CollisionDetection(List<Rectangle> Obstacles)
        {
            foreach (var Obstacle in Obstacles)
            {
                if (Hitbox.Intersects(Obstacle))
                {
                    // An obstacle blocks rightward motion when its left edge is to the right of
                    // Position.X - 5 and the hitbox top is above the obstacle's bottom + 10; the
                    // else branch mirrors this for leftward motion.
                    if (Obstacle.Left + 5 > Position.X && Speed.X > 0 && Hitbox.Top < Obstacle.Bottom + 10)
                    {
                        Speed.X = 0;

                        
                    }
                    else if (Obstacle.Right - 5 < Position.X && Speed.X < 0 && Hitbox.Top < Obstacle.Bottom + 10)
                    {
                        Speed.X = 0;
                        
                    }
                    
                }
            }

            foreach (var MobInstance in Mob.MobList)
            {
                if (Hitbox.Intersects(MobInstance.theHitbox))
                {
                   // A stomp needs the hitbox bottom above the mob's centre while the player moves
                   // down. The mob takes 0.4 damage and the player bounces up at 800 px/s, with up
                   // to 550 px/s of sideways boost; side contact does nothing here.
                   if (Hitbox.Bottom < MobInstance.theHitbox.Center.Y && Speed.Y > 0)
                    {
                        MobInstance.Hit(0.4f);
                        Level.Splatts.Add(new EffectAni(content, new Vector2(Position.X, Position.Y - 90), "Player/Graphics/SplattAni", 6, 20));
                        Boing[GSLevel.rand.Next(0, Boing.Count)].Play();
                        InitiateJump(false,550f,800);
                    
                    }
                    
                }
            }
        }
        
        /// <summary>
        /// Adds a sideways boost in the held arrow's direction, skipped once Speed.X has reached
        /// 1050 that way. It then sets at least 1500 px/s of upward speed, without lowering a
        /// faster upward speed left by a knock-back.
        /// </summary>
        public void InitiateJump(bool SoundOn)
        {
            KeyboardState KS = Keyboard.GetState();
            if (SoundOn)
            {
                // The index range 0 to 2 relies on the three jump sounds loaded in the
                // constructor.
                Jumps[GSLevel.rand.Next(0, 3)].Play();
            }
            if (KS.IsKeyDown(Keys.Right) && Speed.X < 1050f)
            {
                Speed.X += JumpInitialSpeedX;
            }
            else if (KS.IsKeyDown(Keys.Left) && Speed.X > -1050f)
            {
                Speed.X += -JumpInitialSpeedX;

            }
            if (Speed.Y > -JumpInitialSpeedY)
            {
                Speed.Y = -JumpInitialSpeedY;
            }
            State = state.Jumping;

            

        }

        /// <summary>
        /// Overloaded InitiateJump with custom horizontal and vertical jump speeds.
        /// </summary>
        public void InitiateJump(bool SoundOn, float SpeedX, float SpeedY)
        {
            // Follows the same rules as the other overload but takes the speeds from the caller;
            // the stomp in CollisionDetection passes 550 and 800, a lower jump than the keyboard
            // one.
            KeyboardState KS = Keyboard.GetState();
            if (SoundOn)
            {
                Jumps[GSLevel.rand.Next(0, 3)].Play();
            }
            if (KS.IsKeyDown(Keys.Right) && Speed.X < 1050f)
            {
                Speed.X += SpeedX;
            }
            else if (KS.IsKeyDown(Keys.Left) && Speed.X > -1050f)
            {
                Speed.X += -SpeedX;

            }
            if (Speed.Y > -SpeedY)
            {
                Speed.Y = -SpeedY;
            }
            State = state.Jumping;



        }

        /// <summary>
        /// Either adds to or replaces the current speed, caps upward speed at 7000 px/s, and forces
        /// Falling so that the next ApplyPhysics applies gravity and landing to the result.
        /// </summary>
        public void KnockBack(Vector2 Direction, bool Addition)
        {
            if (Addition)
            {
                Speed += Direction;
            }
            else
            {
                Speed = Direction;
            }
            if (Speed.Y < -7000f)
            {
                Speed.Y = -7000f;
            }
            State = state.Falling;
        }

        /// <summary>
        /// Returns the first i whose span from WayPoints[i-1].X to WayPoints[i].X contains
        /// Position.X, so a point on a shared end matches the earlier segment. If no segment
        /// matches, it returns 0.
        /// </summary>
        private int CalculateClampWayPoints(List<Vector2> WayPoints)  
        {
            int WayPointIndex = 0;
            for (int i = 1; i < WayPoints.Count; i++)
            {
                if (MathHelper.Clamp(Position.X, WayPoints[i - 1].X, WayPoints[i].X) == Position.X)
                {
                    WayPointIndex = i;
                    break;
                }
            }
            return WayPointIndex;
        }

        /// <summary>
        /// The slope is dy/dx of the segment in screen coordinates, so a negative value means the
        /// ground rises to the right; points (0, 400) and (200, 300) give (400-300)/(0-200) = -0.5.
        /// </summary>
        private float CalculateKSlope(List<Vector2> WayPoints)
        {
            float KSlope = 0f;
            if (MathHelper.Clamp(Position.X, WayPoints[WayPointIndex - 1].X, WayPoints[WayPointIndex].X) == Position.X)
            {
                KSlope = (WayPoints[WayPointIndex - 1].Y - WayPoints[WayPointIndex].Y) / (WayPoints[WayPointIndex - 1].X - WayPoints[WayPointIndex].X);
            }
            // Any slope steeper than 2 either way, and NaN or infinity from a vertical segment, is
            // treated as flat; the result is then rounded to two decimals.
            if (!(KSlope >= -2 && KSlope <= 2))
            {
                KSlope = 0;
            }
            return (float)Math.Round(KSlope, 2);
        }//Must be here because of Speed calculation in GettingYPoint.

        private Vector2 CalculateYPoint(List<Vector2> WayPoints) // Will return a vector to OverWrite Y and Position.Y
        {
            Vector2 GettedYPoint = new Vector2(0, 0);
            // At either end point, with both X values rounded to whole pixels, that end point's Y
            // is used directly; otherwise the Y is interpolated along the slope. Outside the
            // segment the result stays (0, 0).
            if (Math.Round(WayPoints[WayPointIndex].X, 0) == Math.Round(Position.X, 0) || Math.Round(WayPoints[WayPointIndex - 1].X, 0) == Math.Round(Position.X, 0))
            {
                GettedYPoint = new Vector2(Position.X, Math.Round(WayPoints[WayPointIndex].X, 0) == Math.Round(Position.X, 0) ? WayPoints[WayPointIndex].Y : WayPoints[WayPointIndex - 1].Y);
            }
            else if (MathHelper.Clamp(Position.X, WayPoints[WayPointIndex - 1].X, WayPoints[WayPointIndex].X) == Position.X)
            {


                // With the segment above, X = 100 gives -0.5 * (100 - 0) + 400 = 350. A steep
                // segment has KSlope 0, so across it this returns the left end point's height.
                float FindingYPoint = ((KSlope * (Position.X - WayPoints[WayPointIndex - 1].X)) + WayPoints[WayPointIndex - 1].Y);
                GettedYPoint = new Vector2(Position.X, (float)Math.Round(FindingYPoint, 2)); //We arent applying it yet, we want a return not an oper write.
            }

            return new Vector2((float)Math.Round(GettedYPoint.X, 0), (float)Math.Round(GettedYPoint.Y, 0));
        }

        /// <summary>
        /// Speeds inside plus or minus SlowinSpeed.X (1000 from the caller) stop at once; larger
        /// ones lose a flat 1000 per call, not scaled by elapsed. For example, 1100 drops to 100 on
        /// one call and to 0 on the next.
        /// </summary>
        private void SlowSpeedDown(Vector2 SlowinSpeed)
        {
            if (MathHelper.Clamp(Speed.X, -SlowinSpeed.X, SlowinSpeed.X) == Speed.X && Speed.X != 0)
            {
                Speed.X = 0;
            }
            else
            {
                if (Speed.X > 0)
                {
                    Speed.X -= SlowinSpeed.X;
                }
                if (Speed.X < 0)
                {
                    Speed.X += SlowinSpeed.X;
                }
            }
        }

        private void CheckDirection()
        {
            if (Direction == direction.Right)
            {
                // The sheets are mirrored when facing right, so their unflipped art faces left.
                spriteEffect = SpriteEffects.FlipHorizontally;
            }
            else
            {
                spriteEffect = SpriteEffects.None;
            }

            // A running player that has come to a full stop is shown as idle.
            if (Speed.X == 0 && Speed.Y == 0 && State == state.Running)
            {
                State = state.Idle;
            }


        }//Changes the direction with the sprite.

        /// <summary>
        /// Picks the sheet (CurrentTexture) from the state and advances the frame counter with
        /// timing set per sheet; comparing with PreviousTexture detects a sheet change so the
        /// counter restarts.
        /// </summary>
        private void ChoiceOfFrame(GameTime theGameTime)
        {
            // While falling within 30 px of the ground, the previous sheet is kept, so small drops
            // along slopes keep the run or stand sheet.
            if (State == state.Falling && (MathHelper.Clamp(Position.Y, YSlope.Y - FallingMarginLimit, YSlope.Y + FallingMarginLimit) != Position.Y))
            {
                CurrentTexture = 2;
            }

            if (State == state.Running)
            {
                CurrentTexture = 1;
            }

            if (State == state.Idle)
            {
                CurrentTexture = 0;

            }

            #region Switch Statement for Texture
            switch (CurrentTexture)
            {
                case 0: //Stand

                    if (PreviousTexture != CurrentTexture) //Checks if the texture from last frame was different from the current one
                    {
                        CurrentFrame = Vector2.Zero; //Resets the frames of the previous texture if so
                    }

                    break;
                case 1: //Run
                    // The run sheet has ten frames, 0 to 9, advanced every 60 ms once the player
                    // moves; with Speed.X at zero, SheetMinimumTime keeps whatever value was set
                    // last.
                    SheetBuffer += theGameTime.ElapsedGameTime.Milliseconds;
                    if(Speed.X != 0)
                    {
                        SheetMinimumTime = 60;
                    }

                    if (PreviousTexture != CurrentTexture)
                    {
                        SheetBuffer = theGameTime.ElapsedGameTime.Milliseconds;
                        CurrentFrame = Vector2.Zero;
                    }
                    else if (SheetBuffer >= SheetMinimumTime) //If it keeps the same texture, and the buffer timer is over a certain constant
                    {
                        SheetBuffer = 0; //We reset the buffer timer
                        if (CurrentFrame.X+1 < 10f)
                        {
                            CurrentFrame.X++;
                        }
                        else
                        {
                            CurrentFrame.X = 0;
                        }
                    }
                    break;
                case 2: //In the Air

                    SheetBuffer += theGameTime.ElapsedGameTime.Milliseconds;
                    SheetMinimumTime = 120;

                    if (PreviousTexture != CurrentTexture)
                    {
                        // The air sheet starts at frame 8 and counts down every 120 ms: 8, 7, 6,
                        // 5, 4, and then it loops 6, 5, 4.
                        CurrentFrame.X = 8;
                        SheetBuffer = theGameTime.ElapsedGameTime.Milliseconds;
                    }
                    else if (SheetBuffer >= SheetMinimumTime)
                    {
                        SheetBuffer = 0;
                        if (CurrentFrame.X-1 > 3)
                        {
                            CurrentFrame.X--;
                        }
                        else
                        {
                            CurrentFrame.X = 6;
                        }
                    }

                    break;
            }
            #endregion

            PreviousTexture = CurrentTexture; //Assigning the previous Texture on the back

        }

        #endregion

        /// <summary>
        /// Draws the weapon bar, the player sprite relative to the camera, each weapon's shots and
        /// the health icons, after first settling the slope rotation.
        /// </summary>
        public void Draw(SpriteBatch aSprite)
        {
            #region Slopes Update

                // For a positive slope, atan(-1/k) + π/2 equals atan(k); k = 1 gives -π/4 + π/2 =
                // π/4, so both branches tilt the sprite by the slope angle. In the air on a sloped
                // segment, the last rotation is kept.
                if (KSlope > 0)
                {
                    if (State == state.Running || State == state.Idle)
                    {
                        rotation = (float)Math.Atan(-1f/KSlope)+MathHelper.PiOver2; //Need the slop turns on X=0
                    }
                }
                if (KSlope < 0)
                {
                    if (State == state.Running || State == state.Idle)
                    {
                        rotation = (float)Math.Atan(KSlope);
                    }
                }
                if (KSlope==0)
                {
                    rotation = 0f;
                }
            #endregion

            for (int i = 0; i < MyWeapon.Count; i++)
            {
                // Icon alpha follows the weapon's CDTime value, and when it reports 255 the icon
                // is drawn green at full opacity. The selected weapon is drawn 1.5 times larger,
                // and icons sit 100 px apart starting at x = 70.
                Color IconColor = new Color(100, 255, 255, (int)MyWeapon[i].CDTime());
                float scales = 1;

                if (i == CurrentWeapon)
                {
                    scales = 1.5f;
                }
                if (MyWeapon[i].CDTime() == 255)
                {
                    IconColor = new Color(50, 255, 50, 255);
                }
                
                aSprite.Draw(WepIcon, new Vector2((70 + i * 100), 0), Weapon.Icon[i], IconColor, 0f, Vector2.Zero, scales,SpriteEffects.None,0f);
                
            }
            // The origin is half the stand texture's width and its full height, so the sprite
            // extends upward from Position and rotates around that point.
            aSprite.Draw(Textures[CurrentTexture],Position - Camera.Position, sheetFrame, new Color(255, 255, 255, 255), rotation, new Vector2(playerStandTexture.Width/2, playerStandTexture.Height), Scale, spriteEffect, 0f);
            foreach (Weapon Weapon in MyWeapon)
            {
                Weapon.Draw(aSprite);
            }

            // Icons shrink as HP grows (scale 1.5 - HP/5, giving 0.5 at 5 HP and 1.3 at 1 HP), and
            // the row is centred on x = 640. HPWT and OddHP move the start left by whole and half
            // icon widths; with HP 3 and width w, the scale is 0.9 and the first icon sits at 640
            // - 1.35w, so three icons 0.9w wide span 2.7w around 640.
            for (int i = 1; i <= _HP; i++)
            {
                float scale = 1.5f - _HP / 5f;
                int HPWT = _HP / 2;
                double HalfHP = _HP / 2f;
                double OddHP = HalfHP - (_HP / 2);
                if(OddHP != 0)
                {
                    OddHP = 1;
                }
                else
                {
                    OddHP = 0;
                }
                aSprite.Draw(HPBar, new Vector2((i - 1) * (HPBar.Width * scale) + (640 - (HPBar.Width * scale) * HPWT - (((HPBar.Width * scale) / 2) * (int)OddHP)), 8), new Rectangle(0, 0, 90,90), Color.White, 0f, new Vector2(0,0), scale,SpriteEffects.None,0f);
            }
        }

    }
}
