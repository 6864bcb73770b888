/*
 * Instantiates a tilemap by ID: IDs above 99 index miniGame starting from 100, and lower IDs index
 * Tilemaps. Each setup moves currTilemap into preTilemap, and UninstallTilemap destroys only that
 * previous one.
 */
using UnityEngine;

public class TilemapManager : Singleton<TilemapManager>
{
    public GameObject preTilemap;
    public GameObject currTilemap;
	public GameObject[] Tilemaps;
	[SerializeField] GameObject[] miniGame;
    
    GameObject newTilemap;

	public void SetupTilemap(int id, Vector2 vector2)
	{
		if(id > 99){
			newTilemap = Instantiate(miniGame[id - 100], vector2, Quaternion.identity);
		}else{
			newTilemap = Instantiate(Tilemaps[id], vector2, Quaternion.identity);
		}
		preTilemap = currTilemap;
		currTilemap = newTilemap;
	}

	public void UninstallTilemap()
	{
		Destroy(preTilemap);
	}
}
