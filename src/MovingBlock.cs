/*
 * Moves a block along a chain of waypoint positions captured at start. It either cycles from the
 * last waypoint back to the first or reverses at each end. While the player's MovementCollider is
 * touching the block, the player is moved by the same offset. Both modes share the timing:
 * currentTime grows by speed per second and is compared with the current segment's length.
 */
using UnityEngine;

public class MovingBlock : MonoBehaviour {
	public GameObject[] waypoints;
	public bool loop;
	public float speed;
	bool isGoingForward;

	Vector3 previousWaypoint;
	Vector3 nextWaypoint;
	Vector3[] waypointPositions;
	int nextWaypointIndex;
	float currentTime;
	GameObject player;
	[HideInInspector]public bool playerTouching;

	// Use this for initialization
	void Start () {
		playerTouching = false;
		player = GameObject.Find("Player");
		isGoingForward = true;
		currentTime = 0;

		// Positions are copied once, so moving the waypoint objects later does not change the
		// path. At least two waypoints are needed because indices 0 and 1 are read.
		waypointPositions = new Vector3[waypoints.Length];
		for (int i = 0; i < waypoints.Length; ++i)
		{
			waypointPositions[i] = waypoints[i].transform.position;
		}

		previousWaypoint = waypoints[0].transform.position;
		nextWaypoint = waypoints[1].transform.position;
		nextWaypointIndex = 1;
	}
	
	// Update is called once per frame
	void Update () {
		currentTime += Time.deltaTime * speed;
		if (loop) {
			float length = (nextWaypoint - previousWaypoint).magnitude;

			Vector2 movementTarget;
			if (currentTime > length) {
				movementTarget = Vector2.Lerp (previousWaypoint, nextWaypoint, 1);
				previousWaypoint = nextWaypoint;
				// Time past the segment end is dropped, so each segment restarts from zero.
				currentTime = 0;

				// This is true when the next index is the last one. With 3 waypoints, index 2
				// gives 3 < 4 and wraps to 0, while index 1 moves on to 2.
				if (waypoints.Length < nextWaypointIndex+2)
				{
					nextWaypointIndex = 0;
					nextWaypoint = waypointPositions[0];
				}
				else
				{
					nextWaypointIndex++;
					nextWaypoint = waypointPositions[nextWaypointIndex];
				}
			} else {
				movementTarget = Vector2.Lerp (previousWaypoint, nextWaypoint, currentTime / length);
			}
			// This is the block's step for this frame; it is applied to the player too so the
			// player rides along.
			Vector2 diff = movementTarget - gameObject.rigidbody2D.position;
			gameObject.rigidbody2D.position = movementTarget;
			if (playerTouching)
			{
				player.rigidbody2D.position += diff;
			}
				} else {//case when going back and forth
						float length = (nextWaypoint - previousWaypoint).magnitude;
						
						Vector2 movementTarget;
						if (currentTime > length) {
								movementTarget = Vector2.Lerp (previousWaypoint, nextWaypoint, 1);
								previousWaypoint = nextWaypoint;
								currentTime = 0;
				if (isGoingForward) {
						if (waypoints.Length < nextWaypointIndex+2)
						{
							isGoingForward = false;
							nextWaypointIndex--;
							nextWaypoint = waypointPositions[nextWaypointIndex];
							
						}
						else
						{
							nextWaypointIndex++;
							nextWaypoint = waypointPositions[nextWaypointIndex];
						}
						}
						else
						{

							// Reaching index 0 while going back turns the block forward again.
							if (nextWaypointIndex == 0)
							{
								isGoingForward = true;
								nextWaypointIndex++;
								nextWaypoint = waypointPositions[nextWaypointIndex];
								
							}
							else
							{
								nextWaypointIndex--;
								nextWaypoint = waypointPositions[nextWaypointIndex];
							}
						}
						} else {
								movementTarget = Vector2.Lerp (previousWaypoint, nextWaypoint, currentTime / length);
						}

			Vector2 diff = movementTarget - gameObject.rigidbody2D.position;
			gameObject.rigidbody2D.position = movementTarget;
			if (playerTouching)
			{
				player.rigidbody2D.position += diff;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		switch (coll.gameObject.name) {
		case "MovementCollider":
			playerTouching = true;
			break;
		}
	}

		void OnTriggerExit2D(Collider2D coll) {
		switch (coll.gameObject.name) {
		case "MovementCollider":
			playerTouching = false;
			break;
		}
	}
}
