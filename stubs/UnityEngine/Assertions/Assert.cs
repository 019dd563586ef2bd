// Stand-in for UnityEngine.Assertions (Unity can't be had here): a failed assertion is logged as an error.
namespace UnityEngine.Assertions
{
    /// <summary>
    /// Checks that log an error when they fail.
    /// </summary>
    public static class Assert
    {
        public static void IsTrue(bool condition, string message = null)
        {
            if (!condition)
            {
                Debug.LogError("Assertion failed. " + message);
            }
        }
    }
}
