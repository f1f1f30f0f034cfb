using UnityEngine;

namespace Invector
{
    // Clip planes are the planes for the camera's clipping (like the near and 
    // far planes), but can be at an arbitrary orientation.
    // Useful for easily reading off the Frustum's local axes that the
    // ClipPlanePoints struct represents.

    public struct ClipPlanePoints
    {
        /// <summary>
        /// Four corners of one plane. Nothing here keeps them coplanar.
        /// </summary>
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }
}
