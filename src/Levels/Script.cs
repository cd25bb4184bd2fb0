/*
 * Holds two horizontal borders packed into one Vector2, together with a Used flag that callers can
 * read and set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Teleportationman.Levels
{
    sealed class Script
    {
        public Vector2 Placement
        {
            get { return _Placement; }
        }
        public bool Used
        {
            set { _Used = value; }
            get { return _Used; }
        }

        Vector2 _Placement;
        bool _Used;

        public Script(float BorderX1, float BorderX2)
        {
            // The Y component stores the second X border, not a vertical position.
            _Placement = new Vector2(BorderX1, BorderX2);
        }
    }
}
