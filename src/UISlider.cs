/*
 * Sizes bar RectTransforms by width from a value and a maximum, with the behavior picked by type.
 * Types 0 and 5 set fill[0] at once and let fill[1] trail behind, catching up through a coroutine
 * after an optional one-second delay. Type 1 sets both fills at once, and type 4 sets only
 * fill[0]. UpdateMaxValue must come before UpdateValue, since it sets maxhp and the trailing bar's
 * starting width.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UISlider : MonoBehaviour
{
    public RectTransform bg;
    public RectTransform[] fill;
    public int type;        //0(房东,金爷),1(猫,551是0/2),5(大K螺旋槽),4(黑Dio信息条)
    public float fillX = 200;
    [SerializeField]
    private bool delayFill = true;
    [SerializeField]
    private float fillSpeed = 2;
    private WaitForSeconds waitForDelayFill = new WaitForSeconds(1f);
    [SerializeField]
    private Text hpNum;
    public Animator animator;
    private float maxhp;
    private float t = 0;
    
    private Coroutine bufferedFillingCoroutine = null;
    private float currentFillAmount = 0;
    private float targetFillAmount = 0;
    
    public void UpdateMaxValue(int maxValue)
    {
        switch (type)
        {
            case 0:
                // Type 0 uses one unit of width per two points, rounded up, so a max of 25 gives a
                // fill of 13 and a background of 15.
                bg.sizeDelta = new Vector2(Mathf.Ceil(maxValue / 2f) + 2, bg.sizeDelta.y);
                fill[1].sizeDelta = new Vector2(Mathf.Ceil(maxValue / 2f), fill[1].sizeDelta.y);
                currentFillAmount = Mathf.Ceil(maxValue / 2f);
                break;
            case 1:
                bg.sizeDelta = new Vector2(Mathf.Ceil(maxValue / 2f) + 2, bg.sizeDelta.y);
                break;
            case 5:
                currentFillAmount = fillX;
                break;
            case 4:
                currentFillAmount = 52;
                break;
        }
        // maxhp is kept as a float so that value / maxhp below divides in floating point instead
        // of truncating to 0.
        maxhp = maxValue;
    }
    public void UpdateValue(int value)
    {
        switch (type)
        {
            case 0:
                fill[0].sizeDelta = new Vector2(Mathf.Ceil(value / 2f), fill[0].sizeDelta.y);
                if (bufferedFillingCoroutine != null)
                {
                    // As in type 5, the trailing bar goes on from its current width.
                    currentFillAmount = fill[1].sizeDelta.x;
                    StopCoroutine(bufferedFillingCoroutine);
                }
                bufferedFillingCoroutine = StartCoroutine(BufferedFillingCoroutine(value));
                break;
            case 1:
                for (int i = 0; i < 2; i++)
                {
                    // Either fill may be left unassigned.
                    if (fill[i] != null)
                    {
                        fill[i].sizeDelta = new Vector2(Mathf.Ceil(value / 2f), fill[i].sizeDelta.y);
                    }
                }
                break;
            case 5:
                // Width is the fraction of the maximum times fillX, so 30 of 120 with fillX 200
                // gives 50.
                fill[0].sizeDelta = new Vector2(value / maxhp * fillX, fill[0].sizeDelta.y);
                if (bufferedFillingCoroutine != null)
                {
                    // Restarting from the trailing bar's current width keeps it from jumping when
                    // hits arrive mid-animation.
                    currentFillAmount = fill[1].sizeDelta.x;
                    StopCoroutine(bufferedFillingCoroutine);
                }
                bufferedFillingCoroutine = StartCoroutine(BufferedFillingCoroutine(value));
                break;
            case 4:
                fill[0].sizeDelta = new Vector2(value / maxhp * 50, fill[0].sizeDelta.y);
                break;
        }
        if (hpNum != null)
        {
            hpNum.text = value + "/" + maxhp;
        }
    }
    private IEnumerator BufferedFillingCoroutine(int value)
    {

        if (type == 0)
        {
            // The target matches the width UpdateValue gave fill[0], so the trailing bar ends
            // level with it.
            targetFillAmount = Mathf.Ceil(value / 2f);
        }
        else
        {
            targetFillAmount = value / maxhp * fillX;
        }

        if (delayFill)
        {
            yield return waitForDelayFill;
        }

        t = 0f;
        // t grows by deltaTime times fillSpeed, so with fillSpeed 2 the catch-up takes about half
        // a second; Lerp clamps t at 1.
        while (t < 1f)
        {
            t += Time.deltaTime * fillSpeed;

            fill[1].sizeDelta = new Vector2(Mathf.Lerp(currentFillAmount, targetFillAmount, t), fill[1].sizeDelta.y);


            yield return null;
        }
        // Saved so the next animation starts from where this one ended.
        currentFillAmount = targetFillAmount;
    }

    public void AnimBlink()
    {
        // The animator is optional; without one these triggers do nothing.
        if (animator != null)
        {
            animator.SetTrigger("Blink");
        }
    }

    public void AnimIntro()
    {
        if (animator != null)
        {
            animator.SetTrigger("Intro");
        }
    }
}
