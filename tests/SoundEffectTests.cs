/*
 * Tests the six sound scripts through reflection, since each test passes its script as a runtime
 * type. The first theory adds one script to a bare object in each playing mode and checks clip,
 * volume, pitch and the AudioSource's removal when the clip ends. The second adds a sound script
 * after the script that uses it and checks the clip still sounds once.
 */
using System;
using UnityEngine;
using Xunit;

public class SoundEffectTests
{
    [Theory]
    [InlineData(typeof(Blaster), "Blaster")]
    [InlineData(typeof(Confirm_Cancel), "Confirm Cancel")]
    [InlineData(typeof(Explosion), "Explosion")]
    [InlineData(typeof(Flamethrower), "Flamethrower")]
    [InlineData(typeof(Metal_Impact), "Metal Impact")]
    [InlineData(typeof(Rocket_Launcher), "Rocket Launcher")]
    public void PlaySFXPlaysItsOwnClipWithinTheVolumeAndPitchRangeUntilTheClipEnds(Type type, string clipName)
    {
        foreach (string mode in new[] { "Sequential", "Shuffle" })
        {
            Game.Load("TitleScene");
            var go = new GameObject("Sound");
            // dynamic lets the fields of whichever script was added be set by name.
            dynamic sfx = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
            sfx.minVolume = 0.4f;
            sfx.maxVolume = 0.6f;
            sfx.maxPitchVariation = 0.5f;
            // Each script has its own playingMode enum, so the mode is parsed against that field's
            // type.
            type.GetField("playingMode").SetValue(sfx, Enum.Parse(type.GetField("playingMode").FieldType, mode));
            // One frame lets the script start before PlaySFX is called.
            Game.Run(0.02f);

            sfx.PlaySFX();
            AudioSource source = go.GetComponent<AudioSource>();
            Assert.Equal(clipName, source.clip.name);
            Assert.Equal(1, Game.Played(clipName));
            Assert.InRange(source.volume, 0.4f, 0.6f);
            // With maxPitchVariation 0.5, pitch may run from 2^-0.5 ≈ 0.707 to 2^0.5 ≈ 1.414.
            Assert.InRange(source.pitch, Mathf.Pow(2f, -0.5f), Mathf.Pow(2f, 0.5f));
            // A pitch below 1 slows playback, so the clip lasts longer.
            Game.Run(source.clip.length / source.pitch - 0.05f);
            // A 1 s clip at pitch 0.8 lasts 1.25 s: the source is still there 0.05 s before that
            // and gone by 0.05 s after.
            Assert.NotNull(go.GetComponent<AudioSource>());
            Game.Run(0.1f);
            Assert.Null(go.GetComponent<AudioSource>());
        }
    }

    // Unity does not order the Start of two scripts on one object.
    [Theory]
    [InlineData(typeof(HitEffect), typeof(Metal_Impact), "Metal Impact")]
    [InlineData(typeof(PlayerShot), typeof(Blaster), "Blaster")]
    [InlineData(typeof(EnemyShot), typeof(Flamethrower), "Flamethrower")]
    [InlineData(typeof(EnemyRocket), typeof(Rocket_Launcher), "Rocket Launcher")]
    public void AScriptThatStartsBeforeItsSoundPlayerStillPlaysTheSound(Type script, Type sound, string clipName)
    {
        Game.Load("TitleScene");
        var go = new GameObject("Source");
        go.AddComponent<Rigidbody>();
        // The script is added before its sound player, so it may start first.
        foreach (Type type in new[] { script, sound })
        {
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        }
        Game.Run(0.02f);
        Assert.Equal(1, Game.Played(clipName));
    }
}
