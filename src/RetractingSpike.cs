/*
 * Moves a spike through a repeating four-state cycle: it slides down by its collider's height,
 * waits, slides back up, then waits again, with each phase lasting its own configured time. Update
 * counts StartOffsetTime seconds before any cycling begins, so several spikes can be staggered.
 * Both end positions are fixed from the collider bounds in Start. During the upward slide the
 * spike plays its audio at most once, and only when it is on screen and sound is enabled.
 */
using UnityEngine;

public class RetractingSpike : MonoBehaviour {

    
	public float RetractTime;
	public float DormantRetractedTime;
	public float LungeTime;
	public float DormantOutTime;
    public float StartOffsetTime;
	/// <summary>
	/// Seconds spent in the current state; reset to zero on every state change.
	/// </summary>
	private float timeElapsed;
    /// <summary>
    /// Never reset, so once it reaches StartOffsetTime the offset check stays true for every later
    /// frame.
    /// </summary>
    private float StartOffsetTimeElapsed;
    public enum SpikeState {Retracting, DormantRetracted, Lunging, DormantOut};
    private SpikeState currentState;
	
    /// <summary>
    /// Limits the lunge sound to one play per lunge; cleared when the lunge ends.
    /// </summary>
    private bool soundPlayed;
    
	
	private Vector3 outPosition;
	private Vector3 retractedPosition;
	
	private SoundManager soundManager;
	
	// Use this for initialization
	void Start () 
	{
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        soundPlayed = false;
		//Set the initial state to retracting and set the initial positions for the objects
		currentState = SpikeState.Retracting;
		
		// The retracted point is one collider height below the bounds center, e.g. center y 5 and
		// height 2 gives y 3; z is 0 here and in outPosition, so the Lerps put the spike at z 0.
		retractedPosition = new Vector3(gameObject.collider2D.bounds.center.x, 
										gameObject.collider2D.bounds.center.y - gameObject.collider2D.bounds.size.y);
		
		outPosition = new Vector3(gameObject.collider2D.bounds.center.x, 
									gameObject.collider2D.bounds.center.y);
		
        StartOffsetTimeElapsed = 0.0f;

	}
	
	// Update is called once per frame
	void Update () 
	{
        StartOffsetTimeElapsed += Time.deltaTime;
        if (StartOffsetTimeElapsed >= StartOffsetTime)
        {
            timeElapsed += Time.deltaTime;

            switch (currentState)
            {
                case SpikeState.Retracting:
                    // Lerp clamps t to 1, so overshooting is harmless; e.g. RetractTime 0.5 and
                    // timeElapsed 0.25 put the spike halfway down, and the snap below lands it
                    // exactly.
                    transform.position = Vector3.Lerp(outPosition, retractedPosition, timeElapsed / RetractTime);
                    if (timeElapsed >= RetractTime)
                    {
                        currentState = SpikeState.DormantRetracted;
                        transform.position = retractedPosition;
                        timeElapsed = 0.0f;
                    }
                    break;

                case SpikeState.DormantRetracted:
                    if (timeElapsed >= DormantRetractedTime)
                    {
                        currentState = SpikeState.Lunging;
                        timeElapsed = 0.0f;
                    }

                    break;

                case SpikeState.Lunging:
                    transform.position = Vector3.Lerp(retractedPosition, outPosition, timeElapsed / LungeTime);

                    //Play a sound off of the audio listener when the object is on the screen
                    if (!soundPlayed && soundManager.SoundEnabled == true)
                    {
                        Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);

                        // Points exactly on a screen edge don't count as visible.
                        if (screenPosition.x > 0.0f && screenPosition.x < Screen.width &&
								screenPosition.y > 0.0f && screenPosition.y < Screen.height && !soundPlayed)
                        {
                            soundPlayed = true;
                            audio.Play();
                        }
                    }

                    if (timeElapsed >= LungeTime)
                    {
                        // Cleared here so the next lunge can play the sound again.
                        soundPlayed = false;
                        currentState = SpikeState.DormantOut;
                        transform.position = outPosition;
                        timeElapsed = 0.0f;
                    }
                    break;

                case SpikeState.DormantOut:
                    if (timeElapsed >= DormantOutTime)
                    {
                        currentState = SpikeState.Retracting;
                        timeElapsed = 0.0f;
                    }

                    break;
            }
        }
	}
}
