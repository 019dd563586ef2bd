// Stand-in for Cinemachine's virtual cameras (Cinemachine can't be had here): their targets and enabled flags; they move no camera.
using UnityEngine;

namespace Cinemachine
{
    public abstract class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public Transform LookAt { get; set; }
        public Transform Follow { get; set; }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
    }

    public class CinemachineStateDrivenCamera : CinemachineVirtualCameraBase
    {
    }
}
