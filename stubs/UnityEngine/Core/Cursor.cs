// Stand-in for UnityEngine's Cursor (Unity can't be had here): there is no device, the values are only kept.
namespace UnityEngine
{
    /// <summary>
    /// The mouse cursor's state, kept and not applied.
    /// </summary>
    public static class Cursor
    {
        public static bool visible { get; set; } = true;

        public static CursorLockMode lockState { get; set; } = CursorLockMode.None;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }
}
