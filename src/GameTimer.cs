/*
 * Drives the level clock in one of two modes chosen by TimerInit: a stopwatch that counts
 * clearTime up, or a 50-second countdown that ends a mini-game. Update advances the clock only
 * while Timing(true) is set and draws its digits into images using the Style sprites. CheckPoint
 * and TimerInit pass clearTime through TempData, so the stopwatch resumes from the last checkpoint
 * when the level restarts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : Singleton<GameTimer>
{
    int timerType;
    [SerializeField] Animator timerUIAnim; //0 stopwatch 1 countdown
    
    //stopwatch
    bool uiOn;
    bool timing;
    float clearTime;

    //countdown
    float timeStart = 50;
    int last5s = 5;
    [SerializeField] AudioClip countdownAudio;
    [SerializeField] Image[] images;
    [SerializeField] Sprite[] Style;
    [SerializeField] Animator countdownUIAnim;
    [SerializeField] Image countdownImg;

    private void Update()
    {
        if(timing)
        {
            if(timerType == 0)
            {
                clearTime += Time.deltaTime;
                if(uiOn)
                    FloatToTimeStopwatch(clearTime);
            }
            else
            {
                timeStart -= Time.deltaTime;
                FloatToTimeCountdown(timeStart);

                // VictoryMiniGame calls LevelManager's game-over check, which stops timing, so
                // this branch runs only once.
                if(timeStart <= 0)
                {
                    Singleton<ConfettiManager>.Instance.Fire();
                    Singleton<LevelManager>.Instance.VictoryMiniGame();
                }
                else if(timeStart <= last5s)
                {
                    // Each time the countdown drops past the next whole second from 5 down, last5s
                    // decreases by one, so the animations for 5, 4, 3, 2 and 1 each play once. The
                    // zero check comes first, so no animation plays for 0.
                    CountdownAnim();
                }
            }
        }
    }

    public void TimerInit(int type, bool on)
    {
        timerType = type;
        timerUIAnim.SetFloat("Timer", timerType);
        if(type == 0)
        {
            clearTime = TempData.GetTempClearTime();
            uiOn = on;
            if(on == false)
                timerUIAnim.SetTrigger("Off");
        }
        else
        {
            FloatToTimeCountdown(timeStart);
        }
    }

    public void Timing(bool b)
    {
        timing = b;
    }

    public void CheckPoint()
    {
        TempData.SetTempClearTime(clearTime);
    }

    public float GetBeatTime(int stageID)
    {
        float beatTime = ReadAllText.StageResults().stageResults[stageID].ClearTime;
        if(beatTime == 0)
        {
            beatTime = clearTime;
        }
        else if(clearTime < beatTime)
        {
            beatTime = clearTime;
        }
        // A stored record of 0 counts as no record. The result is rounded to two decimals, so
        // 83.456 becomes 83.46.
        beatTime = Mathf.Round(beatTime * 100) / 100;
        return beatTime;
    }

    void FloatToTimeStopwatch(float num)
    {
        if(num >= 3600)
            num = 3600;

        // For example, 125.7 seconds gives mm 2 and ss 5, which shows as 02:05. The clamp above
        // caps the display at 60:00.
        int mm = (int)num / 60;
        int mm10 = (mm % 100) / 10; 
        int mm1 = mm % 10;
        int ss = (int)num - (mm * 60);
        int ss10 = (ss % 100) / 10; 
        int ss1 = ss % 10;
        images[0].sprite = Style[mm10];
        images[1].sprite = Style[mm1];
        images[2].sprite = Style[ss10];
        images[3].sprite = Style[ss1];
    }

    void FloatToTimeCountdown(float num)
    {
        // The value is rounded up, so 49.2 seconds shows as 50. Only images[2] and images[3] are
        // written.
        int ss = (int)Mathf.Ceil(num);
        int ss10 = (ss % 100) / 10; 
        int ss1 = ss % 10;
        images[2].sprite = Style[ss10];
        images[3].sprite = Style[ss1];
    }

    void CountdownAnim()
    {
        PersistentSingleton<SoundManager>.Instance.PlaySE(countdownAudio, transform.position);
        countdownImg.sprite = Style[last5s];
        countdownUIAnim.SetTrigger("Countdown");
        last5s --;
    }
}
