namespace Teleportationman.GameStateManagement
{
    /// <summary>
    /// MenuPopup and DeathMenu are indices into GSMenu's menu list; Active is the game-state index
    /// of the menu in GameStateManager.
    /// </summary>
    enum MenuState
    {
        Active = 0,
        MenuPopup = 4,
        DeathMenu = 5
    }
}
