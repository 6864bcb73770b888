/*
 * Keeps four audio sources, for music, effects, player voice and boss sounds. Music has its own
 * volume, while the other three share SfxVolume. PlayBGM turns a string key into a clip from the
 * menu, level or mini-game arrays, and some keys play a non-looping intro and queue a follow-up
 * key through PlayPart2. The game-over methods cancel any queued follow-up and play a result clip
 * once. Player voice lines share a 2.5 second window in which PlayPlayerAudioInter is ignored.
 */
using System.Collections;
using UnityEngine;

public class SoundManager : PersistentSingleton<SoundManager>
{
    public float BgmVolume;
    public float SfxVolume;
    [SerializeField]
    private AudioSource AudioSourceBGM;
    [SerializeField]
    private AudioSource AudioSourceSE;
    [SerializeField]
    private AudioSource AudioSourcePlayer;
    [SerializeField]
    private AudioSource AudioSourceBoss;

    [Header("SE")]
    public AudioClip[] systemSE;
    [Header("bossCC")]
    public AudioClip[] bossCC;

    [Header("BGM")]
    public AudioClip[] menuBgm;
    public AudioClip[] jojoBgm;
    [SerializeField]
    private AudioClip[] gameBgm;

    [Header("system")]
    public AudioClip[] victory;
    public AudioClip[] lose;
    [SerializeField]
    private AudioClip[] miniGameSystem;

