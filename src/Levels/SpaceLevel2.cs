/*
 * Sets up the data for the SpaceLevel2 level. LoadContent fills the background and ground tile
 * lists, a waypoint path, the obstacles, three checkpoints and the player, and then calls the base
 * Level. Update runs the base level and then requests a level change while the player is inside a
 * box at the far right. The name passed to the base constructor is also the prefix of the
 * checkpoint paths.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;
using System.IO;
using Teleportationman;
using Teleportationman.GameStateManagement;

namespace Teleportationman.Levels
{
    sealed class SpaceLevel2 : Level
    {
        #region Constructors
        /// <summary>
        /// LevelIndex is this level's position in GSLevel's list and is passed to the base
        /// unchanged.
        /// </summary>
        public SpaceLevel2(IServiceProvider Service, GameStateHandler.LevelEventHandler lEventHandler, GameStateHandler.MenuEventPopupHandler MEPHandler, int LevelIndex)
            : base("SpaceLevel2", Service, lEventHandler, MEPHandler, LevelIndex)
        {
        }
        #endregion
        #region Loadcontent

        public override void LoadContent(IServiceProvider Service)
        {
            #region Content/Init Variables

            // A new ContentManager rooted at the Content folder is made on each call.
            theContentManager = new ContentManager(Service, "Content");
            // The five tiles of each layer sit side by side at x 0, 1280, 2560, 3840 and 5120,
            // each 1280 from the last. The background group and the ground group differ only in
            // their last three arguments.
            BackgroundLists("Background/Tile1_C1_R1", new Vector2(0), 0, 1, .1f);
            BackgroundLists("Background/Tile2_C2_R1", new Vector2(1280, 0), 0, 1, .1f);
            BackgroundLists("Background/Tile3_C3_R1", new Vector2(2560, 0), 0, 1, .1f);
            BackgroundLists("Background/Tile4_C4_R1", new Vector2(1280 * 3, 0), 0, 1, .1f);
            BackgroundLists("Background/Tile5_C5_R1", new Vector2(1280 * 4, 0), 0, 1, .1f);

            BackgroundLists("Ground/Tile1_C1_R1", new Vector2(0), 1, 1, 1);
            BackgroundLists("Ground/Tile2_C2_R1", new Vector2(1280, 0), 1, 1, 1);
            BackgroundLists("Ground/Tile3_C3_R1", new Vector2(2560, 0), 1, 1, 1);
            BackgroundLists("Ground/Tile4_C4_R1", new Vector2(1280 * 3, 0), 1, 1, 1);
            BackgroundLists("Ground/Tile5_C5_R1", new Vector2(1280 * 4, 0), 1, 1, 1);
            // Called only after all ten tiles are listed, so it sees both full groups.
            InitializeBackgrounds();

            #endregion
            #region Level/WayPoint

            // Points go in non-decreasing x order, from -855 to 7322. Stretches at y 10000 lie far
            // past the 900 given as _YDeathMargin, and every point left of x -5 is at that depth.
            AddWayPoints(-855,10000);
            AddWayPoints(-692,10000);
            AddWayPoints(-599,10000);
            AddWayPoints(-494,10000);
            AddWayPoints(-386, 10000);
            AddWayPoints(-291, 10000);
            AddWayPoints(-146, 10000);
            AddWayPoints(-28, 10000);
            AddWayPoints(-5, 10000);
            // The first raised point, (-5, 565), has the same y as _PlayerStartPos (10, 565). The
            // repeated x -5 makes a vertical step from 10000 up to 565.
            AddWayPoints(-5, 565);
            AddWayPoints(3, 556);
            AddWayPoints(19, 552);
            AddWayPoints(28, 548);
            AddWayPoints(38, 546);
            AddWayPoints(54, 548);
            AddWayPoints(74, 550);
            AddWayPoints(98, 549);
            AddWayPoints(114, 549);
            AddWayPoints(141, 549);
            AddWayPoints(163, 545);
            AddWayPoints(181, 544);
            AddWayPoints(196, 538);
            AddWayPoints(215, 533);
            AddWayPoints(245, 529);
            AddWayPoints(257, 525);
            AddWayPoints(282, 514);
            AddWayPoints(303, 507);
            AddWayPoints(326, 501);
            AddWayPoints(339, 494);
            AddWayPoints(358, 489);
            AddWayPoints(383, 483);
            AddWayPoints(400, 477);
            AddWayPoints(417, 474);
            AddWayPoints(436, 472);
            AddWayPoints(452, 469);
            AddWayPoints(467, 472);
            AddWayPoints(481, 471);
            AddWayPoints(493, 475);
            // The two points at x 493 and the two at x 708 drop to 10000 and come back up, cutting
            // a gap 215 wide between the raised stretches. The same pattern separates every later
            // stretch.
            AddWayPoints(493, 10000);
            AddWayPoints(708, 10000);
            AddWayPoints(708, 469);
            AddWayPoints(711, 465);
            AddWayPoints(717, 457);
            AddWayPoints(727, 454);
            AddWayPoints(741, 454);
            AddWayPoints(749, 456);
            AddWayPoints(761, 462);
            AddWayPoints(773, 459);
            AddWayPoints(789, 460);
            AddWayPoints(797, 463);
            AddWayPoints(808, 466);
            AddWayPoints(814, 468);
            // Gap from 814 to 956, 142 wide. The next stretch runs at y 367–383, smaller values
            // than the 454–469 of the stretch before.
            AddWayPoints(814, 10000);
            AddWayPoints(956, 10000);
            AddWayPoints(956, 383);
            AddWayPoints(958, 375);
            AddWayPoints(967, 370);
            AddWayPoints(981, 367);
            AddWayPoints(995, 367);
            AddWayPoints(1015, 367);
            AddWayPoints(1024, 368);
            AddWayPoints(1037, 372);
            AddWayPoints(1046, 372);
            AddWayPoints(1054, 376);
            // Gap from 1054 to 1180, 126 wide. The stretch that follows stays within y 286–301.
            AddWayPoints(1054, 10000);
            AddWayPoints(1180, 10000);
            AddWayPoints(1180, 301);
            AddWayPoints(1182, 295);
            AddWayPoints(1190, 287);
            AddWayPoints(1201, 286);
            AddWayPoints(1215, 288);
            AddWayPoints(1231, 287);
            AddWayPoints(1247, 287);
            AddWayPoints(1263, 288);
            AddWayPoints(1272, 291);
            AddWayPoints(1279, 294);
            AddWayPoints(1279, 294);
            // Gap from 1279 to 1370, 91 wide. It leads to the stretch running to 1980, which has
            // the route's smallest y, 149 at x 1863.
            AddWayPoints(1279, 10000);
            AddWayPoints(1370, 10000);
            AddWayPoints(1370, 216);
            AddWayPoints(1373, 209);
            AddWayPoints(1381, 202);
            AddWayPoints(1394, 196);
            AddWayPoints(1417, 195);
            AddWayPoints(1430, 196);
            AddWayPoints(1453, 196);
            AddWayPoints(1473, 197);
            AddWayPoints(1493, 194);
            AddWayPoints(1516, 188);
            AddWayPoints(1565, 178);
            AddWayPoints(1584, 175);
            AddWayPoints(1606, 171);
            AddWayPoints(1645, 170);
            AddWayPoints(1663, 170);
            AddWayPoints(1690, 170);
            AddWayPoints(1711, 173);
            AddWayPoints(1736, 174);
            AddWayPoints(1750, 171);
            AddWayPoints(1766, 171);
            AddWayPoints(1771, 173);
            AddWayPoints(1783, 175);
            AddWayPoints(1809, 173);
            AddWayPoints(1826, 170);
            AddWayPoints(1843, 166);
            AddWayPoints(1843, 166);
            AddWayPoints(1853, 156);
            AddWayPoints(1863, 149);
            AddWayPoints(1874, 150);
            AddWayPoints(1890, 157);
            AddWayPoints(1900, 161);
            AddWayPoints(1916, 166);
            AddWayPoints(1927, 176);
            AddWayPoints(1933, 187);
            AddWayPoints(1945, 202);
            AddWayPoints(1945, 202);
            AddWayPoints(1955, 206);
            AddWayPoints(1961, 215);
            AddWayPoints(1967, 220);
            AddWayPoints(1978, 229);
            AddWayPoints(1980, 238);
            // Gap from 1980 to 2035, only 55 wide. The next stretch slopes from y 323 down to 417
            // by x 2139.
            AddWayPoints(1980, 10000);
            AddWayPoints(2035, 10000);
            AddWayPoints(2035, 338);
            AddWayPoints(2036, 334);
            AddWayPoints(2038, 331);
            AddWayPoints(2042, 325);
            AddWayPoints(2050, 323);
            AddWayPoints(2061, 323);
            AddWayPoints(2070, 335);
            AddWayPoints(2085, 353);
            AddWayPoints(2096, 363);
            AddWayPoints(2106, 372);
            AddWayPoints(2113, 383);
            AddWayPoints(2121, 393);
            AddWayPoints(2128, 400);
            AddWayPoints(2134, 410);
            AddWayPoints(2139, 417);
            // Gap from 2139 to 2186, 47 wide, the narrowest on the route.
            AddWayPoints(2139, 10000);
            AddWayPoints(2186, 10000);
            AddWayPoints(2186, 484);
            AddWayPoints(2188, 480);
            AddWayPoints(2195, 473);
            AddWayPoints(2202, 470);
            AddWayPoints(2219, 471);
            AddWayPoints(2229, 474);
            AddWayPoints(2244, 475);
            AddWayPoints(2257, 475);
            AddWayPoints(2274, 474);
            AddWayPoints(2289, 475);
            AddWayPoints(2301, 478);
            AddWayPoints(2302, 478);
            AddWayPoints(2311, 480);
            AddWayPoints(2321, 487);
            // Gap from 2321 to 2430, 109 wide. The following stretch stays within y 476–500.
            AddWayPoints(2321, 10000);
            AddWayPoints(2430, 10000);
            AddWayPoints(2430, 500);
            AddWayPoints(2435, 494);
            AddWayPoints(2441, 488);
            AddWayPoints(2451, 485);
            AddWayPoints(2461, 482);
            AddWayPoints(2470, 481);
            AddWayPoints(2488, 483);
            AddWayPoints(2496, 484);
            AddWayPoints(2507, 485);
            AddWayPoints(2526, 486);
            AddWayPoints(2544, 486);
            AddWayPoints(2556, 483);
            AddWayPoints(2572, 479);
            AddWayPoints(2587, 476);
            AddWayPoints(2603, 476);
            AddWayPoints(2611, 478);
            AddWayPoints(2620, 482);
            AddWayPoints(2624, 494);
            // Gap from 2624 to 2851, 227 wide, the widest. The stretch after it has the largest
            // raised y values of the route, 674–713.
            AddWayPoints(2624, 10000);
            AddWayPoints(2851, 10000);
            AddWayPoints(2851, 713);
            AddWayPoints(2855, 708);
            AddWayPoints(2864, 699);
            AddWayPoints(2878, 693);
            AddWayPoints(2897, 691);
            AddWayPoints(2913, 686);
            AddWayPoints(2923, 679);
            AddWayPoints(2940, 674);
            AddWayPoints(2957, 676);
            AddWayPoints(2976, 679);
            AddWayPoints(2998, 677);
            AddWayPoints(3021, 675);
            AddWayPoints(3038, 675);
            AddWayPoints(3059, 676);
            AddWayPoints(3082, 676);
            AddWayPoints(3096, 677);
            AddWayPoints(3108, 686);
            AddWayPoints(3116, 698);
            // Gap from 3116 to 3209, 93 wide. The next stretch is short, 3209–3260, at y 566–605.
            AddWayPoints(3116, 10000);
            AddWayPoints(3209, 10000);
            AddWayPoints(3209, 605);
            AddWayPoints(3211, 598);
            AddWayPoints(3215, 585);
            AddWayPoints(3223, 573);
            AddWayPoints(3232, 568);
            AddWayPoints(3240, 566);
            AddWayPoints(3251, 572);
            AddWayPoints(3256, 580);
            AddWayPoints(3260, 587);
            // Gap from 3260 to 3340, 80 wide, before the short 3340–3376 stretch at y 488–508.
            AddWayPoints(3260, 10000);
            AddWayPoints(3340, 10000);
            AddWayPoints(3340, 508);
            AddWayPoints(3341, 504);
            AddWayPoints(3342, 498);
            AddWayPoints(3348, 492);
            AddWayPoints(3355, 488);
            AddWayPoints(3365, 488);
            AddWayPoints(3371, 495);
            AddWayPoints(3374, 502);
            AddWayPoints(3376, 506);
            // Gap from 3376 to 3519, 143 wide. The following stretch, 3519–4322, is the longest
            // unbroken one, with y between 382 and 443.
            AddWayPoints(3376, 10000);
            AddWayPoints(3519, 10000);
            AddWayPoints(3519, 437);
            AddWayPoints(3520, 434);
            AddWayPoints(3526, 430);
            AddWayPoints(3544, 422);
            AddWayPoints(3555, 421);
            AddWayPoints(3568, 425);
            AddWayPoints(3582, 426);
            AddWayPoints(3600, 421);
            AddWayPoints(3608, 424);
            AddWayPoints(3623, 429);
            AddWayPoints(3637, 435);
            AddWayPoints(3653, 442);
            AddWayPoints(3666, 443);
            AddWayPoints(3687, 441);
            AddWayPoints(3691, 433);
            AddWayPoints(3700, 426);
            AddWayPoints(3721, 416);
            AddWayPoints(3732, 412);
            AddWayPoints(3753, 407);
            AddWayPoints(3764, 408);
            AddWayPoints(3796, 413);
            AddWayPoints(3813, 419);
            AddWayPoints(3823, 419);
            AddWayPoints(3835, 416);
            AddWayPoints(3846, 407);
            AddWayPoints(3855, 404);
            AddWayPoints(3871, 396);
            AddWayPoints(3890, 388);
            AddWayPoints(3900, 385);
            AddWayPoints(3918, 384);
            AddWayPoints(3931, 384);
            AddWayPoints(3945, 384);
            AddWayPoints(3963, 387);
            AddWayPoints(3979, 391);
            AddWayPoints(3994, 394);
            AddWayPoints(4012, 393);
            AddWayPoints(4025, 395);
            AddWayPoints(4033, 399);
            AddWayPoints(4050, 403);
            AddWayPoints(4070, 398);
            AddWayPoints(4088, 388);
            AddWayPoints(4110, 388);
            AddWayPoints(4117, 389);
            AddWayPoints(4139, 397);
            AddWayPoints(4149, 400);
            AddWayPoints(4169, 396);
            AddWayPoints(4185, 395);
            AddWayPoints(4193, 401);
            AddWayPoints(4202, 404);
            AddWayPoints(4221, 405);
            AddWayPoints(4236, 403);
            AddWayPoints(4248, 399);
            AddWayPoints(4269, 395);
            AddWayPoints(4276, 392);
            AddWayPoints(4293, 387);
            AddWayPoints(4304, 382);
            AddWayPoints(4313, 386);
            AddWayPoints(4320, 393);
            AddWayPoints(4322, 398);
            // Gap from 4322 to 4425, 103 wide, before the short stretch 4425–4478 at y 403–417.
            AddWayPoints(4322, 10000);
            AddWayPoints(4425, 10000);
            AddWayPoints(4425, 417);
            AddWayPoints(4425, 417);
            AddWayPoints(4428, 413);
            AddWayPoints(4433, 410);
            AddWayPoints(4441, 403);
            AddWayPoints(4452, 403);
            AddWayPoints(4462, 406);
            AddWayPoints(4469, 409);
            AddWayPoints(4477, 414);
            AddWayPoints(4478, 415);
            // Gap from 4478 to 4597, 119 wide. The next stretch runs 4597–4656 at y 396–415.
            AddWayPoints(4478, 10000);
            AddWayPoints(4597, 10000);
            AddWayPoints(4597, 415);
            AddWayPoints(4597, 412);
            AddWayPoints(4603, 408);
            AddWayPoints(4613, 403);
            AddWayPoints(4625, 398);
            AddWayPoints(4636, 396);
            AddWayPoints(4642, 396);
            AddWayPoints(4650, 399);
            AddWayPoints(4656, 407);
            // Gap from 4656 to 4732, 76 wide, before the stretch 4732–4803 at y 396–414.
            AddWayPoints(4656, 10000);
            AddWayPoints(4732, 10000);
            AddWayPoints(4732, 414);
            AddWayPoints(4734, 410);
            AddWayPoints(4737, 405);
            AddWayPoints(4746, 396);
            AddWayPoints(4757, 396);
            AddWayPoints(4776, 399);
            AddWayPoints(4786, 399);
            AddWayPoints(4795, 400);
            AddWayPoints(4801, 406);
            AddWayPoints(4803, 410);
            AddWayPoints(4803, 410);
            // Gap from 4803 to 5013, 210 wide. The stretch after it, up to 6020, goes from y 504
            // to 255 at x 5662 and then back to 328.
            AddWayPoints(4803, 10000);
            AddWayPoints(5013, 10000);
            AddWayPoints(5013, 504);
            AddWayPoints(5019, 499);
            AddWayPoints(5022, 494);
            AddWayPoints(5036, 493);
            AddWayPoints(5053, 493);
            AddWayPoints(5077, 486);
            AddWayPoints(5088, 487);
            AddWayPoints(5106, 489);
            AddWayPoints(5129, 488);
            AddWayPoints(5153, 488);
            AddWayPoints(5177, 488);
            AddWayPoints(5193, 486);
            AddWayPoints(5219, 484);
            AddWayPoints(5235, 481);
            AddWayPoints(5244, 479);
            AddWayPoints(5261, 478);
            AddWayPoints(5277, 479);
            AddWayPoints(5293, 479);
            AddWayPoints(5313, 479);
            AddWayPoints(5333, 475);
            AddWayPoints(5358, 466);
            AddWayPoints(5363, 466);
            AddWayPoints(5385, 457);
            AddWayPoints(5401, 451);
            AddWayPoints(5422, 447);
            AddWayPoints(5433, 440);
            AddWayPoints(5454, 436);
            AddWayPoints(5472, 429);
            AddWayPoints(5490, 415);
            AddWayPoints(5513, 403);
            AddWayPoints(5526, 394);
            AddWayPoints(5542, 384);
            AddWayPoints(5550, 374);
            AddWayPoints(5560, 364);
            AddWayPoints(5576, 350);
            AddWayPoints(5595, 334);
            AddWayPoints(5604, 321);
            AddWayPoints(5612, 311);
            AddWayPoints(5626, 293);
            AddWayPoints(5633, 288);
            AddWayPoints(5645, 272);
            AddWayPoints(5651, 261);
            AddWayPoints(5662, 255);
            AddWayPoints(5675, 259);
            AddWayPoints(5684, 264);
            AddWayPoints(5700, 267);
            AddWayPoints(5717, 269);
            AddWayPoints(5739, 269);
            AddWayPoints(5759, 269);
            AddWayPoints(5780, 269);
            AddWayPoints(5798, 277);
            AddWayPoints(5810, 280);
            AddWayPoints(5833, 275);
            AddWayPoints(5845, 271);
            AddWayPoints(5863, 269);
            AddWayPoints(5881, 268);
            AddWayPoints(5904, 267);
            AddWayPoints(5920, 272);
            AddWayPoints(5935, 276);
            AddWayPoints(5957, 279);
            AddWayPoints(5968, 283);
            AddWayPoints(5975, 289);
            AddWayPoints(5983, 297);
            AddWayPoints(5990, 302);
            AddWayPoints(6002, 307);
            AddWayPoints(6010, 313);
            AddWayPoints(6015, 322);
            AddWayPoints(6020, 328);
            // After 6020, every point is at y 10000 up to x 7322, which is past the Boundry x of
            // 6400. The level-change box in Update, x 6050–6400, lies over this deep run.
            AddWayPoints(6020, 10000);
            AddWayPoints(6291, 10000);
            AddWayPoints(6426, 10000);
            AddWayPoints(6551, 10000);
            AddWayPoints(6671, 10000);
            AddWayPoints(6761, 10000);
            AddWayPoints(6851, 10000);
            AddWayPoints(6951, 10000);
            AddWayPoints(7046, 10000);
            AddWayPoints(7151, 10000);
            AddWayPoints(7322, 10000);

            #endregion
            #region Level/Obstacles

            #region left room
                // Each obstacle's x falls on a raised stretch of the waypoint path, with a y close
                // to that stretch's points. For example, (475, 478) sits beside the waypoints
                // (481, 471) and (493, 475).
                AddObstacles(475, 478, 10, 12);
            #endregion

            #region Door/bottom room
                AddObstacles(720, 473, 9, 8);
            #endregion

            #region inbetween
                AddObstacles(800, 475, 8, 10);
            #endregion


           //start

            #region Start room
                AddObstacles(965, 382, 6, 13);
                // Both start-room obstacles lie on the 956–1054 stretch: (965, 382) near its first
                // points and (1044, 380) near its end at y 372–376.
                AddObstacles(1044, 380, 5, 10);
            #endregion

            #region Door/Start room
                AddObstacles(1188, 305, 10, 13);
                AddObstacles(1265, 301, 8, 11);
            #endregion

            #region middle passage
                // Sits near the start of the 1370–1980 stretch, whose first point is (1370, 216).
                AddObstacles(1382, 219, 11, 16);
            #endregion

            #region Small jump
                AddObstacles(1948, 247, 14, 14);
            #endregion

            #region left down
                AddObstacles(2031, 354, 8, 23);
            #endregion

            #region middle chunk jump
                AddObstacles(2116, 432, 6, 15);
            #endregion

            #region middle chunk
                AddObstacles(2190, 495, 7, 10);
            #endregion

            #region middle chunk door
                AddObstacles(2312, 496, 5, 17);
            #endregion

            #region middle chunk bottom
                AddObstacles(2446, 510, 8, 13);
            #endregion

            #region filler
                AddObstacles(2610, 495, 7, 11);
            #endregion

            #region right
                AddObstacles(2863, 718, 12, 17);
            #endregion

            #region right entry
                AddObstacles(3096, 710, 10, 15);
            #endregion

            #region right exit
                // Lies on the short 3209–3260 stretch, whose points run y 566–605.
                AddObstacles(3228, 601, 21, 29);
            #endregion

            #region small2
                AddObstacles(3357, 517, 14, 22);
            #endregion

            #region small
                AddObstacles(3525, 447, 12, 16);
            #endregion

            #region almost to top
                AddObstacles(4305, 412, 12, 21);
            #endregion

            #region top straight
                // In these three calls, x plus the third argument lands near the end of the
                // stretch: 4430 + 47 = 4477 against 4478, 4604 + 58 = 4662 against 4656, and 4737
                // + 67 = 4804 against 4803.
                AddObstacles(4430, 429, 47, 13);
            #endregion

            #region early way down
                AddObstacles(4604, 426, 58, 10);
            #endregion

            #region splitfork down
                AddObstacles(4737, 420, 67, 11);
            #endregion

            #region split fork box
                // At the start of the 5013–6020 stretch, whose first point is (5013, 504).
                AddObstacles(5023, 509, 17, 17);
            #endregion

            #region big & scary pit fall in.
                // At x 5998, near the end of the last raised stretch at 6020 and just before the
                // all-deep run.
                AddObstacles(5998, 334, 7, 25);
            #endregion

            #endregion
            #region CheckPoints/("X",, "Y",, "Path",)
            // Count is read before Add, so the paths are LevelName + "/01", "/02" and "/03". The
            // leading 0 is a literal character, not padding. The x values 1700, 2900 and 3900 must
            // stay in increasing order for the count-based numbering to follow the route.
            CheckPoints.Add(new Checkpoint(1700, LevelName + @"/0" + (CheckPoints.Count + 1).ToString()));
            // The checkpoint x values 1700, 2900 and 3900 fall on the raised stretches 1370–1980,
            // 2851–3116 and 3519–4322.
            CheckPoints.Add(new Checkpoint(2900, LevelName + @"/0" + (CheckPoints.Count + 1).ToString()));
            CheckPoints.Add(new Checkpoint(3900, LevelName + @"/0" + (CheckPoints.Count + 1).ToString()));
            #endregion
            #region Player/Level Properties

            // 900 goes to Player1 together with the start position and Boundry. The 10000-deep
            // waypoints lie far beyond it.
            _YDeathMargin = 900;
            _PlayerStartPos = new Vector2(10, 565);
            // The Boundry x of 6400 is 1280 * 5, the right edge of the fifth tile. Camera.BorderX
            // stops at 5120, which is 1280 * 4, the fifth tile's left edge.
            Boundry = new Vector2(1, 6400);
            Camera.BorderX = new Vector2(0, 1280 * 4);
            Camera.BorderY = new Vector2(0);
            Camera.Position = new Vector2(0);
            // Built after _YDeathMargin, _PlayerStartPos and Boundry hold this level's values,
            // because it takes all three as arguments.
            player = new Player1(theContentManager, _PlayerStartPos, _YDeathMargin, Boundry);

            #endregion

            // Called last, so the base level sees the filled lists and the new player.
            base.LoadContent(Service);
        }
        #endregion
        #region Update

        public override void Update(GameTime theGameTime)
        {
            // The base update runs before the check below, so the check uses the position as it
            // stands after that update.
            base.Update(theGameTime);

            // Clamp returns its input unchanged only when the input is in range, so each
            // comparison is an inclusive range test: Y in 330–461 (415 + 46) and X in 6050–6400. A
            // player at (6100, 400) passes both tests; at (6100, 500), Y clamps to 461 and no
            // change is sent. The event is sent on every update while the player stays inside the
            // box.
            if (MathHelper.Clamp(player.thePosition.Y, 330, 415 + 46) == player.thePosition.Y
                && MathHelper.Clamp(player.thePosition.X, 6050, 6400) == player.thePosition.X)
                levelChange(this, new LevelEventArgs(false, true, 6));
        }

        #endregion

    }
}
