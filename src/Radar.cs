using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Six-axis chart of the loading screen: one filled image per axis.
/// </summary>
public class Radar : MonoBehaviour
{
    [SerializeField]
    private Image[] axes;

    /// <summary>
    /// Grades run from 1 to 6 (LoadingUI passes 6 minus the stat), so 6 fills an axis.
    /// </summary>
    public void SetRadar(params int[] grades)
    {
        for (int i = 0; i < axes.Length; i++)
        {
            axes[i].fillAmount = grades[i] / 6f;
        }
    }
}
