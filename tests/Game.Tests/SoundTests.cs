/*
 * Checks SoundManager on freshly woken kept-on-load managers. Each test reads its four
 * AudioSources by field name and advances time with Engine.Run to watch intro clips hand over to
 * their loops and delay windows close. xUnit builds a new instance for every test, so the manager
 * and the volumes are fresh each time.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// SoundManager: music by key with intro/loop pairs, game-over tracks, system, player
/// and boss sounds, volumes.
/// </summary>
public class SoundTests : GameTest
{
    readonly SoundManager sound;

    public SoundTests()
    {
        // The managers are woken and stepped once, so the saved or default volumes are already
        // applied when a test starts.
        Scenes.Persistent();
        Scenes.Wake();
        Engine.Step();
        sound = SoundManager.Instance;
    }

    AudioSource Source(string name)
    {
        return (AudioSource)Inspector.Get(sound, name);
    }

    AudioSource Bgm => Source("AudioSourceBGM");

    [Fact]
    public void SavedVolumesAreAppliedAndAnIntroGoesOnToItsLoop()
    {
        // With no options saved, all four sources start at the default of 0.7.
        Assert.Equal(0.7f, Bgm.volume, 3);
        Assert.All(new[] { "AudioSourceSE", "AudioSourcePlayer", "AudioSourceBoss" }, s => Assert.Equal(0.7f, Source(s).volume, 3));

        sound.PlayBGM("Awake");
        Assert.Equal("jojoBgm24", Bgm.clip.name);
        Assert.False(Bgm.loop);
        Assert.True(Bgm.isPlaying);
        // The Awake intro is shorter than 2.7 s; after it ends, jojoBgm25 plays on loop.
        Engine.Run(2.7f);
        Assert.Equal("jojoBgm25", Bgm.clip.name);
        Assert.True(Bgm.loop);
        Assert.True(Bgm.isPlaying);
    }

    [Theory]
    [InlineData("Clinic1", "jojoBgm7", 14.2f, "jojoBgm8")]
    [InlineData("Killer", "jojoBgm29", 6f, "jojoBgm30")]
    [InlineData("dsBoss", "gameBgm0", 14f, "gameBgm1")]
    public void EachIntroHandsOverToItsLoopAfterItsLength(string key, string intro, float length, string loop)
    {
        sound.PlayBGM(key);
        // Checked 0.1 s before and 0.1 s after each length: Clinic1 is still its intro at 14.1 s
        // and its loop at 14.3 s.
        Engine.Run(length - 0.1f, 0.05f);
        Assert.Equal(intro, Bgm.clip.name);
        Engine.Run(0.2f, 0.05f);
        Assert.Equal(loop, Bgm.clip.name);
        Assert.True(Bgm.loop);
    }

    /// <summary>
    /// "none" leaves the music and its pending loop alone; an unknown key replays the current clip
    /// but, like any key, cancels the pending loop.
    /// </summary>
    [Theory]
    [InlineData("none", "jojoBgm25")]
    [InlineData("nosuchkey", "jojoBgm24")]
    [InlineData("menu", "menuBgm1")]
    public void ALaterKeyDecidesWhatBecomesOfAPendingLoop(string key, string after)
    {
        sound.PlayBGM("Awake");
        // One Step lets the intro start before the second key arrives, so that key meets a pending
        // loop.
        Engine.Step();
        sound.PlayBGM(key);
        Assert.True(Bgm.isPlaying);
        Engine.Run(3f);
        Assert.Equal(after, Bgm.clip.name);
    }

    [Fact]
    public void EveryStageMusicKeyIsKnown()
    {
        foreach (StageInfo stage in ReadAllText.AllStageInfo().stageInfos)
        {
            // The clip is cleared first so that a key that plays nothing leaves null, and the
            // failure message names the stage; only "none" is allowed to do this.
            Bgm.clip = null;
            sound.PlayBGM(stage.StageBGM);
            Assert.True(stage.StageBGM == "none" || Bgm.clip != null, stage.Name + ": " + stage.StageBGM);
        }
    }

    [Fact]
    public void GameOverTracksPlayOnceAndCancelAPendingLoop()
    {
        sound.PlayBGM("Awake");
        sound.PlayVictoryBGM(3);
        // At 3 s it is still victory3, even though the Awake loop was due at 2.7 s, so the victory
        // track cancelled it.
        Engine.Run(3f);
        Assert.Equal("victory3", Bgm.clip.name);
        Assert.False(Bgm.loop);
        Assert.True(Bgm.isPlaying);

        // The lose track depends on the argument: 5 gives lose1 and 2 gives lose0.
        sound.PlayLoseBGM(5);
        Assert.Equal("lose1", Bgm.clip.name);
        sound.PlayLoseBGM(2);
        Assert.Equal("lose0", Bgm.clip.name);
        sound.PlayMiniVictoryBGM();
        Assert.Equal("miniGameSystem0", Bgm.clip.name);
        sound.PlayMiniLoseBGM();
        Assert.Equal("miniGameSystem1", Bgm.clip.name);
        Assert.False(Bgm.loop);
    }

    [Fact]
    public void SystemEffectAndBossSoundsPlayOnTheirSources()
    {
        sound.PlaySystemSE(2);
        Assert.Equal("systemSE2", Source("AudioSourceSE").clip.name);
        Assert.True(Source("AudioSourceSE").isPlaying);
        // A null clip plays nothing and records no one-shot.
        sound.PlaySE(null, Vector2.zero);
        Assert.Empty(Source("AudioSourceSE").oneShots);
        sound.PlaySE(Scenes.Clip("hit"), Vector2.zero);
        Assert.Equal("hit", Source("AudioSourceSE").lastOneShot.name);

        // bossCC0 plays first, and after the 0.5 s delay it moves on to bossCC1; the 0.6 s run
        // covers that delay.
        sound.PlayBossSECC(0.5f);
        Assert.Equal("bossCC0", Source("AudioSourceBoss").clip.name);
        Engine.Run(0.6f);
        Assert.Equal("bossCC1", Source("AudioSourceBoss").clip.name);
        sound.PlayBossSE(Scenes.Clip("roar"));
        Assert.Equal("roar", Source("AudioSourceBoss").clip.name);
    }

    [Fact]
    public void APlayerLineHoldsOffCasualLinesForTwoAndAHalfSeconds()
    {
        AudioSource player = Source("AudioSourcePlayer");
        // Casual lines are refused within 2.5 s of a line, but a new line always plays. Traced:
        // line1 at 2 s, grunt1 refused at 4 s, grunt2 plays at 4.6 s, which is 2.6 s after line1.
        sound.PlayPlayerAudio(Scenes.Clip("line0"));
        sound.PlayPlayerAudioInter(Scenes.Clip("grunt0"));
        Assert.Equal("line0", player.clip.name);
        Engine.Run(2f);
        sound.PlayPlayerAudio(Scenes.Clip("line1"));
        Assert.Equal("line1", player.clip.name);
        // The window counts from the latest line.
        Engine.Run(2f);
        sound.PlayPlayerAudioInter(Scenes.Clip("grunt1"));
        Assert.Equal("line1", player.clip.name);
        Engine.Run(0.6f);
        sound.PlayPlayerAudioInter(Scenes.Clip("grunt2"));
        Assert.Equal("grunt2", player.clip.name);
    }
}
