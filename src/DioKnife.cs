using UnityEngine;

public class DioKnife : MonoBehaviour
{
    
}
