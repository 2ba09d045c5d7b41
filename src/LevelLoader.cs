/*
 * Spawns the prefab for Constant.Selected_Level at the origin, so level 1 uses levelsArray[0].
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour
{ 
	public Transform[] levelsArray;
	public Vector3[] PlayerPOs;
	// Use this for initialization
	void Awake ()
	{
		Instantiate(levelsArray[Constant.Selected_Level - 1], new Vector3(0f, 0f, 0f), Quaternion.identity);        

	}
}
