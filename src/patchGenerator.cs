using UnityEngine;

public class patchGenerator : MonoBehaviour {

	private const float RoadLength = 500f;
	
	private const float RoadSpeed = 50f;
	
	public GameObject[] RoadPieces = new GameObject[2];
	
	// Update is called once per frame
	void Update () {
		foreach(GameObject roadPiece in RoadPieces)
		{
			Vector3 positon = roadPiece.transform.position;
			positon.z =  positon.z - (RoadSpeed * Time.deltaTime);
			// Once a piece passes -250 it jumps forward 500, so two pieces keep cycling endlessly.
			if (positon.z < -RoadLength/2)
			{
				positon.z = positon.z + RoadLength;
			}
			roadPiece.transform.position = positon;
		}
	}
}
