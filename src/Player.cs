using UnityEngine;
using System.Collections.Generic; 

/// <summary>
/// Player character driven by physics: reads input in Update, applies forces in FixedUpdate, moves
/// the camera in LateUpdate, and handles keys, coins, hazards and the level goal through trigger
/// contacts.
/// </summary>
public class Player : MonoBehaviour 
{
	[HideInInspector]
	public List<GameObject> Keys;
	private bool m_bIsDead;
	private bool m_bHasGoldenSpike;
	[HideInInspector]
	public int m_nNumGroundContacts;
	private int m_nPrevNumGroundContacts;
	public float MaxXSpeed;
	public float XAcceleration;
	public float JumpForce;
	[HideInInspector]
	public bool m_bLeftButtonDown;		
	[HideInInspector]
	public bool m_bRightButtonDown;
	[HideInInspector]
	public bool m_bIsJumping;
	[HideInInspector]
	public bool m_bIsCharging;
	[HideInInspector]
	public bool m_bIsFlying;
	[HideInInspector]
	public int m_nCoinsCollected;
	
	private PhysicsMaterial2D physicsMaterial;
	private GameHUD gameHUD;
    private LevelManager levelManager;
	
	[HideInInspector]
	public bool blockInput;
	
	[HideInInspector]	
	public bool goodieFound;

	public AudioClip coinSound;
	public AudioClip jumpSound;
	public AudioClip deathSound;
	public AudioClip winSound;
	public AudioClip damageTaken;
	public AudioClip chargeUp;
	public AudioClip fullyCharged;
	public AudioClip shoot;
	
	private SoundManager soundManager;
	
	public GameObject fireball;
	private bool isCharging = false;
	
	[HideInInspector]
	public bool IsPlayingRunner;
	[HideInInspector]
	public bool IsPlayingChallenge;
	
	private Vector3 originalPosition;
	
	private ParticleSystem dustSystem;
	
	private GameObject CurrentHat;
	
	// Use this for initialization
	void Start () 
	{
		dustSystem = transform.FindChild("Particle System").GetComponent<ParticleSystem>();
		dustSystem.enableEmission = false;
		
		originalPosition = transform.position;
		m_nPrevNumGroundContacts = 0;
		m_nNumGroundContacts = 0;
		m_nCoinsCollected = 0;
		isCharging = false;
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		m_bHasGoldenSpike = false;
		m_bIsDead = false;
		physicsMaterial = collider2D.sharedMaterial;
		levelManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		gameHUD = GameObject.Find("GameHUD").GetComponent<GameHUD>();
		StartCamera();	
	}
	
	/// <summary>
	/// Mounts the equipped hat and applies per-hat scene changes. It relies on the scene holding
	/// objects named snow, ember and CaveWall and a Quad under the main camera; the Find calls on
	/// snow and ember throw if those are missing.
	/// </summary>
	public void ApplyHatEffects()
	{
		if(PlayerData.m_szHatEquipped != string.Empty)
		{
			CurrentHat = HatManager.GetInstantiatedHat(PlayerData.m_szHatEquipped);
			CurrentHat.transform.SetParent(gameObject.transform.FindChild("HatMountpoint"), false);
		}
		
		//Specific overrides for hats
		if(PlayerData.m_szHatEquipped != "Santa Hat")
		{
			GameObject.Find("snow").SetActive(false);
		}

        if (PlayerData.m_szHatEquipped == "Space Helmet (Low Gravity)")
        {
            // The low gravity helmet overrides the body's gravity scale with this fixed value.
            rigidbody2D.gravityScale = 250;
        }

        //Specific overrides for hats
        if (PlayerData.m_szHatEquipped != "Tiki Hat")
        {
            GameObject.Find("ember").SetActive(false);
            
            
            Color caveColor = new Color(0.74609375f, 0.74609375f, 0.74609375f);

            if (GameObject.Find("CaveWall") != null)
            {
                var caveWall = GameObject.Find("CaveWall");
                caveWall.renderer.material.color = caveColor;
            }

            Camera.main.transform.FindChild("Quad").gameObject.renderer.material.color = Color.white;

        }
        else
        {
            Color caveColor = new Color(0.453125f, 0.12890625f, 0.12890625f);
            

            if (GameObject.Find("CaveWall") != null)
            {
                var caveWall = GameObject.Find("CaveWall");
                caveWall.renderer.material.color = caveColor;
            }

            Camera.main.transform.FindChild("Quad").gameObject.renderer.material.color = caveColor;
        }
	}
	
