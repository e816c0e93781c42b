/*
 * Checks the game's short-lived visual effects: spinning objects, pooled blood splashes and damage
 * digits, effects that play a sound and destroy themselves, a timed UI spark, the bite overlay and
 * the fading of scenery in the player's view. A pooled effect takes the first free child of its
 * pool, is parented to its target while shown and goes back under the pool when done, so the slot
 * names tell which call used which object. Each deadline is checked with one tick just before it
 * and one just after.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : GameTest
{
    [Fact]
    public void RotatorAndSpinnerTurnTheirObjectEachFrame()
    {
        float coin = Find("Item_Coin").transform.localRotation.eulerAngles.z;
        float dino = Find("Dino_Display").transform.localRotation.eulerAngles.y;
        Run("tick 0.5");
        // 360 degrees a second about z; one degree a frame about y.
        Assert.Equal(coin + 180f, Find("Item_Coin").transform.localRotation.eulerAngles.z, 2);
        // At 50 frames a second, half a second is 25 frames, and so 25 degrees.
        Assert.Equal(dino + 25f, Find("Dino_Display").transform.localRotation.eulerAngles.y, 2);
    }

    [Fact]
    public void BloodSplashesArePlacedInFrontOfEachHitInTurn()
    {
        // Two hits in a row take pool slots 0 and 1, and slot 2 stays unused and hidden.
        Run("call Eff_BloodSplash Set_BloodEffect Dino_Raptor", "call Eff_BloodSplash Set_BloodEffect Dino_Pterano");
        Assert.True(Find("Eff_BloodSplash/Blood_Splash02_0").activeSelf);
        Assert.Equal(new Vector3(-15f, 0f, 11f), Find("Eff_BloodSplash/Blood_Splash02_0").transform.position);
        Assert.Equal(new Vector3(-5f, 0f, 11f), Find("Eff_BloodSplash/Blood_Splash02_1").transform.position);
        Assert.False(Find("Eff_BloodSplash/Blood_Splash02_2").activeSelf);
    }

    [Fact]
    public void DamageDigitsShowValueLabelColourAndComboThenHide()
    {
        Transform digit = Find("DamageDigits/DamageDigits_0").transform;
        // After the target come the label kind (1 gives CRITICAL), the value, a third number, the
        // offset from the target, whether the blow hit and the combo count.
        Run("call DamageDigits Set_DamageDigits Dino_Raptor 1 120 1 0,2,0 true 3");
        Assert.Equal(Find("Dino_Raptor").transform, digit.parent);
        Assert.Equal(new Vector3(0f, 2f, 0f), digit.localPosition);
        Assert.Equal("CRITICAL!", digit.Find("TextEffect").GetComponent<TextMeshPro>().text);
        Assert.Equal("-120", digit.Find("DamageDigits").GetComponent<TextMeshPro>().text);
        Assert.Equal(new Color(1f, 0.6f, 0.2f), digit.Find("DamageDigits").GetComponent<TextMeshPro>().color);
        Assert.Equal("3 HITS", digit.Find("ComboDigits").GetComponent<TextMeshPro>().text);

        // The first of fifteen 0.1 s ticks runs at once.
        Run("tick 1.3");
        Assert.True(digit.gameObject.activeSelf);
        // The fifteenth tick falls at 1.4 s, so by 1.5 s the digit is hidden and back under its
        // pool.
        Run("tick 0.2");
        Assert.False(digit.gameObject.activeSelf);
        Assert.Equal(Find("DamageDigits").transform, digit.parent);
    }

    [Fact]
    public void DamageDigitsMissShowsOnlyItsLabelAndComboNeedsASecondHit()
    {
        // The three calls fill slots 0, 1 and 2 in order: a MISS (kind 2), a heal of 50 (kind -1)
        // and a FATAL blow (kind 0) that did not hit.
        Run("call DamageDigits Set_DamageDigits Dino_Raptor 2 80 0 0,2,0 true 5",
            "call DamageDigits Set_DamageDigits Dino_Raptor -1 -50 5 0,2,0 true 1",
            "call DamageDigits Set_DamageDigits Dino_Raptor 0 70 0 0,2,0 false 4");
        Transform miss = Find("Dino_Raptor/DamageDigits_0").transform;
        Assert.Equal("MISS!", miss.Find("TextEffect").GetComponent<TextMeshPro>().text);
        // A miss shows its label alone, with neither number nor combo.
        Assert.False(miss.Find("DamageDigits").gameObject.activeSelf);
        Assert.False(miss.Find("ComboDigits").gameObject.activeSelf);

        // A negative value heals: shown with "+", no label, no combo for a first hit.
        Transform heal = Find("Dino_Raptor/DamageDigits_1").transform;
        Assert.Equal("+50", heal.Find("DamageDigits").GetComponent<TextMeshPro>().text);
        Assert.Equal(new Color(0.59f, 0.9f, 0.18f), heal.Find("DamageDigits").GetComponent<TextMeshPro>().color);
        Assert.False(heal.Find("TextEffect").gameObject.activeSelf);
        Assert.False(heal.Find("ComboDigits").gameObject.activeSelf);

        // No combo either when the blow is not a hit.
        Transform fatal = Find("Dino_Raptor/DamageDigits_2").transform;
        Assert.Equal("FATAL!", fatal.Find("TextEffect").GetComponent<TextMeshPro>().text);
        Assert.False(fatal.Find("ComboDigits").gameObject.activeSelf);
    }

    [Fact]
    public void TimedEffectPlaysItsSoundAndIsDestroyedAfterItsDuration()
    {
        // The effect plays its clip on its own audio source.
        Run("call Eff_Hit PlayEffectSound");
        Assert.Equal("Snd_Hit", Get<AudioSource>("Eff_Hit").played[0].name);
        // The object is still there at 2.8 s and gone from the scene by 3.1 s, so its lifetime
        // ends between the two.
        Run("tick 2.8");
        Assert.NotNull(Find("Eff_Hit"));
        Run("tick 0.3");
        Assert.Null(Find("Eff_Hit"));
    }

    [Fact]
    public void UIEffectHidesItselfAfterItsDuration()
    {
        // The sparks appear at the given screen position and hide themselves between 0.9 and 1.1 s
        // later.
        Run("call \"UI Canvas\" Set_EffSparks 10,20");
        GameObject sparks = Find(UI + "Eff_Sparks");
        Assert.True(sparks.activeSelf);
        Assert.Equal(new Vector3(10f, 20f, 0f), sparks.transform.position);
        Run("tick 0.9");
        Assert.True(sparks.activeSelf);
        Run("tick 0.2");
        Assert.False(sparks.activeSelf);
    }

    [Fact]
    public void BiteJawsCloseThenFadeAndHide()
    {
        Run("active \"" + GAME + "Eff_Bite\" 1");
        Image top = Get<Image>(GAME + "Eff_Bite/Img_Top");
        // The top jaw starts 101 units up; by 0.65 s the bottom jaw has reached -11 and the top
        // jaw's alpha has dropped to 0.625.
        Assert.Equal(new Vector2(0f, 101f), ((RectTransform)top.transform).anchoredPosition);
        Run("tick 0.65");
        Assert.Equal(new Vector2(0f, -11f), ((RectTransform)Find(GAME + "Eff_Bite/Img_Bottom").transform).anchoredPosition);
        Assert.Equal(0.625f, top.color.a, 3);
        // By 1.35 s the whole overlay is hidden, and the jaws have faded below 0.3 alpha.
        Run("tick 0.7");
        Assert.False(Find(GAME + "Eff_Bite").activeSelf);
        Assert.True(top.color.a < 0.3f);
    }

    [Fact]
    public void VisionFadesTaggedSceneryAndBringsItBack()
    {
        Material stone = Get<Renderer>("Rock").sharedMaterials[0];
        // Entering the view trigger switches the rock's shared materials to a transparent shader
        // at alpha 0.3. Leaving restores the Standard shader and full alpha and keeps the colour.
        Run("call Player/Vision OnTriggerEnter Rock");
        Assert.Equal("Transparent/Diffuse", stone.shader.name);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.3f), stone.color);
        Run("call Player/Vision OnTriggerExit Rock");
        Assert.Equal("Standard", stone.shader.name);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), stone.color);

        // A third material fades and comes back as well.
        Renderer rock = Get<Renderer>("Rock");
        Material glint = new Material(Shader.Find("Standard")) { color = new Color(1f, 1f, 0f) };
        // The material list is replaced here, which checks that a later entry fades whatever
        // materials the renderer holds at that time.
        rock.sharedMaterials = new[] { stone, rock.sharedMaterials[1], glint };
        Run("call Player/Vision OnTriggerEnter Rock");
        Assert.Equal(new Color(1f, 1f, 0f, 0.3f), glint.color);
        Run("call Player/Vision OnTriggerExit Rock");
        Assert.Equal(new Color(1f, 1f, 0f), glint.color);

        // Two rocks share the materials: both in, then out one after the other, and they come back.
        Object.Instantiate(Find("Rock")).transform.SetParent(rock.transform);
        // The clone shares the same material objects, so each one is faded twice and restored
        // twice; the asserts show the first shader and colour still come back after both exits.
        Run("call Player/Vision OnTriggerEnter Rock", "call Player/Vision OnTriggerEnter Rock/Rock(Clone)",
            "call Player/Vision OnTriggerExit Rock", "call Player/Vision OnTriggerExit Rock/Rock(Clone)");
        Assert.Equal("Standard", stone.shader.name);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), stone.color);
    }
}
