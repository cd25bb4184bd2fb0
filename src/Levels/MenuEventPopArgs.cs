/*
 * Event data carrying two flags, Death and Escape. When both are true, the constructor shows a
 * Windows Forms message box and still stores both flags as given, so the handler receives the pair
 * exactly as passed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using System.Windows;
using System.Windows.Forms;

namespace Teleportationman.Levels
{
    class MenuEventPopArgs : EventArgs
    {
        public bool Death;
        public bool Escape;

        public MenuEventPopArgs(bool Death, bool Escape)
        {
            if(Death)
            {
                if(Escape)
                {
                    MessageBox.Show("LevelEventPopArgs(bool Death, bool Escape)\nboth can't be true. Fix it!");
                }
            }
            this.Death = Death;
            this.Escape = Escape;
        }
    }
}
