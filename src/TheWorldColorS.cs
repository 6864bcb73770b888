using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen tint of a time stop: a full-screen image over the level whose alpha is the tint's strength.
/// </summary>
public class TheWorldColorS : Singleton<TheWorldColorS>
{
    [SerializeField]
    private Image tint;
    [SerializeField]
    private float theWorldAlpha = 0.5f;

    public void TheWorld()
    {
        SetColor(theWorldAlpha);
    }

    public void TheWorldExit()
    {
        SetColor(0);
    }

    /// <summary>
    /// Keeps the image's colour and sets its alpha to f, so 0 takes the tint away.
    /// </summary>
    public void SetColor(float f)
    {
        Color color = tint.color;
        color.a = f;
        tint.color = color;
    }
}
