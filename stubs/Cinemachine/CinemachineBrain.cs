// Stand-in for Cinemachine's CinemachineBrain (Cinemachine can't be had here): keeps its default blend; moves no camera.
using UnityEngine;

namespace Cinemachine
{
    public struct CinemachineBlendDefinition
    {
        /// <summary>Seconds.</summary>
        public float m_Time;
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition { m_Time = 2f };
    }
}
