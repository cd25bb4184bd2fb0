/*
 * Builds and runs one level. LoadContent fills the inherited lists with music, five checkpoints,
 * background layers, a chain of waypoints, obstacle boxes, script ranges, checkpoint sounds and
 * clouds, then sets the camera limits, creates the player and calls the base class. Update lets
 * the base class run its frame and raises levelChange when the player's X enters 24600 to 25000.
 * While an arena fight is active, Update also pins the player, the camera and every listed mob
 * inside fixed X bounds and spawns timed waves. ExeScripts turns a script number into mob spawns;
 * case 6 records the mob count, adds a lead mob and starts the fight, which Update ends once the
 * mob list shrinks back to that count.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Teleportationman.GameStateManagement;
using Teleportationman.Mobs;



namespace Teleportationman.Levels
{
    /// <summary>
    /// Nearly all of this level's data is hard-coded in LoadContent. Its only behaviour beyond the
    /// base class is the exit check and the arena fight in Update, plus the spawn table in
    /// ExeScripts.
    /// </summary>
    sealed class firstLevel : Level
    {
        

        /// <summary>
        /// Set by ExeScripts case 6. It stays true until Update sees the mob list back at
        /// MobCountBeforeArena. While it is true, Update clamps positions and spawns waves.
        /// </summary>
        bool BossFight = false;
        /// <summary>
        /// Seconds summed from ElapsedGameTime during the fight. Update compares it with 15 and
        /// resets it to 0 on each wave; case 6 starts it at 10.
        /// </summary>
        double WaveTimer = 0;
        /// <summary>
        /// The mob list size that case 6 records just before adding the lead mob. Update's end
        /// condition compares the live count against it.
        /// </summary>
        int MobCountBeforeArena = 0;

        #region Construct

        /// <summary>
        /// Only forwards to the base constructor with the fixed name "firstLevel". No content is
        /// touched here, so none of the level exists until LoadContent runs.
        /// </summary>
        public firstLevel(IServiceProvider Service, GameStateHandler.LevelEventHandler lEventHandler, GameStateHandler.MenuEventPopupHandler MEPHandler, int LevelIndex)
            : base("firstLevel", Service, lEventHandler, MEPHandler, LevelIndex)
        {
            
        }

        public override void LoadContent(IServiceProvider Service)
        {
            // A new ContentManager rooted at "Content". Every asset below, and every mob that
            // ExeScripts and Update spawn later, is loaded through this same instance.
            theContentManager = new ContentManager(Service, "Content");

            MSongs.Add(theContentManager.Load<Song>("Sound/Music/SeedOfFaith"));
            // MSongs[0] is the song just loaded only when the list held nothing before the Add
            // above.
            MediaPlayer.Play(MSongs[0]);
            // MediaPlayer.Volume is a global setting in the 0 to 1 range, so 0.25 stays in force
            // for any song played later.
            MediaPlayer.Volume = 0.25f;


            // Each checkpoint name is the level name plus a slash and "0" plus its 1-based
            // position, built from the list count before the Add. For example, the first becomes
            // firstLevel/01 and the fifth firstLevel/05. Moving or reordering these lines
            // renumbers the names.
            CheckPoints.Add(new Checkpoint(2220, LevelName + @"/0" + (CheckPoints.Count + 1).ToString()));
            CheckPoints.Add(new Checkpoint(6770, LevelName + @"/0" + (CheckPoints.Count + 1).ToString()));
            CheckPoints.Add(new Checkpoint(11650, LevelName + @"/0" + (CheckPoints.Count + 1).ToString()));
            CheckPoints.Add(new Checkpoint(16254, LevelName + @"/0" + (CheckPoints.Count + 1).ToString()));
            // The gaps between checkpoints are 4550, 4880, 4604 and 3746. The last one, at x
            // 20000, equals the lowest X that Update gives wave spawns.
            CheckPoints.Add(new Checkpoint(20000, LevelName + @"/0" + (CheckPoints.Count + 1).ToString()));


            // The third argument is the layer number that the RepeatLayer entries refer to. The
            // sky is layer 0 and is added once, at the origin.
            BackgroundLists("bana1sky", new Vector2(0, 0), 0, 0, 0);
            // Three copies of one image sit at x -1280, 0 and 1280, 1280 apart, covering both
            // sides of the origin for layer 1.
            BackgroundLists("bana1back", new Vector2(-1280, -100), 1, 0.1f, 0.5f);
            BackgroundLists("bana1back", new Vector2(-0, -100), 1, 0.1f, 0.5f);
            BackgroundLists("bana1back", new Vector2(1280, -100), 1, 0.1f, 0.5f);
            // Only layers 1, 2 and 4 go into RepeatLayer. The sky (0) and the road (3) do not; the
            // road is instead laid out tile by tile below.
            RepeatLayer.Add(1);
            // Layer 2 uses three different images instead of one repeated image, again placed 1280
            // apart.
            BackgroundLists("bana1kullar1", new Vector2(-1280, 200), 2, 0.75f, 0.5f);
            BackgroundLists("bana1kullar2", new Vector2(0, 200), 2, 0.75f, 0.5f);
            BackgroundLists("bana1kullar3", new Vector2(1280, 200), 2, 0.75f, 0.5f);
            RepeatLayer.Add(2);

            // The twenty road tiles sit 1250 apart, with tile n at x 1250 × (n − 1). Road_20
            // therefore starts at 23750, just past the camera's right border of 23700.
            BackgroundLists("bana1roads\\Road_1", new Vector2(0, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_2", new Vector2(1250, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_3", new Vector2(2500, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_4", new Vector2(3750, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_5", new Vector2(5000, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_6", new Vector2(6250, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_7", new Vector2(7500, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_8", new Vector2(8750, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_9", new Vector2(10000, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_10", new Vector2(11250, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_11", new Vector2(12500, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_12", new Vector2(13750, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_13", new Vector2(15000, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_14", new Vector2(16250, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_15", new Vector2(17500, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_16", new Vector2(18750, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_17", new Vector2(20000, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_18", new Vector2(21250, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_19", new Vector2(22500, 0), 3, 1, 1);
            BackgroundLists("bana1roads\\Road_20", new Vector2(23750, 0), 3, 1, 1);

            // Layer 4 tiles sit 500 apart, from x -500 to 1500, with y varied between 180 and 220.
            BackgroundLists("bana1front", new Vector2(-500, 200), 4, 1.5f, 1);
            BackgroundLists("bana1front", new Vector2(0, 200), 4, 1.5f, 1);
            BackgroundLists("bana1front", new Vector2(500, 220), 4, 1.5f, 1);
            BackgroundLists("bana1front", new Vector2(1000, 180), 4, 1.5f, 1);
            BackgroundLists("bana1front", new Vector2(1500, 200), 4, 1.5f, 1);
            RepeatLayer.Add(4);


            // Runs after the last BackgroundLists call and the last RepeatLayer entry.
            InitializeBackgrounds();

            // Points are added as (x, y) pairs in list order. X mostly rises along the list, with
            // a few small steps back, such as 14322 to 14320 and 17342 to 17340. Runs at y 10000
            // are deep drops; the list opens with such points far to the left of the origin, then
            // climbs at x 0 to y 367.
            AddWayPoints(-15000, 10000);
            AddWayPoints(-10250, 10000);
            AddWayPoints(-1025, 10000);
            AddWayPoints(-709, 10000);
            AddWayPoints(-413, 10000);
            AddWayPoints(-155, 10000);
            AddWayPoints(0, 10000);
            AddWayPoints(0, 10000);
            AddWayPoints(0, 367);
            AddWayPoints(1588, 366);
            AddWayPoints(2013, 203);
            AddWayPoints(2030, 201);
            AddWayPoints(2040, 194);
            AddWayPoints(2062, 188);
            AddWayPoints(2089, 181);
            AddWayPoints(2115, 176);
            AddWayPoints(2153, 177);
            AddWayPoints(2169, 173);
            AddWayPoints(2239, 173);
            AddWayPoints(2250, 177);
            AddWayPoints(2308, 180);
            AddWayPoints(2345, 187);
            AddWayPoints(2400, 203);
            AddWayPoints(2468, 235);
            AddWayPoints(2533, 277);
            AddWayPoints(2610, 330);
            AddWayPoints(2610, 330);
            AddWayPoints(2675, 389);
            AddWayPoints(2714, 428);
            AddWayPoints(2783, 480);
            AddWayPoints(2833, 519);
            AddWayPoints(2849, 521);
            AddWayPoints(2932, 557);
            AddWayPoints(2964, 564);
            AddWayPoints(3015, 580);
            AddWayPoints(3117, 578);
            AddWayPoints(3173, 569);
            AddWayPoints(3245, 569);
            AddWayPoints(3302, 566);
            AddWayPoints(3399, 563);
            AddWayPoints(3483, 565);
            AddWayPoints(3492, 557);
            AddWayPoints(3595, 507);
            AddWayPoints(3687, 470);
            AddWayPoints(3761, 439);
            AddWayPoints(3842, 395);
            AddWayPoints(3924, 366);
            // From 4164 to 5401 the chain alternates ledges at y 366 with drops to 10000, for
            // example 4165 to 4343, 4611 to 4868 and 5152 to 5401. The obstacle boxes at these x
            // values fill the same drops.
            AddWayPoints(4164, 366);
            AddWayPoints(4165, 10000);
            AddWayPoints(4343, 10000);
            AddWayPoints(4343, 366);
            AddWayPoints(4611, 366);
            AddWayPoints(4611, 10000);
            AddWayPoints(4868, 10000);
            AddWayPoints(4868, 366);
            AddWayPoints(5152, 366);
            AddWayPoints(5152, 10000);
            AddWayPoints(5401, 10000);
            AddWayPoints(5401, 394);
            AddWayPoints(5417, 365);
            AddWayPoints(5457, 345);
            AddWayPoints(5507, 334);
            AddWayPoints(5547, 325);
            AddWayPoints(5609, 326);
            AddWayPoints(5665, 337);
            AddWayPoints(5693, 352);
            AddWayPoints(5707, 370);
            AddWayPoints(5727, 416);
            AddWayPoints(5727, 10000);
            AddWayPoints(5948, 10000);
            AddWayPoints(5948, 366);
            AddWayPoints(5994, 373);
            AddWayPoints(6037, 385);
            AddWayPoints(6095, 410);
            AddWayPoints(6161, 452);
            AddWayPoints(6234, 494);
            AddWayPoints(6285, 512);
            AddWayPoints(6402, 515);
            AddWayPoints(6454, 493);
            AddWayPoints(6512, 457);
            AddWayPoints(6567, 424);
            AddWayPoints(6631, 388);
            AddWayPoints(6680, 365);
            AddWayPoints(6680, 365);
            AddWayPoints(6860, 366);
            AddWayPoints(6910, 388);
            AddWayPoints(6960, 420);
            AddWayPoints(7021, 468);
            AddWayPoints(7114, 530);
            AddWayPoints(7193, 568);
            AddWayPoints(7257, 596);
            AddWayPoints(7313, 619);
            AddWayPoints(7371, 648);
            AddWayPoints(7433, 668);
            AddWayPoints(7465, 681);
            AddWayPoints(7533, 683);
            AddWayPoints(7612, 667);
            AddWayPoints(7699, 625);
            AddWayPoints(7773, 576);
            AddWayPoints(7853, 522);
            AddWayPoints(7918, 475);
            AddWayPoints(7979, 428);
            AddWayPoints(8054, 380);
            AddWayPoints(8079, 367);
            // From 8747 the chain climbs over a run of blocks and back down. Each pair of points
            // at one height, such as 8748 and 8814 at y 312, is a block top whose base returns to
            // about 364. AddObstacles(8748, 312, 68, 52) matches that block, since 312 + 52 = 364
            // and 8748 + 68 = 8816.
            AddWayPoints(8747, 364);
            AddWayPoints(8748, 312);
            AddWayPoints(8814, 312);
            AddWayPoints(8814, 364);
            AddWayPoints(8873, 364);
            AddWayPoints(8874, 271);
            AddWayPoints(8949, 270);
            AddWayPoints(8950, 363);
            AddWayPoints(9002, 364);
            AddWayPoints(9004, 226);
            AddWayPoints(9074, 227);
            AddWayPoints(9075, 365);
            AddWayPoints(9106, 365);
            AddWayPoints(9107, 187);
            AddWayPoints(9177, 187);
            AddWayPoints(9177, 363);
            AddWayPoints(9207, 364);
            AddWayPoints(9207, 151);
            AddWayPoints(9277, 149);
            AddWayPoints(9278, 364);
            AddWayPoints(9303, 364);
            AddWayPoints(9303, 186);
            AddWayPoints(9369, 185);
            AddWayPoints(9370, 363);
            AddWayPoints(9402, 362);
            AddWayPoints(9403, 225);
            AddWayPoints(9475, 224);
            AddWayPoints(9475, 364);
            AddWayPoints(9529, 363);
            AddWayPoints(9529, 279);
            AddWayPoints(9604, 279);
            AddWayPoints(9604, 363);
            AddWayPoints(9661, 363);
            AddWayPoints(9661, 318);
            AddWayPoints(9727, 318);
            AddWayPoints(9729, 365);
            AddWayPoints(9764, 377);
            AddWayPoints(9794, 395);
            AddWayPoints(9811, 403);
            AddWayPoints(9812, 373);
            AddWayPoints(9894, 373);
            AddWayPoints(9894, 453);
            AddWayPoints(9924, 463);
            AddWayPoints(9956, 489);
            AddWayPoints(9956, 417);
            AddWayPoints(10036, 417);
            AddWayPoints(10036, 542);
            AddWayPoints(10078, 563);
            AddWayPoints(10079, 464);
            AddWayPoints(10171, 464);
            AddWayPoints(10171, 607);
            AddWayPoints(10197, 624);
            AddWayPoints(10213, 624);
            AddWayPoints(10213, 504);
            AddWayPoints(10318, 505);
            AddWayPoints(10319, 641);
            AddWayPoints(10349, 642);
            AddWayPoints(10349, 519);
            AddWayPoints(10349, 519);
            AddWayPoints(10433, 518);
            AddWayPoints(10434, 611);
            AddWayPoints(10457, 598);
            AddWayPoints(10457, 487);
            AddWayPoints(10545, 488);
            AddWayPoints(10548, 549);
            AddWayPoints(10563, 534);
            AddWayPoints(10563, 422);
            AddWayPoints(10661, 422);
            AddWayPoints(10662, 448);
            AddWayPoints(10706, 392);
            AddWayPoints(10720, 379);
            AddWayPoints(10739, 371);
            AddWayPoints(10757, 370);
            AddWayPoints(10757, 314);
            AddWayPoints(10856, 314);
            AddWayPoints(10857, 363);
            // At 11106 the chain steps up three times, to y 237, 179 and 130, then drops to 537 at
            // 11528. The three overlapping boxes at 11109, 11303 and 11421 all end near x 11528
            // and match those steps.
            AddWayPoints(11106, 367);
            AddWayPoints(11108, 237);
            AddWayPoints(11301, 237);
            AddWayPoints(11303, 179);
            AddWayPoints(11419, 180);
            AddWayPoints(11422, 131);
            AddWayPoints(11526, 130);
            AddWayPoints(11528, 537);
            AddWayPoints(12046, 539);
            AddWayPoints(12079, 535);
            AddWayPoints(12118, 526);
            AddWayPoints(12155, 511);
            AddWayPoints(12196, 487);
            AddWayPoints(12222, 456);
            AddWayPoints(12237, 429);
            AddWayPoints(12240, 407);
            AddWayPoints(12251, 384);
            AddWayPoints(12269, 365);
            AddWayPoints(12358, 365);
            AddWayPoints(12378, 371);
            AddWayPoints(12463, 431);
            AddWayPoints(12486, 438);
            AddWayPoints(12545, 443);
            AddWayPoints(12594, 439);
            AddWayPoints(12732, 443);
            AddWayPoints(12774, 450);
            AddWayPoints(12818, 446);
            AddWayPoints(12852, 425);
            AddWayPoints(12892, 406);
            AddWayPoints(12936, 392);
            AddWayPoints(12982, 379);
            AddWayPoints(13028, 369);
            AddWayPoints(13083, 362);
            AddWayPoints(13144, 355);
            AddWayPoints(13198, 354);
            AddWayPoints(13257, 352);
            AddWayPoints(13329, 359);
            AddWayPoints(13393, 366);
            AddWayPoints(13448, 376);
            AddWayPoints(13492, 388);
            AddWayPoints(13533, 402);
            AddWayPoints(13570, 416);
            AddWayPoints(13599, 431);
            AddWayPoints(13625, 445);
            AddWayPoints(13920, 444);
            AddWayPoints(13945, 412);
            AddWayPoints(13975, 381);
            AddWayPoints(14006, 356);
            AddWayPoints(14049, 333);
            AddWayPoints(14101, 315);
            AddWayPoints(14149, 307);
            AddWayPoints(14192, 311);
            AddWayPoints(14232, 320);
            AddWayPoints(14269, 337);
            AddWayPoints(14305, 361);
            AddWayPoints(14322, 370);
            AddWayPoints(14320, 274);
            AddWayPoints(14438, 253);
            AddWayPoints(14459, 243);
            AddWayPoints(14560, 228);
            AddWayPoints(14619, 334);
            AddWayPoints(14821, 310);
            AddWayPoints(14867, 400);
            AddWayPoints(15014, 382);
            AddWayPoints(15027, 442);
            AddWayPoints(15365, 446);
            // The drops from 15365 to 15642 and from 15917 to 16152 return to y 445 or 446 on the
            // far side, the ledge height used through most of the later part of the chain.
            AddWayPoints(15365, 10000);
            AddWayPoints(15642, 10000);
            AddWayPoints(15642, 446);
            AddWayPoints(15917, 445);
            AddWayPoints(15917, 10000);
            AddWayPoints(16152, 10000);
            AddWayPoints(16152, 445);
            AddWayPoints(16331, 446);
            AddWayPoints(16378, 475);
            AddWayPoints(16432, 521);
            AddWayPoints(16483, 548);
            AddWayPoints(16548, 568);
            AddWayPoints(16617, 580);
            AddWayPoints(16671, 583);
            AddWayPoints(16744, 583);
            AddWayPoints(16799, 577);
            AddWayPoints(16853, 566);
            AddWayPoints(16906, 548);
            AddWayPoints(16953, 524);
            AddWayPoints(16985, 515);
            AddWayPoints(17017, 484);
            AddWayPoints(17044, 466);
            AddWayPoints(17083, 449);
            AddWayPoints(17108, 445);
            AddWayPoints(17170, 446);
            AddWayPoints(17172, 352);
            AddWayPoints(17304, 352);
            AddWayPoints(17304, 443);
            AddWayPoints(17342, 445);
            AddWayPoints(17340, 277);
            AddWayPoints(17469, 246);
            AddWayPoints(17510, 341);
            AddWayPoints(17644, 319);
            AddWayPoints(17674, 402);
            AddWayPoints(17774, 383);
            AddWayPoints(17784, 438);
            AddWayPoints(17793, 443);
            AddWayPoints(18039, 445);
            AddWayPoints(18061, 450);
            AddWayPoints(18116, 481);
            AddWayPoints(18182, 502);
            AddWayPoints(18278, 515);
            AddWayPoints(18437, 399);
            AddWayPoints(18617, 266);
            AddWayPoints(18658, 330);
            AddWayPoints(18666, 444);
            AddWayPoints(18727, 443);
            AddWayPoints(19156, 444);
            AddWayPoints(19157, 353);
            AddWayPoints(19324, 353);
            AddWayPoints(19324, 442);
            AddWayPoints(19713, 445);
            // Between 19713 and 20129 the chain rises from 445 to about 220, then falls back to
            // 439 by 20412. All of this lies inside the X range 19376 to 21700 that Update
            // enforces during the fight.
            AddWayPoints(20020, 222);
            AddWayPoints(20034, 219);
            AddWayPoints(20052, 223);
            AddWayPoints(20069, 222);
            AddWayPoints(20101, 224);
            AddWayPoints(20129, 232);
            AddWayPoints(20412, 439);
            AddWayPoints(20470, 466);
            AddWayPoints(20520, 487);
            AddWayPoints(20566, 507);
            AddWayPoints(20605, 527);
            AddWayPoints(20641, 532);
            AddWayPoints(20665, 544);
            AddWayPoints(20704, 559);
            AddWayPoints(20755, 575);
            AddWayPoints(20812, 579);
            AddWayPoints(20871, 588);
            AddWayPoints(20932, 584);
            AddWayPoints(20988, 597);
            AddWayPoints(21062, 591);
            AddWayPoints(21088, 582);
            AddWayPoints(21187, 564);
            AddWayPoints(21262, 550);
            AddWayPoints(21309, 546);
            AddWayPoints(21411, 518);
            AddWayPoints(21464, 498);
            AddWayPoints(21496, 469);
            AddWayPoints(21525, 456);
            AddWayPoints(21584, 445);
            AddWayPoints(21797, 443);
            AddWayPoints(21797, 408);
            AddWayPoints(21925, 407);
            AddWayPoints(21925, 443);
            AddWayPoints(21989, 443);
            AddWayPoints(21990, 376);
            AddWayPoints(22129, 376);
            AddWayPoints(22129, 442);
            AddWayPoints(22199, 443);
            AddWayPoints(22199, 337);
            AddWayPoints(22347, 335);
            AddWayPoints(22347, 443);
            AddWayPoints(22394, 445);
            AddWayPoints(22394, 296);
            AddWayPoints(22578, 294);
            AddWayPoints(22578, 208);
            AddWayPoints(22728, 208);
            AddWayPoints(22728, 293);
            AddWayPoints(22893, 296);
            AddWayPoints(22893, 444);
            AddWayPoints(22925, 445);
            AddWayPoints(22927, 325);
            AddWayPoints(23050, 325);
            AddWayPoints(23050, 443);
            AddWayPoints(23108, 442);
            AddWayPoints(23109, 364);
            AddWayPoints(23240, 364);
            AddWayPoints(23240, 443);
            AddWayPoints(23300, 442);
            AddWayPoints(23303, 397);
            AddWayPoints(23430, 397);
            AddWayPoints(23429, 443);
            AddWayPoints(23688, 448);
            AddWayPoints(23789, 512);
            AddWayPoints(23864, 547);
            AddWayPoints(23945, 582);
            AddWayPoints(23971, 590);
            AddWayPoints(24130, 597);
            AddWayPoints(24186, 560);
            AddWayPoints(24261, 523);
            AddWayPoints(24308, 490);
            AddWayPoints(24341, 450);
            AddWayPoints(24375, 444);
            // The chain ends on a ledge at 446 that reaches 24998, the top of the 24600 to 25000
            // span Update treats as the exit. It then stays at 10000 out to 26520, past the 26000
            // boundary given to the player.
            AddWayPoints(24998, 446);
            AddWayPoints(24998, 10000);
            AddWayPoints(25448, 10000);
            AddWayPoints(25734, 10000);
            AddWayPoints(26041, 10000);
            AddWayPoints(26314, 10000);
            AddWayPoints(26520, 10000);


            

            // Read as x, y, width and height, the values line up with the waypoints; for example,
            // this first box covers x 14582 to 14587 and y 279 to 294. The calls are not in x
            // order: this group starts at 14582, and the 4148 group follows it.
            AddObstacles(14582, 279, 5, 15);
            AddObstacles(14593, 305, 7, 10);
            AddObstacles(14604, 324, 6, 11);
            AddObstacles(14834, 347, 3, 19);
            AddObstacles(14841, 368, 6, 13);
            AddObstacles(14851, 387, 5, 15);
            AddObstacles(17339, 279, 22, 179);
            AddObstacles(17475, 278, 7, 9);
            AddObstacles(17654, 358, 5, 12);
            AddObstacles(17776, 421, 5, 20);
            // Each of these heights brings the box's bottom to exactly y 10000, since 366 + 9634 =
            // 10000. The box at 4148 with width 16 ends at 4164, the x where the waypoints drop.
            AddObstacles(4148, 366, 16, 9634);
            AddObstacles(4343, 366, 7, 9634);
            AddObstacles(4601, 366, 11, 9634);
            AddObstacles(4867, 366, 10, 9634);
            AddObstacles(5145, 366, 8, 9634);
            AddObstacles(5402, 392, 13, 14);
            AddObstacles(5716, 416, 10, 9);
            AddObstacles(5947, 366, 7, 9634);
            AddObstacles(8748, 312, 68, 52);
            AddObstacles(8873, 270, 78, 92);
            AddObstacles(9003, 225, 74, 138);
            AddObstacles(9105, 187, 74, 175);
            AddObstacles(9207, 150, 70, 211);
            AddObstacles(9303, 186, 69, 175);
            AddObstacles(9403, 225, 74, 137);
            AddObstacles(9529, 280, 78, 85);
            AddObstacles(9661, 318, 67, 45);
            AddObstacles(9813, 373, 82, 80);
            AddObstacles(9957, 416, 79, 127);
            AddObstacles(10079, 464, 94, 147);
            AddObstacles(10213, 505, 107, 139);
            AddObstacles(10349, 518, 88, 139);
            AddObstacles(10458, 487, 88, 138);
            AddObstacles(10564, 423, 98, 125);
            AddObstacles(10759, 315, 102, 94);
            AddObstacles(11109, 237, 420, 304);
            AddObstacles(11303, 180, 224, 60);
            AddObstacles(11421, 131, 106, 55);
            AddObstacles(14322, 274, 55, 127);
            AddObstacles(15007, 382, 23, 66);
            AddObstacles(14818, 310, 12, 93);
            AddObstacles(14556, 229, 14, 112);
            // These heights are chosen the same way from different tops: 444 + 9556 and 447 + 9553
            // both give 10000.
            AddObstacles(15356, 444, 7, 9556);
            AddObstacles(15643, 447, 10, 9553);
            AddObstacles(15906, 446, 12, 9554);
            AddObstacles(16154, 446, 10, 9554);
            AddObstacles(17173, 352, 133, 93);
            AddObstacles(17359, 274, 7, 41);
            AddObstacles(17376, 328, 10, 32);
            AddObstacles(17401, 375, 9, 17);
            AddObstacles(17552, 366, 25, 79);
            AddObstacles(17466, 247, 6, 93);
            AddObstacles(17482, 302, 12, 37);
            AddObstacles(17641, 322, 9, 89);
            AddObstacles(17663, 376, 1, 36);
            AddObstacles(17769, 385, 6, 54);
            AddObstacles(18624, 348, 17, 110);
            AddObstacles(18702, 420, 18, 22);
            AddObstacles(19157, 353, 170, 92);
            AddObstacles(21799, 409, 127, 36);
            AddObstacles(21991, 377, 141, 70);
            AddObstacles(22199, 338, 150, 106);
            AddObstacles(22394, 296, 500, 147);
            AddObstacles(22580, 209, 147, 84);
            AddObstacles(22927, 325, 123, 119);
            AddObstacles(23110, 365, 132, 80);
            AddObstacles(23302, 397, 127, 46);
            // The last box spans x 24973 to 24999 and y 446 down to 10000, lining up with the
            // final drop at 24998.
            AddObstacles(24973, 446, 26, 9554);



            // Each entry holds a pair of x values. The entries are not sorted: the last pair,
            // 21000 and 22000, is lower than the pair before it, so list position and x order
            // differ for the final two.
            Scripts.Add(new Script(5400, 5700));
            Scripts.Add(new Script(7300, 7600));
            Scripts.Add(new Script(8500, 8800));
            Scripts.Add(new Script(9740, 9800));
            Scripts.Add(new Script(13100, 13300));
            Scripts.Add(new Script(23200, 23400));
            Scripts.Add(new Script(21000, 22000));

            // g runs from 1 to 7, loading seven sounds, CP1 through CP7, in that order. They land
            // at indices 0 to 6 of CheckPointSound if the list starts empty.
            for (int g = 1; g < 8; g++)
			{
                CheckPointSound.Add(theContentManager.Load<SoundEffect>("Environment/firstLevel/Sounds/CP" + (g.ToString())));
			}
            
            
            // Random.Next excludes its upper bound, so between 20 and 59 clouds are requested, a
            // count that can differ on each load.
            AddClouds(GSLevel.rand.Next(20, 60));


            _BGColor = new Color(119,117,117);
            _YDeathMargin = 900;
            // The start x of 35 equals the left value of Boundry, and the start y of 365 is two
            // units from the waypoint (0, 367).
            _PlayerStartPos = new Vector2(35, 365);
            Boundry = new Vector2(35, 26000);

            // Camera X is held between 0 and 23700, so the exit span of 24600 to 25000 lies past
            // the camera's right limit. The Y border is entirely negative, and the starting camera
            // y of -170 falls inside it.
            Camera.BorderX = new Vector2(0, 23700);
            Camera.BorderY = new Vector2(-245, -53);
            Camera.Position = new Vector2(0, -170);

            
            // Built only after the start position, death margin and boundary above are set,
            // because the player receives their current values.
            player = new Player1(theContentManager, _PlayerStartPos, _YDeathMargin, Boundry);
            
            
            // The base call comes last, after every list above and the player exist.
            base.LoadContent(Service);
        }

        #endregion

        #region update

        public override void Update(GameTime theGameTime)
        {
            // The base update runs first. The exit check and the arena clamps below then act on
            // the positions it produced for this frame and override them where needed.
            base.Update(theGameTime);


            // Clamp returns X unchanged only when X lies in 24600 to 25000, both ends included. X
            // 24700 clamps to 24700 and matches; 25100 clamps to 25000 and does not. There is no
            // flag, so the match repeats on every frame the player stays in that span.
            if (MathHelper.Clamp(player.thePosition.X, 24600, 25000) == player.thePosition.X)
            {

                levelChange(this, new LevelEventArgs(true, false, 0));

            }

            // Everything below runs only during the arena fight that ExeScripts case 6 starts.
            if (BossFight)
            {
                // Only X is clamped; Y is carried over unchanged into the new Vector2.
                player.thePosition = new Vector2(MathHelper.Clamp(player.thePosition.X, 19376, 21700), player.thePosition.Y);
                // The camera's upper X bound, 20420, is the player's 21700 minus 1280, the spacing
                // used for the layer 1 and layer 2 tiles.
                Camera.Position = new Vector2(MathHelper.Clamp(Camera.Position.X, 19376, 20420), Camera.Position.Y);

                // Waves come roughly every 15 seconds of accumulated frame time. Script 6 sets
                // WaveTimer to 10, so the first wave arrives about 5 seconds after the fight starts.
                if (WaveTimer > 15)
                {
                    // Reset to 0 rather than reduced by 15, so any time past 15 is dropped.
                    WaveTimer = 0;
                    // One type is picked per wave. Next(0, 3) yields 0, 1 or 2, and all three mobs
                    // of the wave share that type.
                    int rand = GSLevel.rand.Next(0, 3);
                    

                    // Three mobs per wave, each at its own random X from 20000 to 20999 and y 100,
                    // all inside the clamp range.
                    for (int t = 0; t < 3; t++)
                    {
                        if (rand == 0)
                            Mob.MobList.Add(new Mobs.testMob(theContentManager, new Vector2(GSLevel.rand.Next(20000, 21000), 100), true, 0, player));
                        if (rand == 1)
                            Mob.MobList.Add(new Mobs.eyeMob(theContentManager, new Vector2(GSLevel.rand.Next(20000, 21000), 100), true, 0, player));
                        if (rand == 2)
                            Mob.MobList.Add(new Mobs.recMob(theContentManager, new Vector2(GSLevel.rand.Next(20000, 21000), 100), true, 0, player));
                    }

                }
                else
                {
                    // Time is added only on frames that don't spawn a wave, so the spawning
                    // frame's duration is not counted.
                    WaveTimer += theGameTime.ElapsedGameTime.TotalSeconds;
                }


                // MobCountBeforeArena is the list size taken right before the arena's lead mob was
                // added. When the list shrinks back to that size or below, the fight ends and the
                // clamps stop.
                if (Mob.MobList.Count <= MobCountBeforeArena)
                    BossFight = false;

                // This clamp applies to every mob in the list, not only the arena's. It also runs
                // on the frame the fight ends, because the check above only clears the flag.
                foreach (var i in Mob.MobList)
                {
                    i.thePosition = new Vector2(MathHelper.Clamp(i.thePosition.X, 19376, 21700), i.thePosition.Y);
                }

                

            }
        }

        #endregion

        #region Script

        /// <summary>
        /// Spawns a script's mobs into the shared Mob.MobList, all through this level's
        /// ContentManager and aimed at the current player. Numbers outside 0 to 6 match no case and
        /// do nothing.
        /// </summary>
        protected override void ExeScripts(int Script)
        {
            switch (Script)
            {
                // All four mobs use y 363; their x values span 4300 to 6111 and are listed out of
                // order.
                case 0:
                    Mob.MobList.Add(new Mobs.testMob(theContentManager, new Vector2(6111, 363), true,0, player));
                    Mob.MobList.Add(new Mobs.eyeMob(theContentManager, new Vector2(4300, 363), true, 0, player));
                    Mob.MobList.Add(new Mobs.recMob(theContentManager, new Vector2(4450, 363), true, 0, player));
                    Mob.MobList.Add(new Mobs.eyeMob(theContentManager, new Vector2(4600, 363), true, 0, player));
                    break;
                // Seven mobs in two groups, one from 6100 to 6750 and one from 8100 to 8500.
                case 1:
                    Mob.MobList.Add(new Mobs.testMob(theContentManager, new Vector2(6100, 363), true, 0, player));
                    Mob.MobList.Add(new Mobs.eyeMob(theContentManager, new Vector2(6250, 363), true, 0, player));
                    Mob.MobList.Add(new Mobs.eyeMob(theContentManager, new Vector2(6500, 363), true, 0, player));
                    Mob.MobList.Add(new Mobs.recMob(theContentManager, new Vector2(6750, 363), true, 0, player));

                    Mob.MobList.Add(new Mobs.eyeMob(theContentManager, new Vector2(8100, 363), true, 0, player));
                    Mob.MobList.Add(new Mobs.testMob(theContentManager, new Vector2(8300, 363), true, 0, player));
                    Mob.MobList.Add(new Mobs.recMob(theContentManager, new Vector2(8500, 363), true, 0, player));
                    break;

                // These three sit at y 143, 220 and 314, a few units above the block tops near
                // those x values. For example, the block at x 9207 has its top at 150.
                case 2:
                    Mob.MobList.Add(new Mobs.recMob(theContentManager, new Vector2(9240, 143), true, 0, player));
                    Mob.MobList.Add(new Mobs.testMob(theContentManager, new Vector2(9430, 220), true, 0, player));
                    Mob.MobList.Add(new Mobs.recMob(theContentManager, new Vector2(9700, 314), true, 0, player));
                    break;
                // The same pattern applies to the blocks past 10000: y 455 at x 10122 against a
                // top of 464, 512 at 10390 against 518, and 414 at 10602 against 422.
                case 3:
                    Mob.MobList.Add(new Mobs.eyeMob(theContentManager, new Vector2(10122, 455), true, 0, player));
                    Mob.MobList.Add(new Mobs.testMob(theContentManager, new Vector2(10390, 512), true, 0, player));
                    Mob.MobList.Add(new Mobs.eyeMob(theContentManager, new Vector2(10602, 414), true, 0, player));
                    break;

                case 4:
                    
                    // g × 220 + 13900 gives x 13900, 14120, 14340 and 14560, all at y 260.
                    for (int g = 0; g < 4; g++)
                    {
                        Mob.MobList.Add(new Mobs.testMob(theContentManager, new Vector2(g * 220 + 13900, 260), true, 0, player));
                    }
                    break;

                case 5:
                    // A single recMob near the exit, with 2.5f where ordinary spawns pass 0.
                    Mob.MobList.Add(new Mobs.recMob(theContentManager, new Vector2(24300, 200), true, 2.5f, player));
                    break;

                case 6:
                    // MobCountBeforeArena is read before the arena's lead mob is added, so the fight
                    // lasts until the lead mob and every wave are gone.
                    MobCountBeforeArena = Mob.MobList.Count;
                    // The lead mob passes 2.2f and an extra argument of 20, unlike every other
                    // spawn in this class.
                    Mob.MobList.Add(new Mobs.eyeMob(theContentManager, new Vector2(20000, 100), true, 2.2f, player, 20));
                    // The flag is set after the count is taken and the lead mob is added. The
                    // first fight frame in Update therefore already sees a list one larger than
                    // MobCountBeforeArena.
                    BossFight = true;
                    WaveTimer = 10;
                    break;
                
            }
        }

        #endregion
    }
}
