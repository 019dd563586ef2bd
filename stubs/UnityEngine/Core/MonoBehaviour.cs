// Stand-in for UnityEngine's MonoBehaviour (Unity can't be had here): the base of the scripts, with coroutines.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// The base of the scripts: the Host calls their messages (Awake, Start, Update...) by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine now up to its first yield, then resumes it as its yields say, until it ends, is stopped,
        /// the behaviour is destroyed or its object deactivated.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", name));
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Host.StopCoroutines(this);
        }
    }
}
