/*
 * Letterboxes the view to 16:9, then follows a target clamped to bounds taken from the
 * CameraTrigger that contains it. UpdateCameraTrigger gathers the scene's triggers and decides
 * whether following runs at all. FindHero aims at the Player-tagged object, and SetCameraPos jumps
 * to the checkpoint. When the target leaves the current trigger, a containing one is looked up and
 * the bounds are rebuilt before the move.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraController : Singleton<CameraController> 
{
	public CameraTrigger[] cameraTriggers;
	public CameraTrigger currCameraTrigger;

	[SerializeField]
	private Transform targetTransform;	
	
	float _xMin, _xMax;
	float _yMin, _yMax;
	
	private float posX, posY;
	
    /// <summary>
    /// This stays true until UpdateCameraTrigger finds more than one trigger; while it is set,
    /// Update does nothing, so the camera moves only through SetCameraPos or a shake.
    /// </summary>
    bool oneTrigger = true;
	
    private bool isShake;

	void Start () 
	{
		CameraRect();
		
		// The target starts as the camera itself, until FindHero replaces it.
		targetTransform = this.transform;
	}
	
	void Update () 
	{
        if (oneTrigger) return;

        if (!InCameraTrigger(currCameraTrigger, targetTransform.position))
        {
            SetCurrCameraTrigger(targetTransform.position);
            SetBounds(currCameraTrigger);
        }

        FollowTarget(targetTransform.position);
    }



	private void CameraRect()
	{
		//Camera fix to aspect ratio 16:9

		float width = 1f * Screen.width;
		float height = 1f * Screen.height;

		float target_ratio = 16f / 9f;
		float window_ratio = width / height;

		// Wider windows get side bars and taller ones get top and bottom bars; 2560x1080 gives
		// width 0.75 at x 0.125, and 1280x1024 gives height about 0.70 at y about 0.15.
		if (window_ratio >= target_ratio)
		{
			float newWidth = target_ratio / window_ratio;
			float newX = (1f - newWidth) / 2f;
			GetComponent<Camera>().rect = new Rect(newX, 0, newWidth, 1);
		}
		else
		{
			float newHeight = window_ratio / target_ratio;
			float newY = (1f - newHeight) / 2f;
			GetComponent<Camera>().rect = new Rect(0, newY, 1, newHeight);
		}
	}

	public void SetCameraPos()
	{
		transform.position = TempData.GetCheckPointV2();
		
		// Picks the trigger and bounds at the target's position before clamping, so the checkpoint
		// view obeys that region.
		SetCurrCameraTrigger(targetTransform.position);
        SetBounds(currCameraTrigger);
        
        posX = Mathf.Clamp(transform.position.x, _xMin, _xMax);
		
        posY = Mathf.Clamp(transform.position.y, _yMin, _yMax);
		
		transform.position = new Vector3(posX, posY, -10);
	}

	public void FindHero()
	{
		targetTransform = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	public void UpdateCameraTrigger()
	{
		cameraTriggers = FindObjectsOfType<CameraTrigger> ();
        oneTrigger = cameraTriggers.Length == 1 ? true : false;
	}

	private void FollowTarget(Vector2 targetV2)
	{
		posX = Mathf.Clamp(targetV2.x, _xMin, _xMax);
		posY = Mathf.Clamp(targetV2.y, _yMin, _yMax);

		Vector3 posPlayer = new Vector3(posX, posY, -10);
		// Covers a fraction of 10 times deltaTime of the remaining distance each frame, and snaps
		// to the goal once within 0.2 so the camera settles.
		Vector3 smoothPos = Vector3.Lerp(transform.position, posPlayer, 10f * Time.deltaTime);

		if ( Vector2.Distance(posPlayer, smoothPos) < 0.2f )
			smoothPos = posPlayer;

		// Rounds to sixteenths of a unit; for example, 3.03 becomes 48/16 = 3.0.
		posX = Mathf.Round(smoothPos.x * 16) / 16;
		posY = Mathf.Round(smoothPos.y * 16) / 16; //pixel perfect

		transform.position = new Vector3(posX, posY, -10);
	}
	
	private bool InCameraTrigger(CameraTrigger currCameraTrigger, Vector2 targetV2)
    {
        if (currCameraTrigger == null)
        {
            return false;
        }

        BoxCollider2D boxCollider2D = currCameraTrigger.GetComponent<BoxCollider2D>();
        
		// The box uses the collider's size and offset as given, with no scale or rotation applied,
		// and a point exactly on an edge counts as outside.
		float x = boxCollider2D.size.x;
		float y = boxCollider2D.size.y;
		float offsetX = boxCollider2D.offset.x;
		float offsetY = boxCollider2D.offset.y;


        float up = currCameraTrigger.transform.position.y + offsetY + y/2;
        float down = currCameraTrigger.transform.position.y + offsetY - y/2;

        float left = currCameraTrigger.transform.position.x + offsetX - x/2;
        float right = currCameraTrigger.transform.position.x + offsetX + x/2;


        if ( targetV2.x > left && targetV2.x < right && targetV2.y > down && targetV2.y < up)
            return true;
        else
            return false;
	}	
	
	private void SetCurrCameraTrigger(Vector2 vector2)
    {
        if (cameraTriggers == null) return;

		if (cameraTriggers.Length == 1)
        {
            currCameraTrigger = cameraTriggers[0];
            return;
        }
        
        // With several triggers, the first one that contains the point wins; if none does, the
        // current trigger is kept and the search repeats next frame.
        foreach (CameraTrigger item in cameraTriggers)
        {
            if (InCameraTrigger(item, vector2))
            {
                currCameraTrigger = item;
                return;
            }
        }
    }

    private void SetBounds(CameraTrigger cameraTrigger)
    {
        if (cameraTrigger == null) return;

        // Edges extend from the trigger's position by 25 units per right or left step and 14 per
        // up or down step; for example, right 2 at x 0 gives _xMax 50.
        float R = cameraTrigger.right;
        _xMax = cameraTrigger.transform.position.x + (R *25);
        float L = cameraTrigger.left;
        _xMin = cameraTrigger.transform.position.x - (L*25);
        float U = cameraTrigger.up;
        _yMax = cameraTrigger.transform.position.y + (U*14);
        float D = cameraTrigger.down;
        _yMin = cameraTrigger.transform.position.y - (D*14);
    }

	
    #region Camera Shake
	
    public void CameraShake(float duration, float strength)
    {
        // A request made while a shake is running is ignored.
        if (isShake == false)
        {
            StartCoroutine(Shake(duration, strength));
        }
    }


    IEnumerator Shake(float duration, float strength)
    {
        isShake = true;

        Transform camera = Camera.main.transform;
        Vector3 startPosition = camera.position;

        while (duration > 0)
        {
            // Offsets lie within a sphere of radius strength, so z shifts too; the start position
            // is restored when duration runs out.
            camera.position = Random.insideUnitSphere * strength + startPosition;
            duration -= Time.deltaTime;
            yield return null;
        }
        camera.position = startPosition;

        isShake = false;
    }

    #endregion
	
	
}
