/*
 * Shows a number of up to three digits using one of three sprite styles, then launches it upward
 * by giving its Rigidbody2D a fixed velocity.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatNumber : MonoBehaviour
{
    [SerializeField] Image[] nums;
    [SerializeField] Sprite[] style0;
    [SerializeField] Sprite[] style1;
    [SerializeField] Sprite[] style2;

    public void Shoot(int type, int num)
    {
        SetImage(type, num);
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 5);
    }

    /// <summary>
    /// Digits fill nums[0..2] from right to left, and any leading positions get sprite index 10, so
    /// each style array needs eleven sprites. For example, 47 puts 7 in nums[0], 4 in nums[1] and
    /// style[10] in nums[2]. A value of 1000 or more shows only its last three digits. A negative
    /// number, or a type other than 0 to 2, leaves the sprites unchanged.
    /// </summary>
    public void SetImage(int type, int num)
    {
        if(num < 0)
            return;

        int num1 = num % 10;
        int num10 = (num % 100) / 10; 
        int num100 = (num / 100) % 10; 

        if(type == 0)
        {
            nums[0].sprite = style0[num1];
            nums[1].sprite = style0[num10];
            nums[2].sprite = style0[num100];
            if(num < 10)
            {
                nums[1].sprite = style0[10];
                nums[2].sprite = style0[10];
            }
            else if(num < 100)
            {
                nums[2].sprite = style0[10];
            }
        }
        else if(type == 1)
        {
            nums[0].sprite = style1[num1];
            nums[1].sprite = style1[num10];
            nums[2].sprite = style1[num100];
            if(num < 10)
            {
                nums[1].sprite = style1[10];
                nums[2].sprite = style1[10];
            }
            else if(num < 100)
            {
                nums[2].sprite = style1[10];
            }
        }
        else if(type == 2)
        {
            nums[0].sprite = style2[num1];
            nums[1].sprite = style2[num10];
            nums[2].sprite = style2[num100];
            if(num < 10)
            {
                nums[1].sprite = style2[10];
                nums[2].sprite = style2[10];
            }
            else if(num < 100)
            {
                nums[2].sprite = style2[10];
            }
        }
    }
}
