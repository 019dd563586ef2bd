/*
 * Tests for a character's look, run against the game driven through Game: Bob() starts a new game
 * with Bob in an inn, and each test sends commands, then checks the objects under Bob. The checks
 * are which outfit and hair children are active, the face and body blend-shape weights, the
 * renderer colors and the error lines. Blend-shape tests step frames with Game.Frames before
 * reading weights.
 */
using Renlavex.Actions;
using Renlavex.Entities;
using UnityEngine;
using Xunit;

namespace Renlavex.Tests
{
    /// <summary>
    /// Job 8, appearance (SetClothing, SetExpression, SetHairColor, SetEyeColor), and job 15, the character sliders.
    /// </summary>
    public class AppearanceTests
    {
        /// <summary>
        /// Each test calls this first, so Game.Start comes before any command; it returns Bob's
        /// object for the child lookups.
        /// </summary>
        static GameObject Bob()
        {
            Game.Start();
            Game.Succeed("CreatePlace(Inn, Tavern)", "CreateCharacter(Bob, B)", "SetPosition(Bob, Inn)");
            return Game.Find("Bob");
        }

        [Fact]
        public void SetClothing_ShowsTheOutfitAndHidesThePreviousOneAndTheHairUnderAHood()
        {
            GameObject bob = Bob();
            // Two outfits in a row, so the assertions can show that the earlier outfit gets
            // hidden, not just that the later one is shown.
            Game.Succeed("SetClothing(Bob, Noble)", "SetClothing(Bob, Bandit)");
            Assert.True(bob.transform.Find("Outfit_BANDIT").gameObject.activeSelf);
            Assert.False(bob.transform.Find("Outfit_NOBLE").gameObject.activeSelf);
            Assert.False(bob.transform.Find("Hair_SHORT").gameObject.activeSelf);
        }

        [Fact]
        public void SetExpression_RaisesItsBlendShapeOverTheFramesAndLowersThePreviousOne_AndAStoppedOne()
        {
            SkinnedMeshRenderer face = Bob().transform.Find("Face").GetComponent<SkinnedMeshRenderer>();
            // The blend-shape indices are the enum values cast to int, so the test relies on the
            // expression enum's order matching the face mesh's blend shapes.
            int happy = (int)Customization.Expressions.HAPPY, sad = (int)Customization.Expressions.SAD, angry = (int)Customization.Expressions.ANGRY;
            Game.Succeed("SetExpression(Bob, Happy)");
            // Just after the command the weight is still under 100, which shows the change is
            // spread over frames; 30 frames bring it to 100.
            Assert.True(face.GetBlendShapeWeight(happy) < 100);
            Game.Frames(30);
            Assert.Equal(100, face.GetBlendShapeWeight(happy));
            Game.Succeed("SetExpression(Bob, Sad)");
            Game.Frames(30);
            Assert.Equal(0, face.GetBlendShapeWeight(happy));
            Assert.Equal(100, face.GetBlendShapeWeight(sad));
            // Angry is replaced by Happy in the same call, so after 30 frames the stopped Angry is
            // back to 0 along with the earlier Sad.
            Game.Succeed("SetExpression(Bob, Angry)", "SetExpression(Bob, Happy)");
            Game.Frames(30);
            Assert.Equal(new[] { 0f, 0f, 100f }, new[] { face.GetBlendShapeWeight(angry), face.GetBlendShapeWeight(sad), face.GetBlendShapeWeight(happy) });
        }

        [Fact]
        public void SetHairAndEyeColor_ColourTheHairAndTheEyes()
        {
            GameObject bob = Bob();
            Game.Succeed("SetHairColor(Bob, Red)", "SetEyeColor(Bob, Blue)");
            // The expected colors come from the actions' own GetColor, and the comparison is the
            // exact Equals on each channel.
            Assert.Equal(SetHairColor.GetColor(SetHairColor.HairColors.RED), bob.transform.Find("Hair_SHORT").GetComponent<Renderer>().material.color);
            Assert.Equal(SetEyeColor.GetColor(SetEyeColor.EyeColors.BLUE), bob.transform.Find("Eyes").GetComponent<Renderer>().material.color);
        }

        [Fact]
        public void Appearance_AnUnknownOutfitExpressionOrColour_AnswersItsError()
        {
            Bob();
            // An unknown name answers in the form "error <command as sent> \"<message>\"".
            Assert.Equal("error SetClothing(Bob, Toga) \"Specified outfit does not exist\"", Game.Run("SetClothing(Bob, Toga)"));
            Assert.Equal("error SetExpression(Bob, Bored) \"Specified expression does not exist\"", Game.Run("SetExpression(Bob, Bored)"));
            Assert.Equal("error SetHairColor(Bob, Blue) \"Specified hair color does not exist\"", Game.Run("SetHairColor(Bob, Blue)"));
            Assert.Equal("error SetEyeColor(Bob, Red) \"Specified eye color does not exist\"", Game.Run("SetEyeColor(Bob, Red)"));
        }

        [Fact]
        public void CharacterSliders_SetTheInterpolatedBlendShapeWeightsOfBlendSlidersCsv()
        {
            GameObject bob = Bob();
            CharacterSliders sliders = bob.GetComponent<CharacterSliders>();
            SkinnedMeshRenderer body = bob.transform.Find("Body").GetComponent<SkinnedMeshRenderer>();
            // PopulateValues has to run before values is written to. A value of 75 on the first
            // slider gives a weight of 50 on Body__Heavy after one frame, so the slider value is
            // mapped, not copied.
            sliders.PopulateValues();
            sliders.values[0] = 75;
            Game.Frames(1);
            Assert.Equal(50, body.GetBlendShapeWeight(body.sharedMesh.GetBlendShapeIndex("Body__Heavy")));
        }
    }
}
