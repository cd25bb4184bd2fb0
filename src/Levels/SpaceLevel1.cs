/*
 * Builds and runs one horizontally tiled level. LoadContent fills background layers, a long path
 * of waypoints, obstacles and one checkpoint, then sets the death margin, start point, horizontal
 * bounds and camera limits. It creates the player from those values and only then calls
 * base.LoadContent. Update defers to the base update and then raises levelChange whenever the
 * player stands inside a fixed box at the right end of the map.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using static Teleportationman.GameStateManagement.GameStateHandler;
using Teleportationman.Entities;

namespace Teleportationman.Levels
{
    /// <summary>
    /// Declares no fields of its own; every name it assigns is declared outside this class.
    /// </summary>
    sealed class SpaceLevel1 : Level
    {
        /// <summary>
        /// Passes the fixed name "SpaceLevel1", the same string PlayMenu sends for this level's
        /// entry; LevelIndex comes from the caller.
        /// </summary>
        public SpaceLevel1(IServiceProvider Service, LevelEventHandler lEventHandler, MenuEventPopupHandler MEPHandler, int LevelIndex)
            : base("SpaceLevel1", Service, lEventHandler, MEPHandler, LevelIndex)
        {
        }

        public override void LoadContent(IServiceProvider Service)
        {
            // A new ContentManager rooted at Content is created on each call. It is assigned
            // before any loading call below and is later handed to Player1.
            theContentManager = new ContentManager(Service, @"Content");

            // Layer 0 has five tiles 1280 apart, at x 0, 1280, 2560, 3840 and 5120; 5120 + 1280 =
            // 6400, the right value later given to Boundry. Its last value is 0.1f, where the
            // ground layer uses 1f.
            BackgroundLists(@"Background/Tile1_C1_R1", new Vector2(0, 0), 0, 1f, 0.1f);
            BackgroundLists(@"Background/Tile2_C2_R1", new Vector2(1280, 0), 0, 1f, 0.1f);
            BackgroundLists(@"Background/Tile3_C3_R1", new Vector2(2560, 0), 0, 1f, 0.1f);
            BackgroundLists(@"Background/Tile4_C4_R1", new Vector2(3840, 0), 0, 1f, 0.1f);
            BackgroundLists(@"Background/Tile5_C5_R1", new Vector2(5120, 0), 0, 1f, 0.1f);

            // Layer 1 reuses the same x positions at y 0 but with 1f for both trailing values.
            BackgroundLists(@"Ground/Tile1_C1_R1", new Vector2(0, 0), 1, 1f, 1f);
            BackgroundLists(@"Ground/Tile2_C2_R1", new Vector2(1280, 0), 1, 1f, 1f);
            BackgroundLists(@"Ground/Tile3_C3_R1", new Vector2(2560, 0), 1, 1f, 1f);
            BackgroundLists(@"Ground/Tile4_C4_R1", new Vector2(3840, 0), 1, 1f, 1f);
            BackgroundLists(@"Ground/Tile5_C5_R1", new Vector2(5120, 0), 1, 1f, 1f);

            // Layer 2 sits lower, at y 400, and uses 1.5f for both trailing values.
            BackgroundLists(@"Front/Tile1_C1_R1", new Vector2(0, 400), 2, 1.5f, 1.5f);
            BackgroundLists(@"Front/Tile2_C2_R1", new Vector2(1280, 400), 2, 1.5f, 1.5f);
            BackgroundLists(@"Front/Tile3_C3_R1", new Vector2(2560, 400), 2, 1.5f, 1.5f);
            BackgroundLists(@"Front/Tile4_C4_R1", new Vector2(3840, 400), 2, 1.5f, 1.5f);
            BackgroundLists(@"Front/Tile5_C5_R1", new Vector2(5120, 400), 2, 1.5f, 1.5f);

            // Index 2 is the front layer. It is added to RepeatLayer before InitializeBackgrounds,
            // which runs only after all fifteen tiles are queued.
            RepeatLayer.Add(2);
            InitializeBackgrounds();
            #region Way Points

            // Four points at y 10000, added from x 8000 down to 1000, come before the path that
            // starts at x 1.
            AddWayPoints(8000, 10000);
            AddWayPoints(6000, 10000);
            AddWayPoints(4000, 10000);
            AddWayPoints(1000, 10000);

            // From here x grows point by point. The player start (10, 411) set below falls between
            // the first two points, (1, 411) and (17, 405).
            AddWayPoints(   1f , 411f );
            AddWayPoints(  17f , 405f );
            AddWayPoints(  53f , 408f );
            AddWayPoints(  98f , 406f );
            AddWayPoints( 135f , 408f );
            AddWayPoints( 174f , 407f );
            AddWayPoints( 224f , 411f );
            AddWayPoints( 274f , 411f );
            AddWayPoints( 316f , 414f );
            AddWayPoints( 363f , 414f );
            AddWayPoints( 397f , 414f );
            AddWayPoints( 428f , 412f ); 
            AddWayPoints( 458f , 412f ); 
            // At x 471 the path goes from y 418 to 10000 and stays there to x 605, where it comes
            // back at 412. The value 10000 lies far past the _YDeathMargin of 900 set below.
            AddWayPoints( 471f , 418f ); 
            AddWayPoints( 471f , 10000); 
            AddWayPoints( 605f , 10000); 
            AddWayPoints( 605f , 10000); 

            AddWayPoints( 605f , 412f );
            AddWayPoints( 610f , 406f );
            AddWayPoints( 621f , 399f );
            AddWayPoints( 646f , 400f );
            AddWayPoints( 670f , 400f );
            AddWayPoints( 696f , 402f );
            AddWayPoints( 724f , 400f );
            AddWayPoints( 755f , 404f );
            AddWayPoints( 776f , 402f );
            AddWayPoints( 793f , 402f );
            AddWayPoints( 814f , 398f );
            AddWayPoints( 835f , 396f );
            AddWayPoints( 852f , 400f );
            AddWayPoints( 863f , 404f );
            AddWayPoints( 868f , 413f );
            // Between x 868 and 872 the path steps from 413 to 610 with no 10000 run, so the
            // course continues at the new height.
            AddWayPoints( 872f , 610f ); 
            AddWayPoints( 890f , 609f ); 
            AddWayPoints( 909f , 613f ); 
            AddWayPoints( 930f , 609f ); 
            AddWayPoints( 943f , 610f ); 
            AddWayPoints( 950f , 616f );
            AddWayPoints( 950f , 616f );
            // Same pattern as at x 471: y 10000 from x 950 to 1092, then the path resumes at
            // (1101, 606).
            AddWayPoints( 950f , 10000);
            AddWayPoints( 1092f, 10000);

            AddWayPoints(1101f, 606f);
            AddWayPoints(1123f, 606f);
            AddWayPoints(1151f, 605f);
            AddWayPoints(1173f, 605f);
            AddWayPoints(1195f, 604f);
            AddWayPoints(1217f, 603f);
            AddWayPoints(1240f, 599f);
            AddWayPoints(1262f, 596f);
            AddWayPoints(1278f, 592f);
            AddWayPoints(1295f, 584f);
            // From x 1278 to 1677, y falls steadily from 592 to 283, a change of 309 over 399 in
            // x.
            AddWayPoints(1309f, 571f);
            AddWayPoints(1326f, 554f);
            AddWayPoints(1347f, 538f);
            AddWayPoints(1369f, 528f);
            AddWayPoints(1390f, 519f);
            AddWayPoints(1406f, 505f);
            AddWayPoints(1421f, 492f);
            AddWayPoints(1442f, 485f);
            AddWayPoints(1461f, 473f);
            AddWayPoints(1479f, 462f);
            AddWayPoints(1496f, 451f);
            AddWayPoints(1517f, 435f);
            AddWayPoints(1529f, 423f);
            AddWayPoints(1547f, 411f);
            AddWayPoints(1561f, 391f);
            AddWayPoints(1580f, 371f);
            AddWayPoints(1597f, 352f);
            AddWayPoints(1610f, 338f);
            AddWayPoints(1627f, 322f);
            AddWayPoints(1645f, 307f);
            AddWayPoints(1657f, 294f);
            AddWayPoints(1665f, 284f);
            AddWayPoints(1677f, 283f);
            AddWayPoints(1685f, 287f);
            // y 10000 from x 1685 to 1780, then the path resumes at 288.
            AddWayPoints(1685f, 10000f);
            AddWayPoints(1780f, 10000f);
            
            AddWayPoints(1780f, 288f);
            AddWayPoints(1783f, 284f);
            AddWayPoints(1791f, 279f);
            AddWayPoints(1807f, 276f);
            AddWayPoints(1819f, 279f);
            AddWayPoints(1840f, 282f);
            AddWayPoints(1855f, 275f);
            AddWayPoints(1875f, 275f);
            AddWayPoints(1893f, 275f);
            AddWayPoints(1905f, 281f);
            AddWayPoints(1918f, 287f);
            // From x 1918 to 1924, y changes from 287 to 257 in one step. Similar steps follow at
            // 2081 (254 to 211), 2241–2245 (205 to 166) and 2417–2423 (160 to 121).
            AddWayPoints(1924f, 257f);
            AddWayPoints(1932f, 245f);
            AddWayPoints(1948f, 236f);
            AddWayPoints(1969f, 234f);
            AddWayPoints(1990f, 236f);
            AddWayPoints(2014f, 238f);
            AddWayPoints(2037f, 238f);
            AddWayPoints(2055f, 243f);
            AddWayPoints(2065f, 252f);
            AddWayPoints(2081f, 254f);
            AddWayPoints(2081f, 211f);
            AddWayPoints(2089f, 198f);
            AddWayPoints(2112f, 191f);
            AddWayPoints(2140f, 192f);
            AddWayPoints(2166f, 191f);
            AddWayPoints(2191f, 191f);
            AddWayPoints(2202f, 194f);
            AddWayPoints(2222f, 203f);
            AddWayPoints(2241f, 205f);
            AddWayPoints(2245f, 166f);
            AddWayPoints(2259f, 156f);
            AddWayPoints(2278f, 149f);
            AddWayPoints(2299f, 149f);
            AddWayPoints(2321f, 152f);
            AddWayPoints(2345f, 152f);
            AddWayPoints(2366f, 151f);
            AddWayPoints(2381f, 151f);
            AddWayPoints(2396f, 161f);
            AddWayPoints(2417f, 160f);
            AddWayPoints(2423f, 121f);
            AddWayPoints(2431f, 109f);
            AddWayPoints(2440f, 102f);
            AddWayPoints(2455f, 100f);
            AddWayPoints(2470f, 102f);
            AddWayPoints(2490f, 104f);
            AddWayPoints(2509f, 103f);
            AddWayPoints(2526f, 103f);
            AddWayPoints(2535f, 107f);
            AddWayPoints(2546f, 115f);
            // Near x 2550 the path goes from 128 to 209 within one unit of x, runs flat to 2580
            // and returns to 169 at 2581.
            AddWayPoints(2550f, 128f);
            AddWayPoints(2551f, 209f);
            AddWayPoints(2580f, 209f);
            AddWayPoints(2581f, 169f);
            AddWayPoints(2589f, 161f);
            AddWayPoints(2603f, 154f);
            AddWayPoints(2622f, 151f);
            AddWayPoints(2647f, 154f);
            AddWayPoints(2663f, 151f);
            AddWayPoints(2678f, 151f);
            AddWayPoints(2692f, 151f);
            AddWayPoints(2707f, 153f);
            AddWayPoints(2719f, 161f);
            // From (2719, 161) the path jumps to 436 at x 2736 without a 10000 run between them.
            AddWayPoints(2736f, 436f);
            AddWayPoints(2757f, 436f);
            AddWayPoints(2781f, 436f);
            AddWayPoints(2795f, 431f);
            AddWayPoints(2816f, 423f);
            AddWayPoints(2839f, 421f);
            AddWayPoints(2853f, 421f);
            AddWayPoints(2871f, 423f);
            AddWayPoints(2890f, 422f);
            AddWayPoints(2914f, 422f);
            AddWayPoints(2943f, 420f);
            AddWayPoints(2965f, 418f);
            AddWayPoints(2985f, 417f);
            AddWayPoints(3013f, 417f);
            AddWayPoints(3020f, 416f);
            AddWayPoints(3055f, 416f);
            AddWayPoints(3078f, 417f);
            AddWayPoints(3109f, 417f);
            AddWayPoints(3131f, 413f);
            AddWayPoints(3171f, 415f);
            AddWayPoints(3198f, 415f);
            AddWayPoints(3222f, 415f);
            AddWayPoints(3252f, 418f);
            AddWayPoints(3292f, 417f);
            AddWayPoints(3316f, 418f);
            AddWayPoints(3345f, 421f);
            AddWayPoints(3373f, 425f);
            AddWayPoints(3394f, 423f);
            AddWayPoints(3419f, 423f);
            AddWayPoints(3445f, 425f);
            AddWayPoints(3469f, 430f);
            AddWayPoints(3486f, 441f);
            AddWayPoints(3517f, 439f);
            AddWayPoints(3549f, 439f);
            AddWayPoints(3570f, 435f);
            AddWayPoints(3590f, 435f);
            AddWayPoints(3614f, 432f);
            AddWayPoints(3628f, 432f);
            AddWayPoints(3648f, 423f);
            AddWayPoints(3665f, 422f);
            AddWayPoints(3682f, 422f);
            AddWayPoints(3693f, 420f);
            AddWayPoints(3719f, 420f);
            AddWayPoints(3726f, 418f);
            AddWayPoints(3753f, 415f);
            AddWayPoints(3763f, 419f);
            AddWayPoints(3770f, 426f);
            // y 10000 from x 3770 to 3883.
            AddWayPoints(3770f, 10000f);
            AddWayPoints(3883f, 10000f);
            
            AddWayPoints(3883f, 408f);
            AddWayPoints(3885f, 405f);
            AddWayPoints(3899f, 394f);
            AddWayPoints(3919f, 397f);
            AddWayPoints(3944f, 400f);
            AddWayPoints(3957f, 400f);
            AddWayPoints(3971f, 399f);
            AddWayPoints(3991f, 397f);
            AddWayPoints(4018f, 392f);
            AddWayPoints(4040f, 391f);
            AddWayPoints(4047f, 397f);
            AddWayPoints(4056f, 404f);
            AddWayPoints(4056f, 404f);
            // y 10000 from x 4056 to 4129.
            AddWayPoints(4056f, 10000f);
            AddWayPoints(4129f, 10000f);

            AddWayPoints(4129f, 340f);
            AddWayPoints(4135f, 336f);
            AddWayPoints(4141f, 328f);
            AddWayPoints(4155f, 327f);
            AddWayPoints(4171f, 326f);
            AddWayPoints(4181f, 330f);
            AddWayPoints(4200f, 329f);
            AddWayPoints(4215f, 330f);
            AddWayPoints(4236f, 329f);
            AddWayPoints(4255f, 330f);
            AddWayPoints(4269f, 328f);
            AddWayPoints(4285f, 327f);
            AddWayPoints(4298f, 334f);
            // y 10000 from x 4298 to 4341.
            AddWayPoints(4298f, 10000f);
            AddWayPoints(4341f, 10000f);

            AddWayPoints(4341f, 202f);
            AddWayPoints(4348f, 195f);
            AddWayPoints(4359f, 184f);
            AddWayPoints(4373f, 187f);
            AddWayPoints(4396f, 184f);
            AddWayPoints(4407f, 184f);
            AddWayPoints(4433f, 180f);
            AddWayPoints(4456f, 180f);
            AddWayPoints(4467f, 176f);
            AddWayPoints(4483f, 174f);
            AddWayPoints(4502f, 177f);
            AddWayPoints(4520f, 183f);
            // Step from 183 at x 4520 to 124 at 4522.
            AddWayPoints(4522f, 124f);
            AddWayPoints(4531f, 117f);
            AddWayPoints(4548f, 115f);
            AddWayPoints(4570f, 120f);
            AddWayPoints(4585f, 125f);
            AddWayPoints(4608f, 127f);
            AddWayPoints(4616f, 132f);
            AddWayPoints(4635f, 133f);
            AddWayPoints(4663f, 136f);
            AddWayPoints(4684f, 136f);
            AddWayPoints(4706f, 137f);
            AddWayPoints(4722f, 136f);
            AddWayPoints(4744f, 136f);
            AddWayPoints(4757f, 137f);
            AddWayPoints(4775f, 137f);
            AddWayPoints(4804f, 136f);
            AddWayPoints(4819f, 134f);
            AddWayPoints(4837f, 134f);
            AddWayPoints(4858f, 131f);
            AddWayPoints(4886f, 131f);
            AddWayPoints(4906f, 135f);
            AddWayPoints(4928f, 135f);
            AddWayPoints(4947f, 138f);
            AddWayPoints(4955f, 138f);
            AddWayPoints(4977f, 139f);
            AddWayPoints(4993f, 141f);
            AddWayPoints(5012f, 140f);
            AddWayPoints(5031f, 145f);
            AddWayPoints(5039f, 153f);
            // y 10000 from x 5039 to 5142.
            AddWayPoints(5039f, 10000f);
            AddWayPoints(5142f, 10000f);

            AddWayPoints(5142f, 266f);
            AddWayPoints(5152f, 257f);
            AddWayPoints(5162f, 255f);
            AddWayPoints(5177f, 252f);
            AddWayPoints(5201f, 249f);
            AddWayPoints(5219f, 248f);
            AddWayPoints(5251f, 247f);
            AddWayPoints(5278f, 247f);
            AddWayPoints(5303f, 247f);
            AddWayPoints(5323f, 245f);
            AddWayPoints(5341f, 245f);
            AddWayPoints(5369f, 242f);
            AddWayPoints(5386f, 241f);
            AddWayPoints(5402f, 242f);
            AddWayPoints(5417f, 247f);
            AddWayPoints(5417f, 247f);
            AddWayPoints(5427f, 258f);
            AddWayPoints(5427f, 258f);
            // y 10000 from x 5427 to 5650.
            AddWayPoints(5427f, 10000f);
            AddWayPoints(5650f, 10000f);

            AddWayPoints(5650f, 374f);
            AddWayPoints(5654f, 368f);
            AddWayPoints(5666f, 363f);
            AddWayPoints(5679f, 357f);
            AddWayPoints(5691f, 357f);
            AddWayPoints(5719f, 357f);
            AddWayPoints(5732f, 357f);
            AddWayPoints(5755f, 357f);
            AddWayPoints(5779f, 357f);
            AddWayPoints(5810f, 353f);
            AddWayPoints(5825f, 353f);
            AddWayPoints(5848f, 354f);
            AddWayPoints(5874f, 354f);
            AddWayPoints(5889f, 352f);
            AddWayPoints(5889f, 352f);
            AddWayPoints(5900f, 361f);
            // From x 5900 on, every remaining point is at y 10000, up to x 7344. The exit box
            // checked in Update starts at x 6000 and lies in this stretch.
            AddWayPoints(5900f, 10000f);
            AddWayPoints(6039f, 10000f);

            AddWayPoints(6127f, 10000f);
            AddWayPoints(6221f, 10000f);
            AddWayPoints(6321f, 10000f);
            AddWayPoints(6413f, 10000f);

            AddWayPoints(6577f, 10000f);
            AddWayPoints(6689f, 10000f);
            AddWayPoints(6813f, 10000f);
            AddWayPoints(6931f, 10000f);
            AddWayPoints(7084f, 10000f);
            AddWayPoints(7214f, 10000f);
            AddWayPoints(7344f, 10000f);
            #endregion
            
            // Each obstacle's first two numbers sit near the waypoint path. For example, (456,
            // 432) is close to the point (458, 412), 20 away in y.
            AddObstacles( 456,  432, 5 , 16);
            AddObstacles( 619,  411, 7 , 15);
            AddObstacles( 849,  410, 10, 12);
            AddObstacles( 933,  620, 11, 10);
            AddObstacles(1099,  617, 13, 18);
            AddObstacles(1679,  297, 7 , 10);
            AddObstacles(1785,  289, 9 , 15);
            // The obstacles at 1931, 2091, 2255 and 2437 have larger fourth values (52, 63, 52,
            // 56). Each lies a little past one of the path steps at 1918, 2081, 2241 and 2417.
            AddObstacles(1931,  263, 5 , 52);
            AddObstacles(2091,  215, 8 , 63);
            AddObstacles(2255,  169, 8 , 52);
            AddObstacles(2437,  124, 6 , 56);
            // (2530, 128) with a fourth value of 85 sits just before the change from 128 to 209 at
            // x 2550.
            AddObstacles(2530,  128, 14, 85);
            AddObstacles(2593,  174, 9 , 44);
            AddObstacles(2707,  170, 9 , 16);
            AddObstacles(2739,  456, 18, 16);
            // Listed out of x order, (872, 622) lies at the foot of the step from 413 to 610 at x
            // 868–872.
            AddObstacles(872 ,  622, 13, 12);
            AddObstacles(3754,  433, 14, 16);
            AddObstacles(3891,  412, 12, 11);
            AddObstacles(4035,  408, 14, 10);
            AddObstacles(4144,  341, 12, 16);
            AddObstacles(4275,  340, 14, 11);
            AddObstacles(4356,  200, 15, 17);
            // (4534, 137) with 63 sits just past the step from 183 to 124 at x 4520–4522.
            AddObstacles(4534,  137, 13, 63);
            AddObstacles(5020,  159, 11, 16);
            AddObstacles(5159,  267, 8 , 17);
            AddObstacles(5403,  259, 14, 17);
            AddObstacles(5662,  377, 11, 16);
            AddObstacles(5877,  368, 11, 14);
            
            // The name is LevelName plus a slash and a 1-based index. The first checkpoint
            // becomes SpaceLevel1/01. The index counts checkpoints added before this one.
            CheckPoints.Add(new Checkpoint(2800, LevelName + "/0" + (CheckPoints.Count + 1)));

            // 900 is passed to Player1 below, and every 10000 run in the waypoints lies beyond it.
            _YDeathMargin = 900;
            // The start point sits on the first segment of the path, between (1, 411) and (17,
            // 405).
            _PlayerStartPos = new Vector2(10f, 411f);
            // The right value, 6400, is 5 tiles × 1280, the end of the tile row. The left value 1
            // equals the first waypoint's x.
            Boundry = new Vector2(1f, 6400f);
            // The camera's X range ends at 5120, the start of the last tile and 1280 short of
            // Boundry's 6400. BorderY has both ends at 0.
            Camera.BorderX = new Vector2(0, 5120);
            Camera.BorderY = new Vector2(0, 0);
            // The camera starts at the origin, the left end of BorderX.
            Camera.Position = new Vector2(0, 0);
            // Player1 receives the content manager, start point, margin and Boundry at
            // construction, so all four must be set above. Vector2 and int are value types, so
            // assigning these fields again afterwards does not change what the player was given.
            player = new Player1(theContentManager, _PlayerStartPos, _YDeathMargin, Boundry);

            

            // Runs last, once the backgrounds, waypoints, obstacles, checkpoint and player all
            // exist.
            base.LoadContent(Service);

        }

        public override void Update(GameTime theGameTime)
        {
            // The base update runs first, so the exit test reads player.thePosition as it stands
            // after base.Update.
            base.Update(theGameTime);
            // Clamp returns its input unchanged only when it is in range, so both equalities hold
            // only inside x 6000–6400 and y 330–520, bounds included. For example, (6100, 400)
            // passes and raises levelChange, while (5990, 400) clamps X to 6000 and fails. The
            // test runs on every Update, so levelChange is raised on each call while the player
            // stays inside.
            if (MathHelper.Clamp(player.thePosition.Y, 330, 520) == player.thePosition.Y && MathHelper.Clamp(player.thePosition.X, 6000, 6400) == player.thePosition.X) levelChange(this, new LevelEventArgs(true, false, 0));
        }

    }
}
