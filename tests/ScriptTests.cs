/*
 * Tests AudioScript, BriqueScript and DropdownSample without a scene, building their objects
 * directly or through GameScene.Audio. Engine.Frame steps the engine once wherever Start or
 * duplicate handling has to run first.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The scripts that need no scene.
/// </summary>
public class ScriptTests : EngineTest
{
    [Fact]
    public void AudioScriptPlaysTheTypesClipOnTheSourceAskedAndWarnsWithoutClip()
    {
        AudioScript audio = GameScene.Audio();
        // Keeping only the BriqueHit clip leaves Win with no clip, so the second call takes the
        // warning path.
        audio.audioData = new[] { audio.audioData[(int)AudioType.BriqueHit] };

        audio.PlaySound(AudioType.BriqueHit, AudioSourceType.WinSource);
        audio.PlaySound(AudioType.Win, AudioSourceType.WinSource);

        Assert.Equal(new[] { "WinSource plays BriqueHit", "Warning: AudioClip not found for type: Win" }, Lines());
    }

    [Fact]
    public void AudioScriptStartSetsOnlyTheEffectVolumesClamped()
    {
        AudioScript audio = GameScene.Audio();
        audio.gameSource.volume = 0.5f;
        audio.winSource.volume = 0.5f;

        // One frame runs Start. The game source keeps its 0.5, while the win and ball-bounce
        // sources are expected at full volume 1.
        Engine.Frame();

        Assert.Equal(0.5f, audio.gameSource.volume);
        Assert.Equal(1f, audio.winSource.volume);
        Assert.Equal(1f, audio.ballBounceSource.volume);
    }

    [Fact]
    public void SecondAudioScriptDestroysItself()
    {
        AudioScript first = GameScene.Audio();
        AudioScript second = GameScene.Audio();

        // Unity's overloaded == treats a destroyed object as null, so the checks below use == and
        // != rather than Assert.Null.
        Engine.Frame();

        Assert.Same(first, AudioScript.Instance);
        Assert.True(first != null);
        Assert.True(second == null);
    }

    [Fact]
    public void BriqueScriptShowsSprite1ThenToggles()
    {
        GameObject brique = new GameObject("Brique");
        // The object stays inactive so that its activation-time setup runs only after both sprites
        // are assigned.
        brique.SetActive(false);
        brique.AddComponent<SpriteRenderer>();
        BriqueScript script = brique.AddComponent<BriqueScript>();
        script.sprite1 = new Sprite();
        script.sprite2 = new Sprite();

        brique.SetActive(true);
        Assert.Same(script.sprite1, brique.GetComponent<SpriteRenderer>().sprite);
        script.ToggleSprite();
        Assert.Same(script.sprite2, brique.GetComponent<SpriteRenderer>().sprite);
        script.ToggleSprite();
        Assert.Same(script.sprite1, brique.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void DropdownSampleWritesBothValuesOrTheError()
    {
        GameObject owner = new GameObject("Dropdowns");
        DropdownSample sample = owner.AddComponent<DropdownSample>();
        TextMeshProUGUI text = owner.AddComponent<TextMeshProUGUI>();
        TMP_Dropdown without = owner.AddComponent<TMP_Dropdown>();
        TMP_Dropdown with = owner.AddComponent<TMP_Dropdown>();
        foreach ((string field, object value) in new (string, object)[] { ("text", text), ("dropdownWithoutPlaceholder", without), ("dropdownWithPlaceholder", with) })
        {
            // These fields are non-public instance fields, so reflection is the only way to wire
            // them from here.
            typeof(DropdownSample).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sample, value);
        }
        without.value = 2;
        with.value = 1;

        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 1", text.text);

        // A value of -1 counts as no selection and makes the sample write the error text instead.
        with.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }
}
