/*
 * Event data for a state-change request. Each constructor fills only the fields for one kind of
 * request, so every other field keeps its default of 0 or false.
 */
using System;
using System.Windows.Forms;

namespace Teleportationman
{
    class GameStateEventArgs : EventArgs
    {
        public int State;
        public int Value;
        public int CP;
        public bool Quit;
        public bool LoadLatestCheckPoint;
        public bool Popup;
        public int PopMenu;
        public bool Loading;
        public bool LoadingChange;

        public GameStateEventArgs(bool LoadLatestCheckPoint, bool Quit)
        {
            // When both flags are true, a message box is shown and the constructor returns before
            // storing either flag, so both stay false.
            if (LoadLatestCheckPoint)
                if (Quit)
                {
                    MessageBox.Show("GameStateEventArgs(bool LoadLatestCheckPoint, bool Quit)\nKan inte ha båda true!");
                    return;
                }

            this.LoadLatestCheckPoint = LoadLatestCheckPoint;
            this.Quit = Quit;
        }

        /// <summary>
        /// Requests a popup, with PopMenu naming the menu to show.
        /// </summary>
        public GameStateEventArgs(bool Popup, int PopMenu)
        {
            this.Popup = Popup;
            this.PopMenu = PopMenu;
        }

        public GameStateEventArgs(int state, int value)
        {
            State = state;
            Value = value;
        }

        /// <summary>
        /// Like the two-int form, with a checkpoint number added.
        /// </summary>
        public GameStateEventArgs(int state, int value, int CP)
        {
            State = state;
            Value = value;
            this.CP = CP;
        }

        public GameStateEventArgs(bool Loading)
        {
            this.Loading = Loading;
            // LoadingChange marks this event as one that carries a Loading value.
            LoadingChange = true;
        }
    }
}
