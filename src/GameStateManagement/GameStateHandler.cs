namespace Teleportationman.GameStateManagement
{
    /// <summary>
    /// Handles everything that happens between gamestates.
    /// </summary>
    class GameStateHandler
    {
        /// <summary>
        /// Every handler type takes the sender first, so a Level can pass itself as the sender when
        /// it raises these events directly.
        /// </summary>
        public delegate void StateEventHandler(object sender, GameStateEventArgs GSargs);
        public delegate void MenuEventHandler(object sender, Teleportationman.GameMenu.MenuEventArgs MenuArgs);
        public delegate void LevelEventHandler(object sender, Teleportationman.Levels.LevelEventArgs LevelArgs);
        public delegate void MenuEventPopupHandler(object sender, Teleportationman.Levels.MenuEventPopArgs MEPargs);

        public event StateEventHandler StateEvent; // Eventhandler

        /// <summary>
        /// Change gamestate to new state. Value is used as the GameStateNumber for specific states.
        /// </summary>
        /// <param name="state">New gamestate. GSargs</param>
        /// <param name="value">Used to identify specific gamestates.</param>
        public void ChangeState(int state, int value)
        {
            GameStateEventArgs GSargs = new GameStateEventArgs(state, value); // Ett bytesobjekt som skapas här för att komma åt metoden som kollar bytet skapas
            // Raising with no subscriber throws a NullReferenceException, because the event is not
            // checked for null before it is invoked.
            StateEvent(this, GSargs); // Invokar stateevent
        }

        /// <summary>
        /// Used to guide to which child state to end up in
        /// </summary>
        /// <param name="NextLevel">If true if off to next Level</param>
        /// <param name="quit">If true: The game should be quit</param>
        public void QuitState(bool NextLevel, bool quit)
        {
            // This overload builds a state change from the two flags alone, with no state number,
            // so the subscriber must read NextLevel and quit to pick the target.
            GameStateEventArgs GSargs = new GameStateEventArgs(NextLevel, quit);
            StateEvent(this, GSargs);
        }

        public void LevelLoadCP(int State, int Value, int CP)
        {
            // CP is the checkpoint number to load once the state given by State and Value is
            // active.
            GameStateEventArgs GSargs = new GameStateEventArgs(State, Value, CP);
            StateEvent(this, GSargs);
        }

        public event MenuEventHandler MenuEvent;
        public void ChangeMenu(int Value, bool ChangeGS)
        {
            Teleportationman.GameMenu.MenuEventArgs MenuArgs = new Teleportationman.GameMenu.MenuEventArgs(Value, ChangeGS);
            // As with StateEvent, MenuEvent must have a subscriber before any menu call, or the
            // invoke throws.
            MenuEvent(this, MenuArgs);
        }

        public void QuitMenu(bool Quit, bool LoadLatestCheckPoint)
        {
            Teleportationman.GameMenu.MenuEventArgs MenuArgs = new Teleportationman.GameMenu.MenuEventArgs(Quit, LoadLatestCheckPoint);
            MenuEvent(this, MenuArgs);
        }

        public void ChangeMenu(int iLevel, string sLevel)
        {
            Teleportationman.GameMenu.MenuEventArgs MenuArgs = new Teleportationman.GameMenu.MenuEventArgs(iLevel, sLevel);
            MenuEvent(this, MenuArgs);
        }

        public event LevelEventHandler LevelEvent; // Eventhandler
        public void ChangeLevel(bool NextLevel, bool ChangeGS, int Value)
        {
            Teleportationman.Levels.LevelEventArgs LevelArgs = new Teleportationman.Levels.LevelEventArgs(NextLevel, ChangeGS, Value); // Ett bytesobjekt som skapas här för att komma åt metoden som kollar bytet skapas
            // Level also calls the LevelEventHandler it holds directly, so subscribers can get
            // LevelEventArgs from this method or from a level.
            LevelEvent(this, LevelArgs); // Invokar levelevent
        }

        public void DeleteCPs(bool DeleteCPs, string LevelName)
        {
            Teleportationman.Levels.LevelEventArgs LevelArgs = new Teleportationman.Levels.LevelEventArgs(DeleteCPs, LevelName);
            LevelEvent(this, LevelArgs);
        }

        public void Loading(bool loading)
        {
            Teleportationman.Levels.LevelEventArgs LevelArgs = new Teleportationman.Levels.LevelEventArgs(loading);
            LevelEvent(this, LevelArgs);
        }

        public event MenuEventPopupHandler MEPEvent;
        /// <summary>
        /// Level.Update raises this with Death true on every frame while the player is dead, so a
        /// subscriber can get it more than once.
        /// </summary>
        public void PopupMenu(bool Death, bool Escape)
        {
            Teleportationman.Levels.MenuEventPopArgs MEPArgs = new Teleportationman.Levels.MenuEventPopArgs(Death, Escape);
            // MEPEvent needs a subscriber, or calling PopupMenu throws.
            MEPEvent(this, MEPArgs);
        }
    }
}
