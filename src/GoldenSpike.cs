/*
 * Bobs an object up and down between its starting height plus and minus PositionOffset, at Speed
 * units per second.
 */
using UnityEngine;





public class GoldenSpike : MonoBehaviour {

	public float Speed;
	public float PositionOffset;
	bool isGoingUp;

	Vector2 originalPosition;
	// Use this for initialization
	void Start () {
		isGoingUp = true;
		originalPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (isGoingUp) {
			transform.position = new Vector2(transform.position.x, transform.position.y + Speed*Time.deltaTime);
				// The first climb covers one offset and every later leg covers two: with offset 2
				// and speed 1, it takes 2 seconds up, then 4 seconds down.
				if (transform.position.y >= originalPosition.y + PositionOffset)
				{
					isGoingUp = false;
				}
		}
		else
		{
			transform.position = new Vector2(transform.position.x, transform.position.y - Speed*Time.deltaTime);
			if (transform.position.y <= originalPosition.y - PositionOffset)
			{
				isGoingUp = true;
			}
		}
	}
}
