/*
 * Holds a level position and an XML file name. The constructor appends ".xml" to the name it
 * receives, so callers pass the name without an extension. Saved is a plain settable flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Teleportationman.Levels
{
    sealed class Checkpoint
    {
        bool _Saved;
        public bool Saved { get { return _Saved; } set { _Saved = value; } }
        float _Position;
        string _file;
        public float Position { get { return _Position; } }
        public string file { get { return _file; } }
        public Checkpoint(float Position, string file)
        {
            _Position = Position;
            _file = file + ".xml";
        }
    }
}
