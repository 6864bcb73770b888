/*
 * Player-driven vehicle whose Update reads the InputManager on the object named Control. It sets
 * horizontal velocity straight from the arrow buttons and ramps a stored vertical speed while the
 * A button is pressed or off, writing both to the Rigidbody2D. Death also reports a loss to
 * LevelManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class CarControl : Unit
{
    /// <summary>
    /// Speeds are divided by pixelsPerUnit before reaching the body, so 60 becomes a velocity of
    /// 3.75 and 450 becomes 28.125.
    /// </summary>
    private readonly float maxSpeedX = 60;
    private readonly float maxSpeedY = 450;
    private readonly int pixelsPerUnit = 16;
    [Header("CarControl")]
    public float currSpeedY;
    private InputManager inputManager;
    protected Rigidbody2D body2D;
    public override void Awake()
    {
        base.Awake();
        inputManager = GameObject.Find("Control").GetComponent<InputManager>();
        body2D = GetComponent<Rigidbody2D>();
    }
    void Update()
    {
        HorizontalMovement();
        VerticalMovement();
    }
    void HorizontalMovement()
    {
        if (inputManager.ArrowLeft == InputManager.ButtonStates.ButtonPressed)
        {
            MoveX(-1);
        }
        // This is checked after left, so with both pressed right wins; any state other than
        // pressed or off leaves the horizontal velocity unchanged.
        if (inputManager.ArrowRight == InputManager.ButtonStates.ButtonPressed)
        {
            MoveX(1);
        }
        if (inputManager.ArrowLeft == InputManager.ButtonStates.Off && inputManager.ArrowRight == InputManager.ButtonStates.Off)
        {
            MoveX(0);
        }
    }
    void VerticalMovement()
    {
        if (inputManager.AButton == InputManager.ButtonStates.ButtonPressed)
        {
            // Speed rises 1 per Update below 200 and 2 per Update from 200 on; the cap applies a
            // frame late, so 449 goes to 451 and then to 450.
            if (currSpeedY >= maxSpeedY)
            {
                currSpeedY = maxSpeedY;
            }
            else if (currSpeedY >= 200)
            {
                currSpeedY = currSpeedY + 2;
            }
            else
            {
                currSpeedY = currSpeedY + 1;
            }
        }
        if (inputManager.AButton == InputManager.ButtonStates.Off)
        {
            // Speed falls 4 per Update up to 200 and 6 above it; from 2 it reaches -2 for one
            // frame before being set to 0.
            if (currSpeedY <= 0)
            {
                currSpeedY = 0;
            }
            else if (currSpeedY <= 200)
            {
                currSpeedY = currSpeedY - 4;
            }
            else
            {
                currSpeedY = currSpeedY - 6;
            }
        }
        MoveY();
    }
    void MoveX(int i)
    {
        body2D.velocity = new Vector2(i * maxSpeedX / pixelsPerUnit, body2D.velocity.y);
    }
    void MoveY()
    {
        body2D.velocity = new Vector2(body2D.velocity.x, currSpeedY / pixelsPerUnit);
    }
    public override void Death()
    {
        base.Death();
        GameObject.Find("LevelManager").GetComponent<LevelManager>().Lose();
    }
}