	/// <summary>
	/// Puts the player back at the position captured in Start and resets the per-life state. Coins,
	/// keys and input blocking are left as they are.
	/// </summary>
	public void RespawnPlayer()
	{
		GameObject[] stageElements = GameObject.FindGameObjectsWithTag("Block");
		
		//Reset moving blocks
		foreach(GameObject element in stageElements)
		{
			MovingBlock b = element.GetComponent<MovingBlock>();
			
			if(b != null)
			{
				b.playerTouching = false;
			}
		}
		
		transform.position = originalPosition;
		m_nPrevNumGroundContacts = 0;
		m_nNumGroundContacts = 0;
		isCharging = false;
		m_bHasGoldenSpike = false;
		m_bIsDead = false;
		physicsMaterial = collider2D.sharedMaterial;
		StartCamera();	
	}
	
	void FixedUpdate () 
	{
		//The player plays the runner level, so move at its own rate
		if(IsPlayingRunner)
		{
			//Move the player depending on the input
			if(!m_bIsDead)
			{
				float moveDir = 0.0f;
				
				if(!blockInput)
				{
					// The runner mode always pushes forward and ignores the arrow keys, so moveDir
					// is never zero here while input is allowed.
					moveDir += XAcceleration;
					
					if(Input.GetKey(KeyCode.Z) || m_bIsCharging)
					{
						if(isCharging == false)
						{
							isCharging = true;
							if(soundManager.SoundEnabled == true)
							{
								audio.loop = false;
								audio.clip = chargeUp;
								audio.Play();
							}
						}
					}
					// A fireball fires only on the step where the charge is held neither by the Z
					// key nor by m_bIsCharging, so releasing one of them while the other is still
					// held keeps charging.
					if(!Input.GetKey(KeyCode.Z) && !m_bIsCharging && isCharging == true)
					{
						GameObject fireballInstance = (GameObject)Object.Instantiate(fireball);
						// The spawn point is offset by localScale.x, which is +100 or -100, so the
						// fireball appears 100 units in front of whichever way the player faces.
						fireballInstance.transform.position = transform.position + new Vector3(transform.localScale.x, 0, 0);
						fireballInstance.transform.localScale = transform.localScale;
						fireballInstance.GetComponent<Fireball>().direction = new Vector3(transform.localScale.x, 0, 0);
						
						audio.Stop();
						if(soundManager.SoundEnabled == true)
						{
							AudioSource.PlayClipAtPoint(shoot, Vector3.zero); 
						}
						isCharging = false;
					}
				}
				
				
				//Do a velocity check for halting the player so they don't slide
				if(moveDir == 0.0f && m_nNumGroundContacts > 0)
				{
					// Without input, horizontal speed decays by 20% a step on the ground and 5% in
					// the air, e.g. 100 becomes 80 on the ground or 95 in the air after one step.
					rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * 0.80f, rigidbody2D.velocity.y);
				}
				else if(moveDir == 0.0f)
				{
					rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * 0.95f, rigidbody2D.velocity.y);
				}
				
				//Set the appropriate state of the animation
				if(moveDir == 0.0f && m_nNumGroundContacts > 0)
				{
					//Make sure that the land animation can flow smoothly before bringing up the default stand state
					//(this is necessary because when you start running you are in the default animation still too)
					if(!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("land"))
					{
						if(isCharging)
						{
							GetComponent<Animator>().Play("standcharge");
						}
						else
						{
							GetComponent<Animator>().Play("stand");
						}
					}
				}
				else if(m_nNumGroundContacts > 0)
				{
					if(isCharging)
					{
						GetComponent<Animator>().Play("runcharge");
					}
					else
					{
						GetComponent<Animator>().Play("run");
					}
				}
				else if(m_nNumGroundContacts == 0)
				{
					//Don't revert to the fall state while we are in the jump animation
					if(!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("jump"))
					{
						GetComponent<Animator>().Play("fall");
					}
				}
				
				rigidbody2D.AddForce(new Vector2(moveDir, 0.0f));
				
				//Cap the velocity at the determined max speed
				if(rigidbody2D.velocity.x > MaxXSpeed)
				{
					rigidbody2D.velocity = new Vector2(MaxXSpeed, rigidbody2D.velocity.y);
				}
				else if(rigidbody2D.velocity.x < -MaxXSpeed)
				{
					rigidbody2D.velocity = new Vector2(-MaxXSpeed, rigidbody2D.velocity.y);
				}
				
				
				if(m_nNumGroundContacts > 0 && moveDir != 0.0f)
				{
					dustSystem.enableEmission = true;
				}
				else
				{
					dustSystem.enableEmission = false;
				}
			}
			
