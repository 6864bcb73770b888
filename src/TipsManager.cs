using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a tip when an item is picked up; the tip texts are inspector data indexed by id.
/// </summary>
public class TipsManager : MonoBehaviour
{
    public static TipsManager instance;

    [SerializeField]
    private string[] tipsTexts;
    [SerializeField]
    private GameObject tips;
    [SerializeField]
    private Text tipsText;
    [SerializeField]
    private float duration = 3f;

    private Coroutine closeCoroutine;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A new tip replaces the shown one and restarts the time until it closes.
    /// </summary>
    public void TipsOn(int id)
    {
        tipsText.text = tipsTexts[id];
        tips.SetActive(true);
        if (closeCoroutine != null)
        {
            StopCoroutine(closeCoroutine);
        }
        closeCoroutine = StartCoroutine(Close());
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(duration);
        tips.SetActive(false);
    }
}
