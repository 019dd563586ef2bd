/*
 * Fades the full-screen overlay from clear to black over duration seconds and leaves it black on
 * success. A Lockable lock on the overlay gates the timing: the overlay is switched on and the
 * clock starts only when the lock callback runs during the run. Wrap releases the lock once on
 * success, failure or stop.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlavex.Entities;
using Renlavex.UI;

namespace   Renlavex.Actions
{

    [System.Serializable]
    public class FadeOut : Action
    {
        public override string Name => "FadeOut";
        public override int ArgumentCount => 0;

        public float duration = 1.0f;

        public GameObject fade;
        private bool locked = true;

        private float startTime;
        private float finishTime;

        private bool wrapped;

        protected override void OnStart()
        {
            fade = UIManager.fadeScreen;
            Lockable.Lock(fade, OnUnlocked);
        }
        protected override void OnStop()
        {
            // Stopping mid-fade resets the overlay to clear and hides it, which undoes the partial
            // darkening.
            fade.transform.GetChild(0).GetComponent<Image>().color = Color.clear;
            fade.SetActive(false);
            Wrap();
            base.OnStop();
        }
        private void OnUnlocked()
        {
            if (this.Status == Status.Running)
            {
                locked = false;

                startTime = Time.time;
                finishTime = startTime + duration;
                // The overlay is activated only once the lock is held, so a waiting FadeOut shows
                // nothing.
                fade.SetActive(true);
            }
        }
        private void Wrap()
        {
            if (!wrapped)
            {
                wrapped = true;
                Lockable.Unlock(fade);
            }
        }
        protected override void OnSucceed()
        {
            fade.transform.GetChild(0).GetComponent<Image>().color = Color.black;
            Wrap();
            base.OnSucceed();
        }
        protected override void OnFail()
        {
            Wrap();
            base.OnFail();
        }

        protected override void OnUpdate()
        {
            if (!locked)
            {
                if (Time.time >= finishTime)
                {
                    Succeed();
                    return;
                }
                // With duration 2 and a start at 5.0, the overlay is half black at 6.0 and
                // succeeds at 7.0. A zero duration succeeds before any division.
                fade.transform.GetChild(0).GetComponent<Image>().color = Color.Lerp(Color.clear, Color.black, (Time.time - startTime) / duration);
            }
        }
    }
}
