/*
 * Moves a bullet by setting its rigidbody velocity from an angle and Speed, optionally adding a
 * vertical step each physics tick. It stores that velocity and zeroes it when time stops, and
 * restores it on resume.
 */
using UnityEngine;


[RequireComponent(typeof (Rigidbody2D))]
public class BulletVelocity : Bullet
{
	public float Speed;

	public bool rotation;
	[SerializeField]
	private float ay;



	void FixedUpdate()
	{
		// ay is added once per physics step and is not scaled by time; zero skips it, and so does
		// a stopped state.
		if (ay == 0) return;

		if (theWorld) return;

		body2d.velocity += new Vector2(0, ay);
	}

	private Vector2 initVelocity;
	
	public void SetVelocity( int angle, bool isFacingRight )
	{	
		ResetDur();
		
		PersistentSingleton<SoundManager>.Instance.PlaySE(bulletAudio, transform.position); //BulletAudio

		if(rotation)
		{
			// A negative cosine means a leftward shot, and flipping Y keeps the rotated sprite
			// upright, for example at 180 degrees.
			if( IntToCos(angle) >= 0 ) //right
			{
				_spriteRenderer.flipY = false; //flipY only allow for Rotation
			}
			else
			{
				_spriteRenderer.flipY = true; 
			} 
						
			transform.rotation =  Quaternion.Euler(0, 0, angle);
			
		}
		else if (_spriteRenderer != null)
		{
			_spriteRenderer.flipX = !isFacingRight;
		}
		
		// Converts degrees to radians; for example, angle 30 with Speed 10 gives velocity (8.66,
		// 5).
		float Rad = Mathf.PI *( (float) angle / 180);
		
        float x = Mathf.Cos(Rad) * Speed;

        float y = Mathf.Sin(Rad) * Speed;
		
		body2d.velocity = new Vector2( x, y);
		
		initVelocity = body2d.velocity;
		
	}
	
	
	
	public override void TheWorld()
	{
		base.TheWorld();
		
		initVelocity = body2d.velocity;
		
		body2d.velocity = new Vector2(0f, 0f);
	}
	
	
	public override void TheWorldExit()
	{
		base.TheWorldExit();
		
		body2d.velocity = initVelocity;
	}
	
	
	
	private float IntToCos( int shootAngle ) 
	{
		return Mathf.Cos( Mathf.PI * ( (float) shootAngle / 180) );
	}

	

}
