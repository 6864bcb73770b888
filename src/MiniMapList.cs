/*
 * Holds an inspector-assigned miniTileset GameObject array and has no logic.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniMapList : MonoBehaviour {
    public GameObject[] miniTileset;
}
