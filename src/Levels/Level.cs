/*
 * Defines the event arguments that a level raises, and an abstract base class that runs one level.
 * The base class moves the player, camera, mobs and scripts each frame, draws parallax layers
 * behind and in front of the actors, and saves and loads checkpoints as XML files under
 * CheckPoints/<level name>. The protected Add helpers and BackgroundLists fill the level's lists,
 * and InitializeBackgrounds must run after the layers are registered so their textures exist
 * before Draw. Dispose releases the content manager and clears every list, including the static
 * Splatts and Mob.MobList that all levels share. Save and Load use the same XML element names, so
 * the two must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework.Media;
using Teleportationman.GameStateManagement;
using Teleportationman.Entities;
using Teleportationman.GameMenu;
using Teleportationman.Mobs;

namespace Teleportationman.Levels
{
    /// <summary>
    /// Handles all Eventargs opened in or to a level object. Such as changing levels and loading/unloading.
    /// </summary>
    class LevelEventArgs : EventArgs
    {
        /// <summary>
        /// True: Proceed to the next level.
        /// </summary>
        public bool NextLevel;
        /// <summary>
        /// True: Change gamestate.
        /// </summary>
        public bool ChangeGS;
        /// <summary>
        /// What gamestate should be activated.
        /// </summary>
        public int Value;
        /// <summary>
        /// Set only by the (bool, string) constructor, which Save uses right after deleting the
        /// checkpoint files that come after a renewed one.
        /// </summary>
        public bool DeleteCPs;
        public string LevelName;
        /// <summary>
        /// Set only by the (bool) constructor, together with ChangingLoading.
        /// </summary>
        public bool Loading;
        /// <summary>
        /// True only when the loading constructor was used. A receiver can therefore tell "loading
        /// turned off" apart from args built by the other constructors, where both flags keep their
        /// default false.
        /// </summary>
        public bool ChangingLoading;

        /// <param name="NextLevel">True to go to next level.</param>
        /// <param name="ChangeGS">True to change game state.</param>
        /// <param name="Value">What state to change to (Used along with ChangeGS).</param>
        public LevelEventArgs(bool NextLevel, bool ChangeGS, int Value)
        {
            // When NextLevel and ChangeGS are both true, a message box is shown but nothing is
            // thrown. All three fields are still assigned, so the receiver gets both flags set.
            if (NextLevel)
            {
                if (ChangeGS) { System.Windows.Forms.MessageBox.Show("public LevelEventArgs(bool NextLevel, bool ChangeGS, int Value)\n" + "Båda kan inte vara true!"); }
            }
            this.NextLevel = NextLevel;
            this.ChangeGS = ChangeGS;
            this.Value = Value;
        }

        /// <summary>
        /// NextLevel, ChangeGS and Value keep their defaults here, so a receiver can test DeleteCPs
        /// first.
        /// </summary>
        public LevelEventArgs(bool DeleteCPs, string LevelName)
        {
            this.DeleteCPs = DeleteCPs;
            this.LevelName = LevelName;
        }

        public LevelEventArgs(bool Loading)
        {
            this.Loading = Loading;
            ChangingLoading = true;
        }
    }

    /// <summary>
    /// Abstract base class for all levels.
    /// </summary>
    abstract class Level
    {
        #region variabler

        /// <summary>
        /// Static, so every Level instance shares the same list of splatter effects. ClearSettings
        /// empties it for all of them.
        /// </summary>
        public static List<EffectAni> Splatts = new List<EffectAni>();
        public bool loading { get { return Loading; } }
        public string theLevelName { get { return LevelName; } }
        public Color BGColor { get { return _BGColor; } }
        public float YDeathMargin { get { return _YDeathMargin; } }
        public Vector2 PlayerStartPos { get { return _PlayerStartPos; } }
        public bool LoadedContent { get { return _LoadedContent; } set { _LoadedContent = value; } }

        /// <summary>
        /// Save plays one random entry and removes it, so each sound is used at most once until the
        /// list is filled again.
        /// </summary>
        protected List<SoundEffect> CheckPointSound = new List<SoundEffect>();
        /// <summary>
        /// Each script fires when the player's X lies inside Placement.X..Placement.Y. Its Used
        /// flag is written to and restored from the checkpoint file.
        /// </summary>
        protected List<Script> Scripts = new List<Script>();
        protected bool hasClouds;
		
        /// <summary>
        /// Update, Draw, Save and Load dereference this without a null check, so it must be
        /// assigned before any of them runs.
        /// </summary>
        protected Player1 player;
        protected List<Song> MSongs = new List<Song>(); //Lista med länkar till musik som spelas i bana.

        private Texture2D debugTex; //Texturen som visar debugfunktionen (Mer av en utvecklingsgrej).

        protected bool Loading;

        protected string LevelName; //Banans namn.
        /// <summary>
        /// The constructor extends this to "Environment\\&lt;DefaultAssetPath&gt;\\".
        /// BackgroundLists prefixes every background asset name with it, so "Tree" in level
        /// "Forest" becomes "Environment\\Forest\\Tree".
        /// </summary>
        private string AssetPath = "Environment\\"; //Path där banans objekt ska ligga.
        protected int LevelIndex; //Vilket index i GSLevel banan har.

        /// <summary>
        /// Created per level in the constructor with root "Content". Every background texture comes
        /// from it, and Dispose disposes it, which ends the life of those textures.
        /// </summary>
        protected ContentManager theContentManager; //Ett contentframework liknade den som finns i XNAapplikationens kärna.

        protected Color _BGColor; //Bakgrundsfärgen banan ska utgå från. (Ligger endast under då den egentliga bakgrunden har ett väldigt specifikt format.)
        protected float _YDeathMargin; //Y-coordinaten där spelaren "dör" eller i princip ska gå tillbaka till en checkpoint.
        protected Vector2 Boundry; //X,Y koordinat som sätter gränsen för hur långt spelaren kan gå i banan.
        protected Vector2 _PlayerStartPos; //En tilltänkt X,Y koordinat där spelaren ska starta i banan.

        /// <summary>
        /// Update saves at most one unsaved checkpoint per frame. Load marks the first Number
        /// entries as saved, so the index of an entry must match its checkpoint file number.
        /// </summary>
        protected List<Checkpoint> CheckPoints = new List<Checkpoint>(); //Alla checkpoints en bana innehåller.
        protected List<LevelMessage> Messages = new List<LevelMessage>();

        protected List<Mob> Enemies = new List<Mob>(); //En lista med banans aktiva fiender. (Försök till enemies-manager.) 
		private List<Cloud> Clouds = new List<Cloud>(); //Samma sak som i Mob.MobList men för dekorativa ändamål.

        /// <summary>
        /// Passed on every frame to player and mob updates, together with Obstacles.
        /// </summary>
        protected List<Vector2> WayPoints = new List<Vector2>(); //En lista för waypoints för pathfinding genom banan.
        protected List<Rectangle> Obstacles = new List<Rectangle>(); //Alla rektanglar som spelaren eller mobs inte får gå igenom (Alltså innehåller alla trianglar i banan).

        /// <summary>
        /// Indexed by layer number. The X speed also decides the draw pass: layers with X &lt;= 1
        /// are drawn behind the actors and layers above 1 in front. A zero speed marks a static
        /// layer, which is drawn unscrolled together with the clouds.
        /// </summary>
        private List<Vector2> bakkLayerSpeed = new List<Vector2>(); //X,Y hastigheten på varje layer m.h.a. kameran.
        /// <summary>
        /// Holds layer numbers whose items wrap around. When an item scrolls more than 1280 past
        /// either side, it is moved next to its neighbour in the same layer.
        /// </summary>
        protected List<int> RepeatLayer = new List<int>(); //Alla lager som måste innehålla minst X,Y antal objekt (Sid 4->).
        /// <summary>
        /// Parallel to bakkLayerPositions and bakkLayerStrings: item i of layer j has its texture,
        /// position and asset path at [j][i] in all three lists.
        /// </summary>
        private List<List<Texture2D>> bakkLayerTextures = new List<List<Texture2D>>(); //Alla texturer i rätt ordning för rätt lager.
        private List<List<Vector2>> bakkLayerPositions = new List<List<Vector2>>(); //Alla positioner för texturerna i rätt ordning för rätt lager.
        private List<List<string>> bakkLayerStrings = new List<List<string>>(); //Alla texturpathar i rätt ordning för rätt lager.
        
        protected bool _LoadedContent; //Huruvidaet banan har laddats in eller inte.

        protected GameStateHandler.LevelEventHandler levelChange;
        protected GameStateHandler.MenuEventPopupHandler menuPopup;
        #endregion
        #region metoder
        /// <summary>
        /// Replaces the static Mob.MobList with a new empty list, so creating any level discards
        /// the mobs that list held, even those of a level still in use.
        /// </summary>
        protected Level(string DefaultAssetPath, IServiceProvider Service, GameStateHandler.LevelEventHandler lEventHandler, GameStateHandler.MenuEventPopupHandler menuPopup, int LevelIndex)
        {
            this.menuPopup = menuPopup;
            AssetPath = AssetPath + DefaultAssetPath + "\\";
            LevelName = DefaultAssetPath;
            levelChange = lEventHandler;
            this.LevelIndex = LevelIndex;
            theContentManager = new ContentManager(Service, "Content");
            Teleportationman.Mobs.Mob.MobList = new List<Teleportationman.Mobs.Mob>();
        }

        /// <summary>
        /// Turns on song repeat and stops current music when the level has no songs. LoadedContent
        /// is set last.
        /// </summary>
        public virtual void LoadContent(IServiceProvider Service)
        {       
            MediaPlayer.IsRepeating = true;
            if (MSongs.Count == 0) { MediaPlayer.Stop(); }
            LoadedContent = true;
        }

        /// <summary>
        /// Music is stopped and the flag cleared before the content manager is disposed.
        /// ClearSettings then drops the references to the now-disposed textures and also clears the
        /// shared Splatts and Mob.MobList.
        /// </summary>
        public void Dispose()
        {
            MediaPlayer.Stop();
            _LoadedContent = false;
            theContentManager.Dispose();
            ClearSettings();
        }

        public void ClearSettings()
        {
            Enemies.Clear();
            Clouds.Clear();
            WayPoints.Clear();
            Obstacles.Clear();
            Splatts.Clear();
            CheckPointSound.Clear();
            CheckPoints.Clear();
            MSongs.Clear();
            Scripts.Clear();
            Teleportationman.Mobs.Mob.MobList.Clear();
            Messages.Clear();
            RepeatLayer.Clear();
            bakkLayerPositions.Clear();
            bakkLayerSpeed.Clear();
            bakkLayerStrings.Clear();
            bakkLayerTextures.Clear();
        }

        /// <summary>
        /// För Loadscreenanpassningar
        /// </summary>
        private void LoadContent(ContentManager theContent, Texture2D texture, string AssetName)
        {
            texture = theContent.Load<Texture2D>(AssetName);
        }

        protected void AddWayPoints(float X, float Y)
        {
            WayPoints.Add(new Vector2(X, Y));
        }

        protected void AddObstacles(int X, int Y, int W, int H)
        {
            Obstacles.Add(new Rectangle(X, Y, W, H));
        }

        /// <summary>
        /// Grows the three item lists until index Layer exists. For example, Layer 2 on empty lists
        /// adds three inner lists. Textures are not loaded here. The layer speed is overwritten on
        /// each call, so the last call for a layer sets it.
        /// </summary>
        protected void BackgroundLists(string AssetName, Vector2 Position, int Layer, float SpeedX, float SpeedY)
        {
            // Positions, strings and textures are grown together, which keeps their outer counts
            // equal for the parallel indexing in DrawBackgrounds.
            while (Layer + 1 > bakkLayerPositions.Count) { bakkLayerPositions.Add(new List<Vector2>()); bakkLayerStrings.Add(new List<string>()); bakkLayerTextures.Add(new List<Texture2D>()); }
            bakkLayerPositions[Layer].Add(Position);
            bakkLayerStrings[Layer].Add(AssetPath + AssetName);

            // Speeds are grown separately, so a layer gets a speed entry the first time any item
            // is added to it, starting at zero until it is overwritten below.
            while (Layer + 1 > bakkLayerSpeed.Count) { bakkLayerSpeed.Add(new Vector2(0,0)); }
            bakkLayerSpeed[Layer] = new Vector2(SpeedX, SpeedY);
        }

        /// <summary>
        /// Loads one texture per registered asset path, in the same order as the paths, so texture
        /// [i][j] matches position [i][j]. Each inner list is cleared first, so a second call
        /// reloads instead of appending duplicates.
        /// </summary>
        protected void InitializeBackgrounds()
        {
            for (int i = 0; i < bakkLayerStrings.Count; i++)
            {
                bakkLayerTextures[i].Clear();
                for (int j = 0; j < bakkLayerStrings[i].Count; j++)
                {
                    bakkLayerTextures[i].Add(theContentManager.Load<Texture2D>(bakkLayerStrings[i][j]));
                }
            }
        }

        /// <summary>
        /// The loop runs from 0 through Amount inclusive, so it creates Amount + 1 clouds. For
        /// example, Amount 3 gives 4. hasClouds is set even when Amount is negative and nothing is
        /// added.
        /// </summary>
        protected void AddClouds(int Amount)
        {
            hasClouds = true;
            for (int i = 0; i <= Amount; i++)
            {
                Clouds.Add(new Cloud(theContentManager));
            }
        }

        /// <summary>
        /// Order per frame: death check, player, camera, mobs, clouds, scripts, checkpoints,
        /// messages, splatters, then removal of dead mobs. The camera follows the player's new
        /// position, and scripts and checkpoints test that same position.
        /// </summary>
        public virtual void Update(GameTime theGameTime)
        {
            // The popup is raised on every frame while player.Dead is true, and the rest of the
            // update still runs in that frame.
            if (player.Dead) { menuPopup.Invoke(this, new MenuEventPopArgs(true, false)); }

            player.Update(theGameTime, WayPoints, Obstacles);

            CameraMovement(theGameTime);

            UpdateMobs(theGameTime);
            UpdateClouds(theGameTime);
            CheckScripts();

            foreach (Checkpoint CP in CheckPoints)
            {
                // Triggers when the player is to the right of the checkpoint and less than 400
                // from it. For a checkpoint at 1000, X 1200 saves and X 1500 does not. Checkpoints
                // passed too fast, or skipped by a teleport, are never saved.
                if (player.thePosition.X > CP.Position && Math.Abs(player.thePosition.X - CP.Position) < 400 && !CP.Saved)
                {
                    // Checked before Save writes the file, so the message tells a first save apart
                    // from an overwrite of an existing file.
                    if (!File.Exists("CheckPoints/" + CP.file)) { Messages.Add(new LevelMessage("New CheckPoint!", theContentManager)); }
                    else { Messages.Add(new LevelMessage("Renewed CheckPoint!", theContentManager)); }
                    Save(CP);
                    break;
                }
            }

            // When a message is removed, the next one shifts into index i and is updated in the
            // same pass.
            for (int i = 0; i < Messages.Count; i++)
            {
                if (!Messages[i].Done) { Messages[i].Update(theGameTime); }
                else { Messages.RemoveAt(i--); }
            }

            // Splatters are only updated here. Nothing in this class removes finished ones before
            // ClearSettings.
            foreach (EffectAni Splatt in Splatts) { Splatt.Update(theGameTime); }
            // After a removal the element that shifts into index i is checked next, so every dead
            // mob is cleared in the same frame.
            for (int i = 0; i < Mob.MobList.Count; i++)
            {
                if (!Mob.MobList[i].IsAlive) { Mob.MobList.RemoveAt(i--); }
            }
        }

        /// <summary>
        /// Clamp returns X unchanged only when X lies inside [Placement.X, Placement.Y]. With
        /// Placement (500, 800), X 650 fires and X 900 clamps to 800 and does not fire. Used makes
        /// each script fire once.
        /// </summary>
        private void CheckScripts()
        {
            for (int i = 0; i < Scripts.Count; i++)
            {
                if (MathHelper.Clamp(player.thePosition.X, Scripts[i].Placement.X, Scripts[i].Placement.Y) == player.thePosition.X && !Scripts[i].Used)
                {
                    ExeScripts(i);
                    Scripts[i].Used = true;
                }
            }
        }

        /// <summary>
        /// Hook for subclasses. It receives the index into Scripts of the script that just fired,
        /// before that script's Used flag is set.
        /// </summary>
        protected virtual void ExeScripts(int Script)
        {

        }

        /// <summary>
        /// Iterates the shared Mob.MobList. If a mob update changes the list, the enumeration
        /// throws InvalidOperationException, which is swallowed, so the remaining mobs skip that
        /// frame.
        /// </summary>
        protected virtual void UpdateMobs(GameTime theGameTime)
        {
            try
            {
                foreach (Mob Enemy in Mob.MobList)
                {
                    Enemy.Update(theGameTime, WayPoints, Obstacles);
                }
            }
            catch (InvalidOperationException) { } //Hittade inte eran felruta... Eh? Såå, tydligen ska man inte loopa objekt i en lista om dens storlek ändras under loopen.
        }

        /// <summary>
        /// Keeps the player in a box relative to the camera: 320 to 620 in Y and 400 to 880 in X.
        /// Outside it, the camera moves at the player's absolute speed, or at 1000 per second when
        /// that speed is zero. At 300 per second and a 0.016 s frame, that is 4.8 per frame.
        /// </summary>
        private void CameraMovement(GameTime theTime)
        {
            float Delta = (float)theTime.ElapsedGameTime.TotalSeconds;

            // The four tests are independent, so one frame can move the camera on both axes.
            if ((player.thePosition.Y - Camera.Position.Y) > 620)
            {
                if (player.theSpeed.Y != 0) { Camera.Position += new Vector2(0, Math.Abs(player.theSpeed.Y) * Delta); }
                else { Camera.Position += new Vector2(0, 1000) * Delta; }
            }
            if ((player.thePosition.Y - Camera.Position.Y) < 320)
            {
                if (player.theSpeed.Y != 0) { Camera.Position += new Vector2(0, -Math.Abs(player.theSpeed.Y) * Delta); }
                else { Camera.Position += new Vector2(0, -1000) * Delta; }
            }
            if ((player.thePosition.X - Camera.Position.X) >= 880)
            {
                if (player.theSpeed.X != 0) { Camera.Position += new Vector2(Math.Abs(player.theSpeed.X) * Delta, 0); }
                else { Camera.Position += new Vector2(1000, 0) * Delta; }
            }
            if ((player.thePosition.X - Camera.Position.X) <= 400)
            {
                if (player.theSpeed.X != 0) { Camera.Position += new Vector2(-Math.Abs(player.theSpeed.X) * Delta, 0); }
                else { Camera.Position += new Vector2(-1000, 0) * Delta; }
            }
        }

        protected void UpdateClouds(GameTime theGameTime)
        {
            foreach (Cloud _Cloud in Clouds)
            {
                _Cloud.Update((float)theGameTime.ElapsedGameTime.TotalSeconds);
            }
        }

        /// <summary>
        /// Back layers and clouds come first, then the player, mobs and splatters, then the front
        /// layers, with messages last so they are not covered by scenery.
        /// </summary>
        public virtual void Draw(SpriteBatch spritebatch)
        {
            DrawBackgrounds(spritebatch, false);

            player.Draw(spritebatch);
            foreach (Mob Enemy in Mob.MobList) { Enemy.Draw(spritebatch); }
            foreach (EffectAni Splatt in Splatts) { Splatt.Draw(spritebatch); }

            DrawBackgrounds(spritebatch, true);

            foreach (LevelMessage message in Messages) { message.Draw(spritebatch); }
        }

        /// <summary>
        /// An item's screen X is its position minus Camera.Position.X times the layer speed, so a
        /// layer with speed 0.5 scrolls at half the camera's rate. Items are drawn only when that
        /// screen X lies between -1280 and 1280.
        /// </summary>
        protected void DrawBackgrounds(SpriteBatch spritebatch, bool DrawFront)
        {
            if (!DrawFront)
            {
                // Reads layer 1, so the back pass needs at least two layers, or it throws
                // ArgumentOutOfRangeException. Nothing in this pass catches it.
                int Moved = bakkLayerPositions[1].Count;
                // The whole pass is redone while the number of wrapped items equals the item count
                // of layer 1. Moved counts items from all layers.
                while (Moved == bakkLayerPositions[1].Count)
                {
                    Moved = 0;
                    // Stops at the first layer whose X speed is above 1, so back layers must come
                    // before front layers in index order.
                    for (int j = 0; j < bakkLayerPositions.Count && bakkLayerSpeed[j].X <= 1; j++)
                    {
                        for (int i = 0; i < bakkLayerPositions[j].Count; i++)
                        {
                            if (bakkLayerSpeed[j] == Vector2.Zero)
                            {
                                spritebatch.Draw(bakkLayerTextures[j][i], bakkLayerPositions[j][i], Color.White);
                                // Clouds are re-sorted by ascending Scale and all drawn after each
                                // static-layer texture, so a static layer with several items draws
                                // the clouds several times.
                                Clouds = new List<Cloud>(from s in Clouds orderby s.Scale select s);
                                foreach (Cloud _Cloud in Clouds) { _Cloud.Draw(spritebatch); }
                            }
                            else if (bakkLayerPositions[j][i].X - (Camera.Position.X * bakkLayerSpeed[j].X) < 1280 &&
                                     bakkLayerPositions[j][i].X - (Camera.Position.X * bakkLayerSpeed[j].X) > -1280)
                            {
                                spritebatch.Draw(bakkLayerTextures[j][i], bakkLayerPositions[j][i] - new Vector2(Camera.Position.X * bakkLayerSpeed[j].X, Camera.Position.Y * bakkLayerSpeed[j].Y), Color.White);
                            }

                            // Moving left wraps items that fall off the right edge to the left of
                            // the next item (index i + 1, or 0 after the last). Moving right wraps
                            // items that fall off the left edge to the right of the previous one.
                            // PrevPos must be updated elsewhere for this to trigger.
                            if (Camera.PrevPos.X > Camera.Position.X)
                            {
                                if (RepeatLayer.Contains(j) && bakkLayerPositions[j][i].X - (Camera.Position.X * bakkLayerSpeed[j].X) > 1280)
                                {
                                    int I = i;
                                    if (i + 1 >= bakkLayerPositions[j].Count){I = 0;}
                                    else { I = i + 1; }
                                    // The new X is the neighbour's X minus the neighbour's texture
                                    // width. With the neighbour at 0 and 512 wide, the item moves
                                    // to -512.
                                    bakkLayerPositions[j][i] = new Vector2(bakkLayerPositions[j][I].X - bakkLayerTextures[j][I].Width, bakkLayerPositions[j][i].Y);
                                    Moved++;
                                }
                            }
                            else if (Camera.PrevPos.X < Camera.Position.X && RepeatLayer.Contains(j) && bakkLayerPositions[j][i].X - (Camera.Position.X * bakkLayerSpeed[j].X) < -1280)
                            {
                                int I = i;
                                if (i - 1 < 0) { I = bakkLayerPositions[j].Count - 1; }
                                else { I = i - 1; }
                                bakkLayerPositions[j][i] = new Vector2(bakkLayerPositions[j][I].X + bakkLayerTextures[j][I].Width, bakkLayerPositions[j][i].Y);
                                Moved++;
                            }
                        }
                    }
                    // With nothing moved there is nothing to redo, even when layer 1 is empty.
                    if (Moved == 0) break;
                }
            }
            else
            {
                int NextLayer = 0;
                try
                {
                    // Finds the first layer with X speed above 1. For speeds [0, 0.5, 1.5],
                    // NextLayer is 2. With no such layer, the index runs past the end and the
                    // catch below ends the front pass with nothing drawn.
                    for (int i = 0; bakkLayerSpeed[i].X <= 1; i++)
                    {
                        NextLayer = i + 1;
                    }
                    int Moved = bakkLayerPositions[NextLayer].Count;
                    while (Moved == bakkLayerPositions[NextLayer].Count)
                    {
                        Moved = 0;
                        // Front layers run from NextLayer up to the next layer with X speed of 1
                        // or less.
                        for (int j = NextLayer; j < bakkLayerPositions.Count && bakkLayerSpeed[j].X > 1; j++)
                        {
                            for (int i = 0; i < bakkLayerPositions[j].Count; i++)
                            {
                                if (bakkLayerPositions[j][i].X - (Camera.Position.X * bakkLayerSpeed[j].X) < 1280 &&
                                     bakkLayerPositions[j][i].X - (Camera.Position.X * bakkLayerSpeed[j].X) > -1280)
                                {
                                    spritebatch.Draw(bakkLayerTextures[j][i], bakkLayerPositions[j][i] - new Vector2(Camera.Position.X * bakkLayerSpeed[j].X, Camera.Position.Y * bakkLayerSpeed[j].Y), Color.White);
                                }

                                if (Camera.PrevPos.X > Camera.Position.X)
                                {
                                    if (RepeatLayer.Contains(j) && bakkLayerPositions[j][i].X - (Camera.Position.X * bakkLayerSpeed[j].X) > 1280)
                                    {
                                        int I = i;
                                        if (i + 1 >= bakkLayerPositions[j].Count) { I = 0; }
                                        else { I = i + 1; }
                                        bakkLayerPositions[j][i] = new Vector2(bakkLayerPositions[j][I].X - bakkLayerTextures[j][I].Width, bakkLayerPositions[j][i].Y);
                                        Moved++;
                                    }
                                }
                                else if (Camera.PrevPos.X < Camera.Position.X && RepeatLayer.Contains(j) && bakkLayerPositions[j][i].X - (Camera.Position.X * bakkLayerSpeed[j].X) < -1280)
                                {
                                    int I = i;
                                    if (i - 1 < 0) { I = bakkLayerPositions[j].Count - 1; }
                                    else { I = i - 1; }
                                    bakkLayerPositions[j][i] = new Vector2(bakkLayerPositions[j][I].X + bakkLayerTextures[j][I].Width, bakkLayerPositions[j][i].Y);
                                    Moved++;
                                }
                            }
                        }
                    }
                }
                catch (ArgumentOutOfRangeException) 
                {
                    // The message box appears only when some layer is marked as repeating.
                    // Otherwise a level without front layers passes silently.
                    if (RepeatLayer.Count > 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Banan har inte en front/back\n" +
                                                             "även om RepeatLayer har det.\n" +
                                                             "Döda processen.");
                    }
                }
            }
        }

        /// <summary>
        /// GSLevel.rand.Next's upper bound is exclusive, so with 3 sounds only index 0 or 1 can be
        /// chosen. With 1 sound, index 0 is chosen.
        /// </summary>
        public virtual void Save(Checkpoint CP)
        {
            if (CheckPointSound.Count > 0)
            {
                int SoundNr = GSLevel.rand.Next(0, CheckPointSound.Count - 1);
                CheckPointSound[SoundNr].Play();
                CheckPointSound.RemoveAt(SoundNr);
            }
            CP.Saved = true;
            if (!Directory.Exists("CheckPoints/" + LevelName)) { Directory.CreateDirectory("CheckPoints/" + LevelName); }
            // An existing file means the checkpoint is being renewed. Files with higher numbers,
            // up to the count of files in the folder, are deleted, and listeners are told through
            // a DeleteCPs event. With files 01 to 04, renewing 02 deletes 03 and 04.
            if (File.Exists("CheckPoints/" + CP.file))
            {
                // CP.file is taken to be "LevelName/0N.xml". Removing the level folder, the ".xml"
                // and the leading "0" leaves N, and int.Parse throws on any other shape.
                string F = CP.file.Remove(0, LevelName.Length + 1);
                F = F.Remove(F.Length - 4);
                F = F.Remove(0, 1);
                int NrExisting = int.Parse(F);
                int FilesInDir = Directory.GetFiles("CheckPoints/" + LevelName + "/").Length;
                for (int i = NrExisting + 1; i <= FilesInDir; i++)
                {
                    // Uses the same "0" + number naming as Load, so a checkpoint numbered 12 is
                    // stored as "012.xml".
                    File.Delete("CheckPoints/" + LevelName + "/0" + i.ToString() + ".xml");
                }
                levelChange(this, new LevelEventArgs(true, LevelName));
            }

            // Opened after the directory check above, which is what lets the first save of a level
            // create its folder.
            XmlTextWriter writer = new XmlTextWriter("CheckPoints/" + CP.file, null);
            try
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartElement("CheckPoint");
                // Load looks for "CheckPoint/Teleportationman.Player1", so this element name,
                // taken from player.ToString(), must equal that path segment for positions and HP
                // to be restored.
                writer.WriteStartElement(player.ToString());
                writer.WriteStartElement("Position");
                // Coordinates are written with ToString and read back with float.Parse, both using
                // the current culture.
                writer.WriteAttributeString("X", player.thePosition.X.ToString());
                writer.WriteAttributeString("Y", player.thePosition.Y.ToString());
                writer.WriteEndElement();
                writer.WriteStartElement("HP");
                writer.WriteAttributeString("Amount", player.theHP.ToString());
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("Mobs");
                foreach (Mob m in Mob.MobList)
                {
                    // Each mob element is named by m.ToString(). Load only recreates the names in
                    // its switch, so other mob types are dropped on reload.
                    writer.WriteStartElement(m.ToString());
                    writer.WriteStartElement("Position");
                    writer.WriteAttributeString("X", m.thePosition.X.ToString());
                    writer.WriteAttributeString("Y", m.thePosition.Y.ToString());
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteStartElement("ScriptsUsed");
                for (int i = 0; i < Scripts.Count; i++)
                {
                    if (Scripts[i].Used)
                    {
                        writer.WriteStartElement("Script");
                        // The index into Scripts is stored, so Scripts must keep the same order
                        // and count between Save and Load.
                        writer.WriteAttributeString("Index", i.ToString());
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
                string[] Debugfelsökning = Directory.GetFiles("CheckPoints/" + LevelName.ToString());
            }
            finally
            {
                if (writer != null)
                    writer.Dispose();
            }
        }

        /// <summary>
        /// Number is the checkpoint file number. The first Number entries of CheckPoints are marked
        /// saved, so Number must not exceed CheckPoints.Count, and passing those checkpoints again
        /// does not save over them.
        /// </summary>
        public virtual void Load(int Number)
        {      
            for (int j = 0; j < Number; j++) { CheckPoints[j].Saved = true; }

            string path = "CheckPoints/" + LevelName + "/0" + Number.ToString() + ".xml";
            XmlDocument readInFile = new XmlDocument();
            // A null resolver keeps XmlDocument from fetching any external resource that the file
            // refers to.
            readInFile.XmlResolver = null;

            readInFile.Load(path);
            foreach (XmlNode myNode in readInFile.SelectSingleNode("CheckPoint/Teleportationman.Player1").ChildNodes)
            {
                if (myNode.Name == "Position")
                {
                    // Both attributes must be present and parse as floats, or this throws and the
                    // rest of the file is not applied.
                    player.thePosition = new Vector2(float.Parse(myNode.Attributes["X"].Value), float.Parse(myNode.Attributes["Y"].Value));
                }
                else if (myNode.Name == "HP")
                {
                    player.theHP = int.Parse(myNode.Attributes["Amount"].Value);
                }            
            }

            // The shared mob list is rebuilt only from the file, so mobs added since the save are
            // gone.
            Mob.MobList.Clear();
            foreach (XmlNode myNode in readInFile.SelectSingleNode("CheckPoint/Mobs").ChildNodes)
            {
                switch (myNode.Name)
                {
                    case "Teleportationman.Mobs.testMob": Mob.MobList.Add(new testMob(theContentManager, new Vector2(float.Parse(myNode.FirstChild.Attributes["X"].Value), float.Parse(myNode.FirstChild.Attributes["Y"].Value)), false, 0, player)); break;
                    case "Teleportationman.Mobs.recMob": Mob.MobList.Add(new recMob(theContentManager, new Vector2(float.Parse(myNode.FirstChild.Attributes["X"].Value), float.Parse(myNode.FirstChild.Attributes["Y"].Value)), false, 0, player)); break;
                    case "Teleportationman.Mobs.eyeMob": Mob.MobList.Add(new eyeMob(theContentManager, new Vector2(float.Parse(myNode.FirstChild.Attributes["X"].Value), float.Parse(myNode.FirstChild.Attributes["Y"].Value)), false, 0, player)); break;
                }
            }
            foreach (XmlNode myNode in readInFile.SelectSingleNode("CheckPoint/ScriptsUsed"))
            {
                // Restores script flags, so scripts already fired before the save do not fire
                // again. Flags not in the file keep their current value.
                Scripts[int.Parse(myNode.Attributes["Index"].Value)].Used = true;
            }

            // Puts the player 640 right of and 360 below the camera origin. Both offsets lie
            // inside CameraMovement's 400–880 and 320–620 box, so the camera starts still.
            Camera.Position = new Vector2(player.thePosition.X - 640, player.thePosition.Y - 360);
        }
        #endregion
    }
}
