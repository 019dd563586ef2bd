/*
 * Fades the full-screen overlay from black to clear over duration seconds. It takes a Lockable
 * lock on the overlay and starts timing only when the lock callback runs while the action is still
 * running. Each update then recolours the overlay image, and Wrap releases the lock once, whether
 * the action succeeds, fails or is stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class FadeIn : Action
    {
        public override string Name => "FadeIn";
        public override int ArgumentCount => 0;

        public float duration = 1.0f;

        public GameObject fade;
        /// <summary>
        /// Stays true until OnUnlocked runs, so OnUpdate leaves the overlay alone before the lock
        /// is held.
        /// </summary>
        private bool locked = true;

        private float startTime;
        private float finishTime;

        private bool wrapped;

        protected override void OnStart()
        {
            fade = UIManager.fadeScreen;
            fade.transform.GetChild(0).GetComponent<Image>().color = Color.black;
            Lockable.Lock(fade, OnUnlocked);
        }
        protected override void OnStop()
        {
            fade.transform.GetChild(0).GetComponent<Image>().color = Color.black;
            Wrap();
            base.OnStop();
        }

        private void OnUnlocked()
        {
            // A callback that arrives after the action was stopped or has ended is ignored, so no
            // timing starts.
            if (this.Status == Status.Running)
            {
                locked = false;
                startTime = Time.time;
                finishTime = startTime + duration;
            }
        }
        protected override void OnSucceed()
        {
            fade.transform.GetChild(0).GetComponent<Image>().color = Color.clear;
            fade.SetActive(false);
            Wrap();
            base.OnSucceed();
        }
        protected override void OnFail()
        {
            Wrap();
            base.OnFail();
        }

        private void Wrap()
        {
            // The flag makes the unlock happen once, even when both stop and success reach here.
            if (!wrapped)
            {
                wrapped = true;
                Lockable.Unlock(fade);
            }
        }
        protected override void OnUpdate()
        {
            if (!locked)
            {
                // With duration 1 and a start at 10.0, finishTime is 11.0; at 10.25 the colour is
                // a quarter of the way to clear. A zero duration succeeds here before the division
                // runs.
                if (Time.time >= finishTime)
                {
                    Succeed();
                    return;
                }
                fade.transform.GetChild(0).GetComponent<Image>().color = Color.Lerp(Color.black, Color.clear, (Time.time - startTime) / duration);
            }
        }
    }
}
