using UnityEngine;
using System.Collections;

/// <summary>
/// This simple class simply stops the time for the amount set in parameters
/// Great for a "HitStop" kind of effect
/// </summary>
public class TimeScale : Singleton<TimeScale> 
{
	GameObject player;

	public void HitPause(float dur, float scale)
	{
		StartCoroutine(Pause(dur, scale));
	}

	IEnumerator Pause(float dur, float scale)
	{
		Time.timeScale = scale;
		// Uses a realtime wait because a scaled wait would never finish when scale is 0.
		yield return new WaitForSecondsRealtime(dur);
		// Always restores 1, not whatever scale was active before the pause.
		Time.timeScale = 1;
	}
	
	//ESC
	public void SetTimeScale0()
	{
		Time.timeScale = 0;

		//timeScale == 0시 기존에 정지중이던 애니메이션(무빙플랫폼 등)이 0이된다. 이를 방지하기 위해 강제 호출
		player = GameObject.FindGameObjectWithTag("Player");
		if(player != null)
			player.GetComponent<PlayerControl>().TimeScale1(false);
		
	}

    //ESC
    public void SetTimeScale1()
	{
		Time.timeScale = 1;
		
		player = GameObject.FindGameObjectWithTag("Player");
		if(player != null)
			player.GetComponent<PlayerControl>().TimeScale1(true);
	}

}
