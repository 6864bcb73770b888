using UnityEngine;

/// <summary>
/// Saved options. Volumes are 0–1; the control sliders are the on-screen button offsets in steps.
/// </summary>
[System.Serializable]
public class Options
{
    public float BgmVolume;
    public float SfxVolume;
    public bool FloatImg;
    public bool FreeJump;
    public bool LevelTimerOn;
    public int ControlSlider0;
    public int ControlSlider1;
}
