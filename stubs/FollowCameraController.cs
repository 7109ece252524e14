// Stand-in for Advanced Utilities' follow camera: the rotation speed and the screen shake switch
// that the scripts set.
using UnityEngine;

namespace AdvancedUtilities.Cameras
{
    public class FollowCameraController : MonoBehaviour
    {
        public FollowRotation FollowRotation = new FollowRotation();
        public ScreenShake ScreenShake = new ScreenShake();
    }

    public class FollowRotation
    {
        public float AnglePerSecond;
    }

    public class ScreenShake
    {
        public bool Enabled;
    }
}