			//Check to see if it the player can jump
			if(!m_bIsDead && m_nNumGroundContacts > 0 && m_bIsJumping)
			{
				rigidbody2D.AddForce(new Vector2(0.0f, JumpForce), ForceMode2D.Impulse);
				GetComponent<Animator>().Play("jump");
				
				if(soundManager.SoundEnabled == true)
				{
					AudioSource.PlayClipAtPoint(jumpSound, transform.position); 
				}
				m_bIsJumping = false;	
			}
	
			//Condition to check whether or not the player should be flying
			if(PlayerData.m_szHatEquipped == "Jet Pack (Flying)" && !m_bIsDead && m_bIsFlying)
			{
				// Emission being off marks the first step of flying, so old particles are cleared
				// only when the jet starts.
				if(!CurrentHat.transform.FindChild("JetStream").particleSystem.enableEmission)
				{
					CurrentHat.transform.FindChild("JetStream").particleSystem.Clear();
					
					if(!CurrentHat.audio.isPlaying)
					{
						CurrentHat.audio.Play();
					}
				}
				
				CurrentHat.transform.FindChild("JetStream").particleSystem.enableEmission = true;
				
				// While flying, an upward impulse of JumpForce/7 is added every physics step; the
				// vertical speed cap below keeps it from growing without limit.
				rigidbody2D.AddForce(new Vector2(0.0f, JumpForce/7.0f), ForceMode2D.Impulse);		//Slowly increase the force of the player to give it some initial boost
				
				//Cap the upwards velocity at a max amount
				if(rigidbody2D.velocity.y > 1300)
				{
					rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 1300);
				}
			}
			else if(PlayerData.m_szHatEquipped == "Jet Pack (Flying)" && !m_bIsDead && !m_bIsFlying)
			{
				CurrentHat.transform.FindChild("JetStream").particleSystem.enableEmission = false;
				
				if(CurrentHat.audio.isPlaying)
				{
					CurrentHat.audio.Stop();
				}
			}
			
			//Handle a player dying
			if(m_bIsDead)
			{
				// When a jet pack is worn, CurrentHat is dereferenced here, so ApplyHatEffects
				// must have run before this point.
				if(PlayerData.m_szHatEquipped == "Jet Pack (Flying)")
				{
					CurrentHat.transform.FindChild("JetStream").particleSystem.enableEmission = false;
					
					if(CurrentHat.audio.isPlaying)
					{
						CurrentHat.audio.Stop();
					}
				}
				
				dustSystem.enableEmission = false;
				
				audio.Stop();
				isCharging = false;
				GetComponent<Animator>().Play("death");
			}
			
			//Set the states for the ground contacts so they can be correctly managed between fixed updates
			m_nPrevNumGroundContacts = m_nNumGroundContacts;
			m_nNumGroundContacts = 0;
		}
		//The normal case where the player just plays at its normal rate
		else
		{
			//Move the player depending on the input
			if(!m_bIsDead)
			{
				float moveDir = 0.0f;
				
				if(!blockInput)
				{
					if(Input.GetKey(KeyCode.RightArrow) || m_bRightButtonDown)
					{
						moveDir += XAcceleration;
						
						//Handle direction changes
						if(transform.localScale.x < 0.0f)
						{
							// Facing is encoded in the sign of localScale.x; the fireball offset
							// and direction depend on this sign.
							transform.localScale = new Vector3(100f, 100f, 1f);
						}
					}
					
					if(Input.GetKey(KeyCode.LeftArrow) || m_bLeftButtonDown)
					{
						moveDir -= XAcceleration;
						
						//Handle direction changes
						if(transform.localScale.x > 0.0f)
						{
							transform.localScale = new Vector3(-100f, 100f, 1f);
						}
					}
					
					if(Input.GetKey(KeyCode.Z) || m_bIsCharging)
					{
						if(isCharging == false)
						{
							isCharging = true;
							if(soundManager.SoundEnabled == true)
							{
								audio.loop = false;
								audio.clip = chargeUp;
								audio.Play();
							}
						}
					}
					if(!Input.GetKey(KeyCode.Z) && !m_bIsCharging && isCharging == true)
					{
						GameObject fireballInstance = (GameObject)Object.Instantiate(fireball);
						fireballInstance.transform.position = transform.position + new Vector3(transform.localScale.x, 0, 0);
						fireballInstance.transform.localScale = transform.localScale;
						fireballInstance.GetComponent<Fireball>().direction = new Vector3(transform.localScale.x, 0, 0);
						
						audio.Stop();
						if(soundManager.SoundEnabled == true)
						{
							AudioSource.PlayClipAtPoint(shoot, Vector3.zero); 
						}
						isCharging = false;
					}
				}
				
				
				//Do a velocity check for halting the player so they don't slide
				if(moveDir == 0.0f && m_nNumGroundContacts > 0)
				{
					rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * 0.80f, rigidbody2D.velocity.y);
				}
				else if(moveDir == 0.0f)
				{
					rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x * 0.95f, rigidbody2D.velocity.y);
				}
				
				//Set the appropriate state of the animation
				if(moveDir == 0.0f && m_nNumGroundContacts > 0)
				{
					//Make sure that the land animation can flow smoothly before bringing up the default stand state
					//(this is necessary because when you start running you are in the default animation still too)
					if(!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("land"))
					{
						if(isCharging)
						{
							GetComponent<Animator>().Play("standcharge");
						}
						else
						{
							GetComponent<Animator>().Play("stand");
						}
					}
				}
				else if(m_nNumGroundContacts > 0)
				{
					if(isCharging)
					{
						GetComponent<Animator>().Play("runcharge");
					}
					else
					{
						GetComponent<Animator>().Play("run");
					}
				}
				else if(m_nNumGroundContacts == 0)
				{
					//Don't revert to the fall state while we are in the jump animation
					if(!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("jump"))
					{
						GetComponent<Animator>().Play("fall");
					}
				}
				
				rigidbody2D.AddForce(new Vector2(moveDir, 0.0f));
				
				//Cap the velocity at the determined max speed
				if(rigidbody2D.velocity.x > MaxXSpeed)
				{
					rigidbody2D.velocity = new Vector2(MaxXSpeed, rigidbody2D.velocity.y);
				}
				else if(rigidbody2D.velocity.x < -MaxXSpeed)
				{
					rigidbody2D.velocity = new Vector2(-MaxXSpeed, rigidbody2D.velocity.y);
				}
				
		
				if(!m_bIsDead && m_nNumGroundContacts > 0 && moveDir != 0.0f)
				{
					dustSystem.enableEmission = true;
				}
				else
				{
					dustSystem.enableEmission = false;
				}
			}
			
				//Check to see if it the player can jump
				if(!m_bIsDead && m_nNumGroundContacts > 0 && m_bIsJumping)
				{
					rigidbody2D.AddForce(new Vector2(0.0f, JumpForce), ForceMode2D.Impulse);
					GetComponent<Animator>().Play("jump");
					
					if(soundManager.SoundEnabled == true)
					{
						AudioSource.PlayClipAtPoint(jumpSound, transform.position); 
					}
					m_bIsJumping = false;	
				}
		
				//Condition to check whether or not the player should be flying
				if(PlayerData.m_szHatEquipped == "Jet Pack (Flying)" && !m_bIsDead && m_bIsFlying)
				{
					if(!CurrentHat.transform.FindChild("JetStream").particleSystem.enableEmission)
					{
						CurrentHat.transform.FindChild("JetStream").particleSystem.Clear();
						
						if(!CurrentHat.audio.isPlaying)
						{
							CurrentHat.audio.Play();
						}
					}
					
					CurrentHat.transform.FindChild("JetStream").particleSystem.enableEmission = true;
					
					rigidbody2D.AddForce(new Vector2(0.0f, JumpForce/7.0f), ForceMode2D.Impulse);		//Slowly increase the force of the player to give it some initial boost
					
					//Cap the upwards velocity at a max amount
					if(rigidbody2D.velocity.y > 1300)
					{
						rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 1300);
					}
				}
				else if(PlayerData.m_szHatEquipped == "Jet Pack (Flying)" && !m_bIsDead && !m_bIsFlying)
				{
					CurrentHat.transform.FindChild("JetStream").particleSystem.enableEmission = false;
					
					if(CurrentHat.audio.isPlaying)
					{
						CurrentHat.audio.Stop();
					}
				}
				
				//Handle a player dying
				if(m_bIsDead)
				{
					if(PlayerData.m_szHatEquipped == "Jet Pack (Flying)")
					{
						CurrentHat.audio.Stop();
					}
					if(PlayerData.m_szHatEquipped == "Jet Pack (Flying)")
					{
						CurrentHat.transform.FindChild("JetStream").particleSystem.enableEmission = false;
					}
					dustSystem.enableEmission = false;
					
					audio.Stop();
					isCharging = false;
					m_bIsFlying = false;
					GetComponent<Animator>().Play("death");
				}

			//Set the states for the ground contacts so they can be correctly managed between fixed updates
			m_nPrevNumGroundContacts = m_nNumGroundContacts;
			m_nNumGroundContacts = 0;
		}
		
		//Automatically set any input flags to false, so that they can only be set back every frame when a player presses it
		m_bIsJumping = false;
	}
	
	void Update()
	{
		
		// The jump is only latched here; FixedUpdate applies it and clears the flag at its end, so
		// a press that no physics step consumes is dropped rather than saved up.
		if(!blockInput && Input.GetKeyDown(KeyCode.Space) && m_nNumGroundContacts > 0)
		{
			m_bIsJumping = true;
		}
		
		//Condition to check whether or not the player should be flying
		if(!m_bIsDead && !blockInput && PlayerData.m_szHatEquipped == "Jet Pack (Flying)" && Input.GetKey(KeyCode.Space))
		{
			m_bIsFlying = true;
			
			if(!CurrentHat.audio.isPlaying)
			{
				CurrentHat.audio.Play();
			}
		}
		else if(Input.GetKeyUp(KeyCode.Space))
		{
			m_bIsFlying = false;
			if(PlayerData.m_szHatEquipped == "Jet Pack (Flying)")
			{
				CurrentHat.audio.Stop();
			}
		}
		
		// Once the one-shot charge-up clip finishes, the audio source switches to looping the
		// fully charged clip until the shot or death stops it.
		if(!m_bIsDead && isCharging == true && audio.isPlaying == false && soundManager.SoundEnabled == true)
		{
			audio.loop = true;
			audio.clip = fullyCharged;
			audio.Play();
		}
	}
	
	void LateUpdate() 
	{
		UpdateCamera();
	}
	
	void StartCamera()
	{
		// Places the camera so that the player sits at the horizontal center and 38% up the
		// screen, which matches the lower edge of the follow band in UpdateCamera.
		Vector3 screenCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width* 0.5f, Screen.height* 0.38f));
		Camera.main.transform.position = new Vector3(transform.position.x - screenCenter.x+ Camera.main.transform.position.x,
														transform.position.y- screenCenter.y+ Camera.main.transform.position.y,
														Camera.main.transform.position.z);
		
	}
	
	/// <summary>
	/// Moves the camera only when the player's screen position leaves the 38%–62% band of the
	/// screen. The runner mode instead keeps the player horizontally centered at all times.
	/// </summary>
	void UpdateCamera()
	{
		
		if(IsPlayingRunner)	//Then we are playing the horizontal scroller
		{
			// The screen point is taken before the camera moves horizontally; only its y value is
			// used, and horizontal movement does not change that value.
			Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
			
			//Keep the player in the horizontal center of the screen
			Vector3 screenCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0));
			Camera.main.transform.position = new Vector3(transform.position.x - screenCenter.x + Camera.main.transform.position.x, 
														Camera.main.transform.position.y,
														Camera.main.transform.position.z);
			
			//Bound the player camera by the top and bottom of the screen
			
			if(screenPoint.y > Screen.height * 0.62f)
			{
				screenCenter = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 0.62f));
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 
															transform.position.y- screenCenter.y + Camera.main.transform.position.y,
															Camera.main.transform.position.z);
			}
			if(screenPoint.y < Screen.height * 0.38f)
			{
				screenCenter = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height * 0.38f));
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 
															transform.position.y- screenCenter.y + Camera.main.transform.position.y,
															Camera.main.transform.position.z);
			}
		}
		else	//This is the usual case
		{
			Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
			
			//Handle the bounding of the camera, i.e. it follows the character but has indents from the center to its bounds
			//The camera will translate through global coordinates, so first we need to find out how many screen coordinates are in say, a 1/4th
			//of a screen translation in x
			if(screenPoint.x > Screen.width* 0.62f)
			{
				Vector3 screenCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width* 0.62f, 0));
				Camera.main.transform.position = new Vector3(transform.position.x - screenCenter.x + Camera.main.transform.position.x, 
															Camera.main.transform.position.y,
															Camera.main.transform.position.z);
			}
			if(screenPoint.x < Screen.width* 0.38f)
			{
				Vector3 screenCenter = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width* 0.38f, 0));
				Camera.main.transform.position = new Vector3(transform.position.x - screenCenter.x + Camera.main.transform.position.x, 
															Camera.main.transform.position.y,
															Camera.main.transform.position.z);
			}
			//Do the same processing for the y direction
			if(screenPoint.y > Screen.height* 0.62f)
			{
				Vector3 screenCenter = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height* 0.62f));
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 
															transform.position.y- screenCenter.y + Camera.main.transform.position.y,
															Camera.main.transform.position.z);
			}
			if(screenPoint.y < Screen.height* 0.38f)
			{
				Vector3 screenCenter = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height* 0.38f));
				Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, 
															transform.position.y- screenCenter.y + Camera.main.transform.position.y,
															Camera.main.transform.position.z);
			}
		}
	}

	void OnTriggerStay2D(Collider2D coll)
	{
		switch (coll.gameObject.tag)
		{
			case "Block":
				//Then we need to play the landing animation
				if(m_nPrevNumGroundContacts == 0)
				{
					GetComponent<Animator>().Play("land");
				}
				
				// The count is set to 1 rather than incremented, so any number of touching blocks
				// reads as grounded; FixedUpdate clears it every step, so it stays above zero only
				// while OnTriggerStay2D keeps firing.
				m_nNumGroundContacts = 1;
				break;
				
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll)
	{
		switch (coll.gameObject.tag)
		{
			case "Key":
				Keys.Add(coll.gameObject);
				coll.gameObject.SetActive(false);
				if(soundManager.SoundEnabled == true)
				{
					AudioSource.PlayClipAtPoint(coinSound, transform.position); 
				}
				break;
			
			case "DeathElement":
				KillPlayer();
				break;
			
			case "Coin":
				// Once the goal is reached, coins are ignored so the saved count cannot change
				// afterwards.
				if(!m_bIsDead && !m_bHasGoldenSpike)
				{
					if(soundManager.SoundEnabled == true)
					{
						AudioSource.PlayClipAtPoint(coinSound, transform.position); 
					}
					Destroy(coll.gameObject);
					m_nCoinsCollected++;
					gameHUD.PlayerGetCoin();
				}
				
				break;
			
			case "GoldenSpike":
				if(!m_bIsDead)
				{
					soundManager.StopMusic();
					
					if(soundManager.SoundEnabled == true)
					{
						AudioSource.PlayClipAtPoint(winSound, transform.position); 
					}
					blockInput = true;
					m_bHasGoldenSpike = true;
					Destroy(coll.gameObject);
					
					//Save the players' flags set within this level
                    if (levelManager.GetCurrentLevelData().LevelNumber == PlayerData.m_nLevelsUnlocked)
					{
                        PlayerData.m_nLevelsUnlocked++;
					}
					
                    if (m_nCoinsCollected > levelManager.GetCurrentLevelData().CoinsCollected)
					{
                        levelManager.GetCurrentLevelData().CoinsCollected = m_nCoinsCollected;
					}

					levelManager.SaveCoinData();
					
					if(!IsPlayingRunner && !IsPlayingChallenge)
					{
                        // The goodie needs every coin in the level and is awarded only in normal
                        // levels. In runner or challenge levels goodieFound keeps its previous
                        // value.
                        if (m_nCoinsCollected == levelManager.GetCurrentLevelData().CoinsInLevel)
						{
							//Give the player a goodie because they collected all the coins in the level
                            PlayerData.AddGoodie(levelManager.GetCurrentLevelData().Goodie.GetComponent<Goodie>().m_szName);
							goodieFound = true;
						}
						else
						{
							goodieFound = false;	
						}
					}
					
			
					
					//Get the total number of points for later calculation
					PlayerData.m_nTotalPlayerCoins += m_nCoinsCollected;
					
					PlayerData.Save();
					PlayerPrefs.Save();
					
					gameHUD.PlayerWin();
				}
		
				break;
		}
	}
	
	private void KillPlayer()
	{
		// Death is ignored after the goal is reached, and it runs only once per life, so each
		// death costs one life.
		if(!m_bIsDead && !m_bHasGoldenSpike)
		{
			soundManager.StopMusic();
			
			if(soundManager.SoundEnabled == true)
			{
				AudioSource.PlayClipAtPoint(damageTaken, transform.position);
				AudioSource.PlayClipAtPoint(deathSound, transform.position); 
			}
			m_bIsDead = true;
			rigidbody2D.velocity = new Vector2(0,rigidbody2D.velocity.y);
			PlayerData.m_nPlayerLives--;
			PlayerData.Save();
			
			gameHUD.PlayerDied();
		}
	}

	/// <summary>
	/// Turns off Player and Enemy layer collisions for the whole physics world, not just for this
	/// object.
	/// </summary>
	public void IgnoreEnemyCollisions()
	{
		Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Enemy"));
	}
}
