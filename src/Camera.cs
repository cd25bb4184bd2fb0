/*
 * Keeps one global camera offset, which every drawn entity subtracts from its world position. Each
 * assignment to Position stores the earlier value in PrevPos and clamps the new value into the X
 * and Y border ranges. The borders should therefore be set before the first move, because unset
 * borders are zero and would pin the camera to the origin. MoveCamera moves the camera only along
 * Y.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Teleportationman
{
    static class Camera
    {
        const float MovementFactor = 5;
        const float MinMovSpeed = 500;
        const float MaxMovSpeed = 4000;
        private static Vector2 _Position;
        private static Vector2 _prevPos;
        public static Vector2 PrevPos { get { return _prevPos; } }
        /// <summary>
        /// For each border vector, the X component is the lower limit and the Y component is the
        /// upper limit passed to MathHelper.Clamp.
        /// </summary>
        private static Vector2 _BorderY;
        private static Vector2 _BorderX;
        public static Vector2 BorderY { set { _BorderY = value; } }
        public static Vector2 BorderX { set { _BorderX = value; } }
        public static Vector2 Position
        {
            get { return _Position; }
            set
            {
                // _prevPos changes only when the camera moved since the previous store, so after a
                // still frame it already equals the current position.
                if(_Position != _prevPos)
                {
                    _prevPos = _Position;
                }
                _Position = value;
                _Position.Y = MathHelper.Clamp(_Position.Y, _BorderY.X, _BorderY.Y);
                _Position.X = MathHelper.Clamp(_Position.X, _BorderX.X, _BorderX.Y);
            }
        }
        /// <summary>
        /// The speed is Distance divided by 5, clamped to a magnitude of 500 to 4000 with the sign
        /// of Direction. Min and Max keep the range ordered when Direction is negative. For
        /// example, Distance 1000 and Direction 1 gives 200, raised to 500, which times ElapsedTime
        /// 0.016 moves the camera 8 pixels.
        /// </summary>
        public static void MoveCamera(float Distance, float ElapsedTime, float Direction)
        {
            Position += new Vector2(0, MathHelper.Clamp(Distance / MovementFactor, MathHelper.Min(MinMovSpeed * Direction, MaxMovSpeed * Direction), MathHelper.Max(MinMovSpeed * Direction, MaxMovSpeed * Direction)) * ElapsedTime);
        }
    }
}
