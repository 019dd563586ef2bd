/*
 * Tests screen fades, the day and night switch, projectiles and sounds by driving commands through
 * Em and sampling the scene while they run. FadeAfter enqueues its command by hand instead of
 * calling Game.Run, so it can read the fade colour partway through before waiting for success. The
 * other tests use Game.Succeed and Game.Run, then compare skyboxes, materials, lights, positions
 * and audio sources against the UIManager's and entities' references.
 */
using Renlavex.Controls;
using Renlavex.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 12: fades, day and night, projectiles and sounds.
    /// </summary>
    public class EffectTests
    {
        // the fade image's colour that many frames into the command, which then must succeed
        static Color FadeAfter(Em em, string command, int frames)
        {
            // Enqueued directly rather than through Game.Run, because Run would block until the
            // command is answered and the colour could not be sampled mid-fade.
            em.Commands.Enqueue("start " + command);
            Game.Frames(frames);
            // Passing true finds the Image even when the fade screen is inactive, which is the
            // case by the end of a FadeIn.
            Color color = UIManager.fadeScreen.GetComponentInChildren<Image>(true).color;
            // Up to 100 more frames are allowed for the success line, so the command is known to
            // have finished before the next one starts.
            Assert.True(Game.Frames(100, () => em.Lines.Contains("succeeded " + command)));
            return color;
        }

        [Fact]
        public void FadeOutAndIn_DarkenThenClearTheScreenOverASecond()
        {
            Em em = Game.Start();
            // An alpha between 0.2 and 0.8 after 25 frames shows the fade is still in progress
            // rather than instant.
            Assert.InRange(FadeAfter(em, "FadeOut()", 25).a, 0.2f, 0.8f);
            Assert.True(UIManager.fadeScreen.activeSelf);
            // Once FadeOut has succeeded, the screen stays active and is fully opaque black.
            Assert.Equal(Color.black, UIManager.fadeScreen.GetComponentInChildren<Image>().color);
            Assert.InRange(FadeAfter(em, "FadeIn()", 25).a, 0.2f, 0.8f);
            // A finished FadeIn deactivates the fade screen again.
            Assert.False(UIManager.fadeScreen.activeSelf);
        }

        [Fact]
        public void SetNightAndDay_SwitchTheSkyTheForestTheLightsAndThePlaces()
        {
            Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "SetNight()");
            UIManager ui = UIManager.uiManager;
            Transform inn = Game.Find("Inn").transform;
            // Assert.Same checks that the exact night skybox asset is assigned, not an equal copy.
            Assert.Same(ui.nightSky, RenderSettings.skybox);
            Assert.Same(ui.nightForest, inn.Find("Trees").GetComponent<MeshRenderer>().sharedMaterial);
            Assert.True(ui.NightLight.activeSelf && !ui.DayLight.activeSelf);
            // Each place has both a DayTime and a NightTime child, and exactly one of them is
            // active.
            Assert.True(inn.Find("NightTime").gameObject.activeSelf && !inn.Find("DayTime").gameObject.activeSelf);
            Game.Succeed("SetDay()");
            Assert.Same(ui.daySky, RenderSettings.skybox);
            Assert.Same(ui.dayForest, inn.Find("Trees").GetComponent<MeshRenderer>().sharedMaterial);
            Assert.True(ui.DayLight.activeSelf && !ui.NightLight.activeSelf);
            Assert.True(inn.Find("DayTime").gameObject.activeSelf && !inn.Find("NightTime").gameObject.activeSelf);
        }

        [Fact]
        public void Projectile_FliesFromTheSourceToTheTargetThenIsDestroyed_AndFailsOnATargetElsewhereOrNone()
        {
            Em em = Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)", "CreateCharacter(Ann, A)", "SetPosition(Bob, Inn)", "SetPosition(Ann, Inn.Bar)");
            em.Commands.Enqueue("start Projectile(Bob, Ann)");
            Game.Frames(25);
            GameObject fireball = GameObject.Find("Fireball(Clone)");
            float bob = Game.Find("Bob").transform.position.x;
            // This is the fireball's share of the x distance from Bob to Ann. For example, with
            // Bob at x 0, Ann at x 4 and the fireball at x 2, the share is 0.5, which is inside
            // the range meaning mid-flight.
            Assert.InRange((fireball.transform.position.x - bob) / (Game.Find("Ann").transform.position.x - bob), 0.2f, 0.8f);
            Assert.True(Game.Frames(100, () => em.Lines.Contains("succeeded Projectile(Bob, Ann)")));
            // Unity destroys objects at the end of a frame, so one more frame passes before the
            // overloaded == reports the fireball as null.
            Game.Frames(1);
            Assert.True(fireball == null);
            Game.Succeed("CreateItem(Cup, Cup)");
            // The Cup is created but never positioned, so the projectile is refused. Only the
            // prefix is checked, so any failure reason passes.
            Assert.StartsWith("failed Projectile(Bob, Cup)", Game.Run("Projectile(Bob, Cup)"));
            // The trailing space matches Run's "failed command reason" shape, so this is an answer
            // to the one-argument command and not to a longer one.
            Assert.StartsWith("failed Projectile(Bob) ", Game.Run("Projectile(Bob)"));
        }

        [Fact]
        public void PlayAndStopSound_OnTheCameraOrAnEntity_AndStoppingASilentSoundFails()
        {
            Game.Start();
            Game.Succeed("CreateCharacter(Bob, B)", "PlaySound(Fireball)", "PlaySound(Horse, Bob, true)");
            // clip?.name skips audio sources that have no clip. The Fireball sound plays on the
            // main camera because no entity was given.
            Assert.Contains(CameraControl.MainCamera.GetComponents<AudioSource>(), z => z.clip?.name == "fireball" && z.isPlaying);
            // The third argument, true, is expected to make the horse sound loop on Bob's own
            // audio source.
            Assert.Contains(Game.Find("Bob").GetComponents<AudioSource>(), z => z.clip?.name == "horse" && z.isPlaying && z.loop);
            Game.Succeed("StopSound(Fireball)", "StopSound(Horse, Bob)");
            // Stopping removes the matching audio source rather than just pausing it.
            Assert.DoesNotContain(CameraControl.MainCamera.GetComponents<AudioSource>(), z => z.clip?.name == "fireball");
            Assert.DoesNotContain(Game.Find("Bob").GetComponents<AudioSource>(), z => z.clip?.name == "horse");
            // The failure names the sound in upper case, even though the command wrote Fireball.
            Assert.Equal("failed StopSound(Fireball) \"The sound FIREBALL is not playing\"", Game.Run("StopSound(Fireball)"));
        }
    }
}
