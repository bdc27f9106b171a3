/*
 * Moves every road piece toward negative z at 50 units per second and jumps it forward 500 units
 * once it passes z = -250, recycling it.
 */
using UnityEngine;

public class patchGenerator : MonoBehaviour {

	private const float RoadLength = 500f;
	
	private const float RoadSpeed = 50f;
	
	public GameObject[] RoadPieces = new GameObject[2];
	
	// Update is called once per frame
	void Update () {
		foreach(GameObject roadPiece in RoadPieces)
		{
			Vector3 position = roadPiece.transform.position;
			position.z =  position.z - (RoadSpeed * Time.deltaTime);
			if (position.z < -RoadLength/2)
			{
				position.z = position.z + RoadLength;
			}
			roadPiece.transform.position = position;
		}
	}
}