    private Coroutine bgmCoroutine = null;
    private Coroutine playerCoroutine = null;
    void Start()
    {
        // Volumes come from the saved Options at start, on the same 0 to 1 scale that OptionsUI
        // passes in.
        Options options = ReadAllText.Options();
        SetBgmVolume(options.BgmVolume);
        SetSfxVolume(options.SfxVolume);
    }
    public void SetBgmVolume(float f)
    {
        BgmVolume = f;
        AudioSourceBGM.volume = BgmVolume;
    }
    public void SetSfxVolume(float f)
    {
        SfxVolume = f;
        AudioSourceSE.volume = SfxVolume;
        AudioSourcePlayer.volume = SfxVolume;
        AudioSourceBoss.volume = SfxVolume;
    }
    public void PlayBGM(string bgm)
    {
        // The none key returns before anything else, leaving the current track and any queued
        // follow-up as they are.
        if(bgm == "none")
        {
            return;
        }
        // Looping is reset on every call, and only the cases below that set it false turn it off.
        AudioSourceBGM.loop = true;
        if (bgmCoroutine != null)
        {
            // Cancelling the queued follow-up stops an earlier intro from replacing the track
            // chosen now.
            StopCoroutine(bgmCoroutine);
        }
        switch (bgm)
        {
            //menu
            case "start":
                AudioSourceBGM.clip = menuBgm[0];
                break;
            case "menu":
                AudioSourceBGM.clip = menuBgm[1];
                break;
            //level
            case "ItsBloodyFate":
                // This key plays once with no follow-up, so the music stops when the clip ends;
                // diavolo works the same way.
                AudioSourceBGM.clip = jojoBgm[21];
                AudioSourceBGM.loop = false;
                break;
            case "Awake":
                AudioSourceBGM.clip = jojoBgm[24];
                AudioSourceBGM.loop = false;
                // In an intro chain the clip plays once, and after the given seconds PlayPart2
                // calls PlayBGM with the follow-up key. For example, Clinic1 plays jojoBgm[7], and
                // 14.2 seconds later Clinic2 loops jojoBgm[8]. WaitForSeconds counts scaled game
                // time.
                bgmCoroutine = StartCoroutine(PlayPart2("Awake1", 2.6f));
                break;
            case "Awake1":
                AudioSourceBGM.clip = jojoBgm[25];
                break;
            case "Jail0":
                AudioSourceBGM.clip = jojoBgm[0];
                break;
            case "Jail1":
                AudioSourceBGM.clip = jojoBgm[1];
                break;
            case "Emperor&HangedMan0":
                AudioSourceBGM.clip = jojoBgm[2];
                break;
            case "Emperor&HangedMan1":
                AudioSourceBGM.clip = jojoBgm[3];
                break;
            case "PetShop0":
                AudioSourceBGM.clip = jojoBgm[4];
                break;
            case "PetShop1":
                AudioSourceBGM.clip = jojoBgm[5];
                break;
            case "Clinic0":
                AudioSourceBGM.clip = jojoBgm[6];
                break;
            case "Clinic1":
                AudioSourceBGM.clip = jojoBgm[7];
                AudioSourceBGM.loop = false;
                bgmCoroutine = StartCoroutine(PlayPart2("Clinic2", 14.2f));
                break;
            case "Clinic2":
                AudioSourceBGM.clip = jojoBgm[8];
                break;
            case "VanillaIce0":
                AudioSourceBGM.clip = jojoBgm[14];
                break;
            case "VanillaIce1":
                AudioSourceBGM.clip = jojoBgm[15];
                break;
            case "Polnareff":
                AudioSourceBGM.clip = jojoBgm[16];
                break;
            case "Boss":
                AudioSourceBGM.clip = jojoBgm[17];
                break;
            case "Boss1":
                AudioSourceBGM.clip = jojoBgm[18];
                break;
            case "Boss2":
                AudioSourceBGM.clip = jojoBgm[19];
                break;
            case "Dio":
                AudioSourceBGM.clip = jojoBgm[22];
                break;
            case "highDio":
                AudioSourceBGM.clip = jojoBgm[23];
                break;
            case "RedHot0":
                AudioSourceBGM.clip = jojoBgm[9];
                break;
            case "RedHot1":
                AudioSourceBGM.clip = jojoBgm[10];
                break;
            case "RedHot2":
                AudioSourceBGM.clip = jojoBgm[11];
                break;
            case "Killer":
                // Indexes up to 31 are used, so jojoBgm needs at least 32 clips.
                AudioSourceBGM.clip = jojoBgm[29];
                AudioSourceBGM.loop = false;
                bgmCoroutine = StartCoroutine(PlayPart2("SecondBomb", 6f));
                break;
            case "SecondBomb":
                AudioSourceBGM.clip = jojoBgm[30];
                break;
            case "SecondBomb1":
                AudioSourceBGM.clip = jojoBgm[31];
                break;
            case "KosakuKawajiri":
                AudioSourceBGM.clip = jojoBgm[12];
                break;
            case "KosakuKawajiri1":
                AudioSourceBGM.clip = jojoBgm[13];
                break;
            case "LottaFeroce":
                AudioSourceBGM.clip = jojoBgm[20];
                break;
            case "diavolo":
                AudioSourceBGM.clip = jojoBgm[26];
                AudioSourceBGM.loop = false;
                break;
            case "diavolo1":
                AudioSourceBGM.clip = jojoBgm[27];
                break;
            case "cavaliere":
                AudioSourceBGM.clip = jojoBgm[28];
                break;

            //mini
            case "dsBoss":
                AudioSourceBGM.clip = gameBgm[0];
                AudioSourceBGM.loop = false;
                bgmCoroutine = StartCoroutine(PlayPart2("dsBossLoop", 14f));
                break;
            case "dsBossLoop":
                AudioSourceBGM.clip = gameBgm[1];
                break;
            case "WesternWorldStage":
                AudioSourceBGM.clip = gameBgm[2];
                break;

            // An unknown key keeps the current clip and, because Play follows, restarts it from
            // the beginning with looping on.
            default:
                break;
        }
        AudioSourceBGM.Play();
    }
    IEnumerator PlayPart2(string name, float time)
    {
        // The caller stores this coroutine in bgmCoroutine, so a later PlayBGM or game-over call
        // can cancel it before it fires.
        yield return new WaitForSeconds(time);
        PlayBGM(name);
    }
    public void PlayVictoryBGM(int id)
    {
        AudioSourceBGM.clip = victory[id];
        PlayGameOverBgm();
    }
    public void PlayMiniVictoryBGM()
    {
        AudioSourceBGM.clip = miniGameSystem[0];
        PlayGameOverBgm();
    }
    public void PlayLoseBGM(int id)
    {
        // Id 5 gets the second lose clip; any other id gets the first.
        if (id == 5)
        {
            AudioSourceBGM.clip = lose[1];
        }
        else
        {
            AudioSourceBGM.clip = lose[0];
        }
        PlayGameOverBgm();
    }
    public void PlayMiniLoseBGM()
    {
        AudioSourceBGM.clip = miniGameSystem[1];
        PlayGameOverBgm();
    }
    void PlayGameOverBgm()
    {
        if (bgmCoroutine != null)
        {
            StopCoroutine(bgmCoroutine);
        }
        // Stopping first and turning loop off means the result clip starts from the top and plays
        // once.
        AudioSourceBGM.Stop();
        AudioSourceBGM.loop = false;
        AudioSourceBGM.Play();
    }
    public void PauseBGM()
    {
        AudioSourceBGM.Pause();
    }
    public void PlayBGM1()
    {
        AudioSourceBGM.Play();
    }
    public void PlaySE(AudioClip ac, Vector2 v2)
    {
        if(ac == null)
        {
            return;
        }
        // PlayOneShot lets several clips overlap on the effects source and leaves its clip
        // unchanged.
        AudioSourceSE.PlayOneShot(ac);
    }
    public void PlaySystemSE(int id)
    {
        // Assigning the clip and calling Play cuts off the previous system sound on this source.
        AudioSourceSE.clip = systemSE[id];
        AudioSourceSE.Play();
    }
    bool playerAudioEnable = true;
    /// <summary>
    /// One cached WaitForSeconds is reused for every cooldown instead of allocating a new one each
    /// time.
    /// </summary>
    readonly WaitForSeconds playerWFS = new WaitForSeconds(2.5f);
    public void PlayPlayerAudio(AudioClip se)
    {
        // This always plays and restarts the 2.5 second window. For example, if it is called at 0
        // s, an Inter call at 1 s is dropped and one at 3 s plays.
        playerAudioEnable = false;
        AudioSourcePlayer.clip = se;
        AudioSourcePlayer.Play();
        if (playerCoroutine != null)
        {
            StopCoroutine(playerCoroutine);
        }
        playerCoroutine = StartCoroutine(PlayPlayerAudioTrue());
    }
    public void PlayPlayerAudioInter(AudioClip se)
    {
        // The call is dropped while a player clip started in the last 2.5 seconds is still inside
        // its window.
        if(!playerAudioEnable)
        {
            return;
        }
        playerAudioEnable = false;
        AudioSourcePlayer.clip = se;
        AudioSourcePlayer.Play();
        if (playerCoroutine != null)
        {
            StopCoroutine(playerCoroutine);
        }
        playerCoroutine = StartCoroutine(PlayPlayerAudioTrue());
    }
    IEnumerator PlayPlayerAudioTrue()
    {
        yield return playerWFS;
        playerAudioEnable = true;
    }
    public void PlayBossSE(AudioClip se)
    {
        AudioSourceBoss.clip = se;
        AudioSourceBoss.Play();
    }
    public void PlayBossSECC(float dur)
    {
        AudioSourceBoss.clip = bossCC[0];
        AudioSourceBoss.Play();
        // This coroutine is not stored, so it can't be cancelled, and each call schedules its own
        // end sound after dur seconds.
        StartCoroutine(PlayBossSECCEnd(dur));
    }
    //大K 螺旋槽 结束
    IEnumerator PlayBossSECCEnd(float time)
    {
        yield return new WaitForSeconds(time);
        AudioSourceBoss.clip = bossCC[1];
        AudioSourceBoss.Play();
    }
}
