/*
 * Shows one timed buff icon whose fill drains as its time runs out. Spell sets the icon and
 * restarts the timer, and Update hides the buff once the timer reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffUI : Singleton<BuffUI>
{
    public Sprite[] sprites;
    public GameObject buff;
    public Image icon;
    public Image fill;
    bool on;
    float duration;
    float timer;

    // Update is called once per frame
    void Update()
    {
        if(on)
        {
            if(timer > 0)
            {
                timer -= Time.deltaTime;
                // With dur 4 and 1 second left, the fill is 0.25.
                fill.fillAmount = timer/duration;
                return;
            }  
            on = false;
            buff.SetActive(false);
        }
    }

    public void Spell(int iconID, float dur)
    {
        icon.sprite = sprites[iconID];
        buff.SetActive(true);
        duration = dur;
        timer = dur;
        on = true;
    }
}
