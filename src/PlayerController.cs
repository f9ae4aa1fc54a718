/*
 * Drives a 2D runner character through one state field. Touch input in Update picks an action for
 * the current state, Update and FixedUpdate apply that state's movement to the Rigidbody2D, and
 * LateUpdate copies the state into Animator booleans. Collision and trigger callbacks move the
 * state between running, jumping, springs, portals, power-ups, death and level finish, hiding
 * power-up icons along the way. Death and finish both start a coroutine that saves the level's
 * progress through the game manager and then checks world achievements, and both end by showing
 * the game-end panel. Build index 0 is treated as the menu scene, where level lookups, dust
 * effects and the score label are skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class PlayerController : MonoBehaviour {
	public enum PlayerStates {
		BEFORE_GAME_START,
		GAME_START_PLAYER_RUNNING,
		PLAYER_ON_AIR_JUMPING,
		PLAYER_ON_PORTAL,
		PLAYER_ON_SPRING,
		PLAYER_AS_INFINITE_JUMP,
		PLAYER_AS_ZIGZAG,
		PLAYER_ON_JETPACK,
		PLAYER_AS_WALL_JUMPER,
		LEVEL_FINISH,
		PLAYER_DEATH
	}


	/// <summary>
	/// Update, FixedUpdate, LateUpdate and the collision handlers all branch on this value. A new
	/// state gets no input, movement or animation until it is added to
	/// PlayerActionsUponStateChange, DefaultActions or DefaultActionsInFixedCycle, and
	/// PlayerAnimations.
	/// </summary>
	[SerializeField] private PlayerStates currentState;

	[SerializeField]
	private float runSpeed = 5.0f;

	[SerializeField]
	private float jumpSpeed = 5.0f;

	/// <summary>
	/// Armed by the first jump and cleared by the double jump and by landing, so the player gets
	/// one extra jump per airborne phase.
	/// </summary>
	[SerializeField] private bool canDoubleJump;

	private Rigidbody2D rigidbody;

	/// <summary>
	/// Set by CollisionEnterOnGround and cleared by leaving a ground collider or by jumping. A jump
	/// from the running state needs it to be true.
	/// </summary>
	[SerializeField] private bool isGrounded;

	private GameObject dustParticle;
	private ParticleSystem dustParticleSystem;


	public GameObject gameoverUI;

	private Vector3 initialPosition;

	/// <summary>
	/// Gravity scale read in Awake. It is restored after zigzag, portal travel, landing and death,
	/// because those paths set gravity to 0 or depend on the original value.
	/// </summary>
	private float initialGravity;

	private SpriteRenderer playerSprite;

	/// <summary>
	/// Each tap in zigzag mode flips this flag. The flag picks a vertical velocity of +runSpeed or
	/// -runSpeed and the matching zigzag animator bool, and landing resets it to true.
	/// </summary>
	private bool zigzagUp = true;

	private bool isFacingRight = true;

	private GameObject mainCamera;


	private Text scoreUpdater;


	/// <summary>
	/// Set only by the Finish trigger. It lets CountPercentageCompletion return 100 instead of
	/// stopping at 99.
	/// </summary>
	private bool isLevelComplete;

	private GameObject finishPointObject;




	private Animator playerAnimator;


	private GameObject levelFinishParticle;
	private int currentBuildIndex;


	/// <summary>
	/// Base scale for the power-up icons. AnimatePowerUps grows an icon from this value to just
	/// above 0.05 before restarting.
	/// </summary>
	private const float powerupImageScale = 0.025f;


	/// <summary>
	/// The icon is created from Resources on first use and then reused by reactivating it. The
	/// infinite-jump holder below works the same way.
	/// </summary>
	private GameObject zigzagSpriteHolder;

	private GameObject infiniteJumpSpriteHolder;


	[SerializeField] private AudioSource sounds;


	private SingletonGameManager sgm;

	[SerializeField]
	private List<AudioClip> actionSFXs = new List<AudioClip> ();



	private CircleCollider2D playerCircleCollider;

	/// <summary>
	/// Turns on the grow-and-fade loop in AnimatePowerUps. When it is false, an icon stays at its
	/// base look.
	/// </summary>
	[SerializeField] private bool doBlink;

	/// <summary>
	/// Build index stored in Awake. A value of 0 marks the menu scene for the input, dust and setup
	/// checks.
	/// </summary>
	private int currentScene;

	private MusicStatus musicStatus;


	/// <summary>
	/// InitialAwakeGetter runs first because it resolves the rigidbody, camera and scene objects
	/// that the other callbacks use.
	/// </summary>
	private void Awake ()
	{
		InitialAwakeGetter ();


		currentBuildIndex = GetBuildIndex ();

		// Its radius is changed in FixedUpdate while the player runs.
		playerCircleCollider = GetComponent <CircleCollider2D> ();

	}

	/// <summary>
	/// The setup that reads the game manager and hides UI runs here, after every object in the
	/// scene has run Awake.
	/// </summary>
	private void Start ()
	{
		InitialStartGetter ();
	}


	/// <summary>
	/// Input is read before the state actions. A tap that flips zigzagUp therefore takes effect in
	/// ZigzagMode in the same frame.
	/// </summary>
	private void Update ()
	{
		TouchInput ();
		DefaultActions ();
	}

	/// <summary>
	/// Runs after Update, so the animator sees any state change made by input or collisions earlier
	/// in the frame.
	/// </summary>
	private void LateUpdate ()
	{
		PlayerAnimations ();
	}

	/// <summary>
	/// The score label and the horizontal run speed are updated at the physics rate.
	/// </summary>
	private void FixedUpdate ()
	{
		UpdateCompletionPercentage ();
		DefaultActionsInFixedCycle ();

		if (currentState == PlayerStates.GAME_START_PLAYER_RUNNING) {
			// A new radius between 0.06 and 0.07 is drawn on every physics step, but only while
			// the player runs. Other states keep the last radius drawn.
			playerCircleCollider.radius = UnityEngine.Random.Range (0.06f, 0.07f);
		}
	}



	/// <summary>
	/// Collision Handler 
	/// </summary>
	/// <param name="collision">Collision.</param>
	private void OnCollisionEnter2D (Collision2D collision)
	{
		//For General Ground Landing
		if (collision.collider.tag == "ground") {
			// Portal travel and level finish keep their own states, so touching ground during them
			// does not reset the state to running.
			if (currentState != PlayerStates.PLAYER_ON_PORTAL && currentState != PlayerStates.LEVEL_FINISH) {
				DisableZigzagSprite ();
				DisableInfiniteJumpSprite ();
				CollisionEnterOnGround ();

			}
		}

		// Death, spring and enemy-death form one else-if chain, so a contact is handled by at most
		// one of them. The ground and menu-spring checks are separate ifs.
		if (collision.collider.tag == "death") {
		
			DisableZigzagSprite ();
			DisableInfiniteJumpSprite ();
			PlayerDeathOnCollision ();
		
		} else if (collision.collider.tag == "spring") {
			// A dead player is not relaunched by a spring.
			if (currentState != PlayerStates.PLAYER_DEATH) {
				DisableZigzagSprite ();
				DisableInfiniteJumpSprite ();
				OnRegularSpring ();
			}

		} else if (collision.gameObject.tag == "enemy-death") {
			DisableZigzagSprite ();
			DisableInfiniteJumpSprite ();
			// The controller sits on the enemy's root object, so a hit on any child collider
			// reaches it. Roots without the controller are skipped.
			GameObject parentObject = collision.gameObject.transform.root.gameObject;
			if (parentObject.GetComponent<MoveableControlller> () != null) {
				parentObject.GetComponent<MoveableControlller> ().DeathSentence ();
			}
			// Adds an upward force of jumpSpeed / 1.5, about 3.33 with the default speed of 5.
			// This uses the default force mode and does not set the velocity directly.
			rigidbody.AddForce (Vector2.up * jumpSpeed / 1.5f);
		}


		if (collision.collider.tag == "menu-spring") {
			DisableZigzagSprite ();
			DisableInfiniteJumpSprite ();
			OnMenuSpring ();
		}




		// The second ground check has no state guard. Dust therefore starts on every ground
		// contact outside the menu scene, including during portal travel and after the finish.
		if (collision.collider.tag == "ground") {

			DisableZigzagSprite ();
			DisableInfiniteJumpSprite ();
			if (currentScene != 0) {
				dustParticleSystem.Play ();
				var _emission = dustParticleSystem.emission;
				_emission.enabled = true;
			}

		}



	}



	private void OnCollisionExit2D (Collision2D collision)
	{
		
		if (collision.collider.tag == "ground") {
			
			// Dust stops and its emission is switched off as soon as the player leaves a ground
			// collider.
			if (currentScene != 0) {
				dustParticleSystem.Stop ();
				var _emission = dustParticleSystem.emission;
				_emission.enabled = false;
			}




			isGrounded = false;
		}
	}


	/// <summary>
	/// Trigger Handler
	/// </summary>
	/// <param name="collider">Collider.</param>
	private void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider.tag == "portal") {
			if (currentState != PlayerStates.PLAYER_DEATH) {
				DisableZigzagSprite ();
				DisableInfiniteJumpSprite ();
				// Setting the portal state before the coroutine starts makes DefaultActions zero
				// the velocity every frame. It also stops ground contacts from changing the state
				// until OnPortalEnterAction sets running again.
				currentState = PlayerStates.PLAYER_ON_PORTAL;
				if (SceneManager.GetActiveScene ().buildIndex != 0) {
					mainCamera.GetComponent<CameraController> ().currentCameraState = CameraController.CameraStates.ON_GAME_PORTAL;
				}
				StartCoroutine (OnPortalEnterAction (collider));
			}

		}


		if (collider.tag == "death") {

			DisableZigzagSprite ();
			DisableInfiniteJumpSprite ();
			PlayerDeathOnTrigger ();
		}


		// The pickup is destroyed on contact, and the other power-up icon is hidden so that only
		// one icon shows.
		if (collider.gameObject.tag == "zigzag") {
			Destroy (collider.gameObject);
			currentState = PlayerStates.PLAYER_AS_ZIGZAG;
			DisableInfiniteJumpSprite ();
			ZigzagSpriteInstantiate ();
		}

		if (collider.gameObject.tag == "infinite-jump") {
			DisableZigzagSprite ();
			InfiniteJumpSpriteInstantiate ();
			Destroy (collider.gameObject);
			currentState = PlayerStates.PLAYER_AS_INFINITE_JUMP;
		}


		if (collider.gameObject.tag == "Finish") {
			DisableZigzagSprite ();
			DisableInfiniteJumpSprite ();

			// Takes the entry by its position in Values, not by key, so scene 3 reads the third
			// value. This only matches the keyed lookups used elsewhere if entries are listed in
			// build-index order starting at 1.
			LevelProgress.LevelProperties props = sgm.levelProgressInstance.levelProgressStorage.Values.ElementAt (currentScene - 1);

			// Read before the save coroutine starts, so a value of 100 means the level was already
			// finished on an earlier run.
			if (props.completeAmount >= 100) {
				AnalyticsLog ("Level Trial", "Attempted Level After Completed", "Level : " + currentScene, currentScene);
			} else {
				AnalyticsLog ("Level Completion", "Level Completed", "Level : " + currentScene, currentScene);
				AnalyticsLog ("Level Completion", "Trial Before Completed", "Level : " + currentScene, props.totalAttempts);
			}

			// Must be set before ProcessSaveGameData starts. That coroutine calls
			// CountPercentageCompletion before its first yield, and this flag makes it return 100.
			isLevelComplete = true;

			currentState = PlayerStates.LEVEL_FINISH;
			StartCoroutine (ProcessSaveGameData ());

			InstantiateLevelFinishParticle ();
			Camera.main.gameObject.GetComponent<CameraController> ().CameraActionOnLevelComplete ();
			// Unlike death, finishing shows the game-end panel immediately rather than after a
			// delay.
			DisableParallexAfterDeath ();

			DisappearLevelFinishImages (collider.gameObject);
			EnableGameoverUI ();
		}
	}



	/// <summary>
	/// Handles touch input and triggers the player action for the current state.
	/// </summary>
	private void TouchInput ()
	{
		// Any number of touches that begin in the same frame trigger one action.
		if (Input.touches.Any (x => x.phase == TouchPhase.Began)) {
			if (currentScene != 0) {
				PlayerActionsUponStateChange ();
			}
		}
	}

	private void PlayerActionsUponStateChange ()
	{
		// A tap while running needs isGrounded. The jump then moves to the airborne state and arms
		// canDoubleJump, so the next tap double-jumps and disarms it, and a third tap does nothing
		// until landing. States with no branch here, such as spring, portal and jetpack, ignore
		// taps.
		if (currentState == PlayerStates.GAME_START_PLAYER_RUNNING) {
			if (isGrounded == true) {
				PlaySoundFX ();
				PlayerJumpAction ();
			}
		} else if (currentState == PlayerStates.PLAYER_ON_AIR_JUMPING) {
			if (!isGrounded == true && canDoubleJump == true) {
				PlaySoundFX ();
				PlayerDoubleJumpAction ();
			}
		} else if (currentState == PlayerStates.PLAYER_AS_ZIGZAG) {
			PlaySoundFX ();
			zigzagUp = !zigzagUp;
		} else if (currentState == PlayerStates.PLAYER_AS_WALL_JUMPER) {
			WallJumpingMode ();
		} else if (currentState == PlayerStates.PLAYER_AS_INFINITE_JUMP) {
			PlaySoundFX ();
			// Has no ground or count check, so every tap resets the upward speed to jumpSpeed.
			InfiniteJumpAction ();
		} else if (currentState == PlayerStates.PLAYER_DEATH) {
			return;

		} else if (currentState == PlayerStates.LEVEL_FINISH) {
			return;
		}
	}

	private void PlaySoundFX ()
	{
	}

	/// <summary>
	/// Each covered state writes all six bools, so only one or two are true at a time. Portal,
	/// spring, jetpack and wall-jumper have no case and keep whatever bools were last written.
	/// </summary>
	private void PlayerAnimations ()
	{
		switch (currentState) {
		case PlayerStates.BEFORE_GAME_START:
			{
				playerAnimator.SetBool ("onRun", false);
				playerAnimator.SetBool ("onJump", false);
				playerAnimator.SetBool ("onZigzag", false);
				playerAnimator.SetBool ("onZigzagDown", false);
				playerAnimator.SetBool ("finishIdle", true);
				playerAnimator.SetBool ("dead", false);

				break;
			}
		case PlayerStates.GAME_START_PLAYER_RUNNING:
			{
				playerAnimator.SetBool ("onRun", true);
				playerAnimator.SetBool ("onJump", false);
				playerAnimator.SetBool ("onZigzag", false);
				playerAnimator.SetBool ("onZigzagDown", false);
				playerAnimator.SetBool ("finishIdle", false);
				playerAnimator.SetBool ("dead", false);
				break;
			}
		case PlayerStates.PLAYER_ON_AIR_JUMPING:
			{
				playerAnimator.SetBool ("onRun", false);
				playerAnimator.SetBool ("onJump", true);
				playerAnimator.SetBool ("onZigzag", false);
				playerAnimator.SetBool ("onZigzagDown", false);
				playerAnimator.SetBool ("finishIdle", false);
				playerAnimator.SetBool ("dead", false);
				break;
			}
		case PlayerStates.PLAYER_AS_INFINITE_JUMP:
			{
				playerAnimator.SetBool ("onRun", false);
				playerAnimator.SetBool ("onJump", true);
				playerAnimator.SetBool ("onZigzag", false);
				playerAnimator.SetBool ("onZigzagDown", false);
				playerAnimator.SetBool ("finishIdle", false);
				playerAnimator.SetBool ("dead", false);
				break;
			}
		case PlayerStates.PLAYER_AS_ZIGZAG:
			{
				playerAnimator.SetBool ("onRun", false);
				playerAnimator.SetBool ("onJump", false);
				// Zigzag shows the up or down animation depending on zigzagUp.
				if (zigzagUp) {
					playerAnimator.SetBool ("onZigzag", true);
					playerAnimator.SetBool ("onZigzagDown", false);
				} else if (zigzagUp == false) {
					playerAnimator.SetBool ("onZigzagDown", true);
					playerAnimator.SetBool ("onZigzag", false);
				}
				playerAnimator.SetBool ("finishIdle", false);
				playerAnimator.SetBool ("dead", false);
				break;
			}
		case PlayerStates.LEVEL_FINISH:
			{
				playerAnimator.SetBool ("onRun", false);
				playerAnimator.SetBool ("onJump", false);
				playerAnimator.SetBool ("onZigzag", false);
				playerAnimator.SetBool ("onZigzagDown", false);
				playerAnimator.SetBool ("finishIdle", true);
				playerAnimator.SetBool ("dead", false);
				break;
			}
		case PlayerStates.PLAYER_DEATH:
			playerAnimator.SetBool ("onRun", false);
			playerAnimator.SetBool ("onJump", false);
			playerAnimator.SetBool ("onZigzag", false);
			playerAnimator.SetBool ("onZigzagDown", false);
			playerAnimator.SetBool ("finishIdle", false);
			playerAnimator.SetBool ("dead", true);

			break;
		}
	}


	private void PlayerDoubleJumpAction ()
	{
		// Keeps the horizontal speed and replaces the vertical one. A double jump therefore always
		// gives the full jumpSpeed, however fast the player is falling.
		rigidbody.velocity = new Vector2 (rigidbody.velocity.x, jumpSpeed);
		canDoubleJump = false;
	}


	private void PlayerJumpAction ()
	{
		rigidbody.velocity = new Vector2 (rigidbody.velocity.x, jumpSpeed);
		currentState = PlayerStates.PLAYER_ON_AIR_JUMPING;
		isGrounded = false;
		canDoubleJump = true;
	}


	private static void ReloadCurrentScene ()
	{
	}


	/// <summary>
	/// Forces the horizontal speed to runSpeed while running or jumping and leaves the vertical
	/// speed to physics. The spring state is not included, so a spring launch keeps its own
	/// horizontal speed until landing.
	/// </summary>
	private void DefaultActionsInFixedCycle ()
	{
		if (currentState == PlayerStates.GAME_START_PLAYER_RUNNING || currentState == PlayerStates.PLAYER_ON_AIR_JUMPING) {
			RunningMode ();
		}
	}

	/// <summary>
	/// Per-frame overrides for states whose movement is set by this script rather than by the
	/// running speed.
	/// </summary>
	private void DefaultActions ()
	{
		if (currentState == PlayerStates.PLAYER_AS_ZIGZAG) {
			ZigzagMode ();
		} else if (currentState == PlayerStates.PLAYER_ON_PORTAL) {
			OnPortalMode ();
		} else if (currentState == PlayerStates.PLAYER_AS_INFINITE_JUMP) {
			InfiniteJumpMode ();
		} else if (currentState == PlayerStates.LEVEL_FINISH) {
			LevelComplete ();
		}
	}


	private void LevelComplete ()
	{
		// Every frame after the finish, the player moves straight down at 5 units per second with
		// dust hidden, so they settle onto the finish without drifting sideways.
		rigidbody.velocity = new Vector2 (0, -5);
		dustParticle.SetActive (false);
	}



	private void VelocityNullifier_Hack ()
	{
		rigidbody.velocity = new Vector3 (0, rigidbody.velocity.y, 0);
	}




	/// <summary>
	/// Moves the existing celebration particle object to the finish x, keeping its own y and z, and
	/// activates it. Start had deactivated it.
	/// </summary>
	private void InstantiateLevelFinishParticle ()
	{
		levelFinishParticle.transform.position = new Vector3 (finishPointObject.transform.position.x, levelFinishParticle.transform.position.y, levelFinishParticle.transform.position.z);
		levelFinishParticle.SetActive (true);
	}

	private void OnPortalMode ()
	{
		//Stop character
		rigidbody.velocity = Vector3.zero;
	}


	private void RunningMode ()
	{
		rigidbody.velocity = new Vector2 (runSpeed, rigidbody.velocity.y);
	}


	/// <summary>
	/// Gravity is turned off, and the player moves at 45 degrees. With runSpeed 5 the velocity is
	/// (5, 5) going up or (5, -5) going down. Landing or death restores gravity.
	/// </summary>
	private void ZigzagMode ()
	{
		rigidbody.gravityScale = 0;
		if (zigzagUp) {
			rigidbody.velocity = new Vector2 (runSpeed, runSpeed);
		} else if (zigzagUp == false) {
			rigidbody.velocity = new Vector2 (runSpeed, -runSpeed);
		}
	}


	/// <summary>
	/// On first use the icon is parented to the player, 0.1 to the right and 0.7 above. Later calls
	/// reset its colour and scale and reactivate it, and every call starts a new animation
	/// coroutine.
	/// </summary>
	private void ZigzagSpriteInstantiate ()
	{
		if (zigzagSpriteHolder == null) {
			zigzagSpriteHolder = Instantiate (Resources.Load<GameObject> ("zigzag"));
			zigzagSpriteHolder.transform.SetParent (transform);
			zigzagSpriteHolder.transform.position = new Vector3 (transform.position.x + 0.1f, transform.position.y + 0.7f, transform.position.z);

			zigzagSpriteHolder.transform.localScale = Vector3.one * powerupImageScale;
		} else {
			zigzagSpriteHolder.GetComponent<SpriteRenderer> ().color = Vector4.one;

			zigzagSpriteHolder.transform.localScale = Vector3.one * powerupImageScale;
			zigzagSpriteHolder.SetActive (true);
		}

		StartCoroutine (AnimatePowerUps (zigzagSpriteHolder.GetComponent<SpriteRenderer> ()));
	}


	/// <summary>
	/// Colour and scale are reset before the icon is deactivated, so the next time it shows it
	/// starts from its base look.
	/// </summary>
	private void DisableZigzagSprite ()
	{
		if (zigzagSpriteHolder != null) {
			zigzagSpriteHolder.GetComponent<SpriteRenderer> ().color = Vector4.one;

			zigzagSpriteHolder.transform.localScale = Vector3.one * powerupImageScale;
			zigzagSpriteHolder.SetActive (false);
		}
	}




	private void InfiniteJumpMode ()
	{
		rigidbody.velocity = new Vector2 (rigidbody.velocity.x, rigidbody.velocity.y);
	}


	private void InfiniteJumpSpriteInstantiate ()
	{
		if (infiniteJumpSpriteHolder == null) {
			infiniteJumpSpriteHolder = Instantiate (Resources.Load<GameObject> ("infinite"));
			infiniteJumpSpriteHolder.transform.SetParent (transform);
			infiniteJumpSpriteHolder.transform.position = new Vector3 (transform.position.x + 0.1f, transform.position.y + 0.7f, transform.position.z);
			infiniteJumpSpriteHolder.transform.localScale = Vector3.one * powerupImageScale;

		} else {
			infiniteJumpSpriteHolder.GetComponent<SpriteRenderer> ().color = Vector4.one;

			infiniteJumpSpriteHolder.transform.localScale = Vector3.one * powerupImageScale;
			infiniteJumpSpriteHolder.SetActive (true);
		}
		StartCoroutine (AnimatePowerUps (infiniteJumpSpriteHolder.GetComponent<SpriteRenderer> ()));
	}


	private void DisableInfiniteJumpSprite ()
	{
		if (infiniteJumpSpriteHolder != null) {
			infiniteJumpSpriteHolder.GetComponent<SpriteRenderer> ().color = Vector4.one;
			infiniteJumpSpriteHolder.transform.localScale = Vector3.one * powerupImageScale;
			infiniteJumpSpriteHolder.SetActive (false);
		}
	}



	private void InfiniteJumpAction ()
	{
		rigidbody.velocity = new Vector2 (rigidbody.velocity.x, jumpSpeed);
	}

	/// <summary>
	/// Each tap flips the facing and the sprite and launches diagonally at 1.2 times jumpSpeed.
	/// With the defaults this is (5, 6) facing right or (-5, 6) facing left.
	/// </summary>
	private void WallJumpingMode ()
	{
		isFacingRight = !isFacingRight;
		if (isFacingRight) {
			playerSprite.flipX = false;
			rigidbody.velocity = new Vector2 (runSpeed, jumpSpeed * 1.2f);
		} else if (!isFacingRight) {
			playerSprite.flipX = true;
			rigidbody.velocity = new Vector2 (-runSpeed, jumpSpeed * 1.2f);
		}
	}


	private void InitialAwakeGetter ()
	{
		currentScene = GetBuildIndex ();

		// timeScale is global and DeathSlowMoEffect lowers it, so every scene load starts at
		// normal speed.
		Time.timeScale = 1;
		mainCamera = Camera.main.gameObject;
		rigidbody = GetComponent<Rigidbody2D> ();

		playerAnimator = GetComponentInChildren<Animator> ();

		initialPosition = transform.position;
		initialGravity = rigidbody.gravityScale;

		// These lookups run only in level scenes, and each one expects its tagged or named object
		// to exist there.
		if (SceneManager.GetActiveScene ().buildIndex != 0) {
			gameoverUI = GameObject.FindGameObjectWithTag ("Game End Panel");
			// The root canvas is enabled here while Start deactivates the panel, so showing the
			// panel later only needs SetActive.
			gameoverUI.transform.root.gameObject.GetComponent<Canvas> ().enabled = true;

			scoreUpdater = GameObject.FindGameObjectWithTag ("live-score-updater").GetComponent<Text> ();
			finishPointObject = GameObject.FindGameObjectWithTag ("Finish");

			dustParticle = transform.Find ("dust particle").gameObject;

			dustParticleSystem = dustParticle.GetComponent<ParticleSystem> ();


			levelFinishParticle = GameObject.Find ("Level Complete Celebration Particle");
		}
	}


	private void InitialStartGetter ()
	{
		playerSprite = GetComponentInChildren<SpriteRenderer> ();

		if (currentScene != 0) {
			gameoverUI.SetActive (false);
			levelFinishParticle.SetActive (false);

			// A non-zero lastDeathPlaceX places a marker at the x of the last recorded death. A
			// value of 0 means no marker is placed.
			if (FindObjectOfType<SingletonGameManager> ().levelProgressInstance.levelProgressStorage [GetBuildIndex ()].lastDeathPlaceX != 0) {
				var marker = Instantiate (Resources.Load ("last death point")) as GameObject;
				marker.transform.position = new Vector3 (FindObjectOfType<SingletonGameManager> ().levelProgressInstance.levelProgressStorage [GetBuildIndex ()].lastDeathPlaceX, marker.transform.position.y, marker.transform.position.z);
			}
					

			AnalyticsLog ("Level Trial", "Attempted Level", "Level : " + currentScene, currentScene);
		}


		// sgm is set after the level block, which looks up the manager itself. Death sounds,
		// haptics, springs and the Finish trigger all read sgm.
		sgm = FindObjectOfType<SingletonGameManager> ();

		musicStatus = sgm.levelProgressInstance.currentMusicStatus;

		this.gameObject.AddComponent <AudioSource> ();
		sounds = GetComponent <AudioSource> ();
	}

	/// <summary>
	/// Gravity is restored before the guard, so any later death contact only restores gravity. The
	/// state check lets the death sequence run only once.
	/// </summary>
	private void PlayerDeathOnCollision ()
	{
		rigidbody.gravityScale = initialGravity;

		if (currentState != PlayerStates.PLAYER_DEATH) {
			NativeCalls ();
			currentState = PlayerStates.PLAYER_DEATH;
			// Turning every collider on this object into a trigger lets the body fall through the
			// level.
			TriggerAllCollidersAfterDeath ();
			StartCoroutine (ProcessSaveGameData ());
			// Knocks the body back and up at (-2, 10).
			rigidbody.velocity = new Vector3 (-2, 10, 0);
			dustParticle.SetActive (false);
			dustParticleSystem.Stop ();

			DisableParallexAfterDeath ();

			PlayDeathSound ();
			StartCoroutine (FindObjectOfType<AudioController> ().FadeAudio ());

			StartCoroutine (DeathSlowMoEffect (0.2f, 0.25f));

			// Invoke counts scaled time, so these delays stretch while DeathSlowMoEffect holds
			// timeScale at 0.5.
			Invoke ("SpawnAngel", 0.25f);
			Invoke ("EnableGameoverUI", 0.5f);
		}
	}

	private void PlayerDeathOnTrigger ()
	{
		rigidbody.gravityScale = initialGravity;

		if (currentState != PlayerStates.PLAYER_DEATH) {
			NativeCalls ();
			currentState = PlayerStates.PLAYER_DEATH;
			StartCoroutine (ProcessSaveGameData ());
			dustParticle.SetActive (false);
			dustParticleSystem.Stop ();
			TriggerAllCollidersAfterDeath ();
			DisableParallexAfterDeath ();

			PlayDeathSound ();
			StartCoroutine (FindObjectOfType<AudioController> ().FadeAudio ());

			StartCoroutine (DeathSlowMoEffect (0.2f, 0.25f));

			// The trigger death sets its velocity last and drops the body straight down at 10
			// instead of bouncing it.
			rigidbody.velocity = new Vector3 (0, -10, 0);
			Invoke ("SpawnAngel", 0.25f);
			Invoke ("EnableGameoverUI", 0.5f);
		}
	}


	private void PlayDeathSound ()
	{
		var musicStatus = sgm.levelProgressInstance.currentMusicStatus;
		if (musicStatus == MusicStatus.MUSIC_ON) {
			if (actionSFXs != null) {
				// The death clip is the last entry in actionSFXs, so the list needs at least one
				// clip whenever music is on.
				sounds.PlayOneShot (actionSFXs [actionSFXs.Count - 1], 1f);
			}
		}
	}

	private void NativeCalls ()
	{
		var vibrationStatus = sgm.levelProgressInstance.currentHapticStatus;
		if (vibrationStatus == HapticStatus.HAPTIC_ON) {
			Handheld.Vibrate ();
		}
	}


	private void SpawnAngel ()
	{
		// Spawns the Resources prefab at the player's position when death happens, 0.25 seconds
		// after the death starts.
		Instantiate (Resources.Load <GameObject> ("Dead Man"), gameObject.transform.position, Quaternion.identity);
	}


	private void TriggerAllCollidersAfterDeath ()
	{
		Collider2D[] colliderArray = GetComponents<Collider2D> ();
		foreach (Collider2D coll in colliderArray) {
			coll.isTrigger = true;
		}
	}


	private void DisableParallexAfterDeath ()
	{
		if (SceneManager.GetActiveScene ().buildIndex != 0) {
			// The parallax controller is found by object name and disabled, only in level scenes.
			GameObject.Find ("Parallex Controller").GetComponent <ParallexController> ().enabled = false;
		}
	}


	private void OnRegularSpring ()
	{
		var vibrationStatus = sgm.levelProgressInstance.currentHapticStatus;
		if (vibrationStatus == HapticStatus.HAPTIC_ON) {
			Handheld.Vibrate ();
		}
		rigidbody.velocity = Vector3.zero;
		currentState = PlayerStates.PLAYER_ON_SPRING;
		// Launches forward and up at (runSpeed, 2 × jumpSpeed), which is (5, 10) with the
		// defaults.
		rigidbody.velocity = new Vector2 (runSpeed, jumpSpeed * 2f);			
	}

	private void OnMenuSpring ()
	{
		rigidbody.velocity = Vector3.zero;
		currentState = PlayerStates.PLAYER_ON_SPRING;
		// The velocity was zeroed just before, so x reads 0 and the launch is straight up at 1.5 ×
		// jumpSpeed, which is 7.5 with the defaults.
		rigidbody.velocity = new Vector2 (rigidbody.velocity.x, jumpSpeed * 1.5f);
	}

	private void DisappearPlayerImages ()
	{
		// Covers every sprite renderer under the player, including active power-up icons.
		SpriteRenderer[] playerSpriteObjects = gameObject.GetComponentsInChildren<SpriteRenderer> ();

		foreach (SpriteRenderer sprite in playerSpriteObjects) {
			sprite.enabled = false;
		}
	}


	private void CollisionEnterOnGround ()
	{
		isGrounded = true;
		canDoubleJump = false;

		// Landing ends any special mode, such as spring, zigzag, infinite jump or wall jump, and
		// returns to running. The exception is the pre-start state, which only
		// GameStartForCharacter leaves. Gravity is restored because zigzag and portal travel set
		// it to 0.
		if (currentState != PlayerStates.BEFORE_GAME_START) {
			currentState = PlayerStates.GAME_START_PLAYER_RUNNING;
			rigidbody.gravityScale = initialGravity;

			zigzagUp = true;
		}
	}

	private void UpdateCompletionPercentage ()
	{
		if (GetBuildIndex () != 0) {
			// Skipped while moving left, for example during the death knock-back at -2, so the
			// label does not count down.
			if (rigidbody.velocity.x >= 0) {
				scoreUpdater.text = CountPercentageCompletion ().ToString () + "%";
			}
		}
	}

	private void DisappearLevelFinishImages (GameObject finishingImageHolder)
	{
		SpriteRenderer[] levelFinishPlatformRenderers = finishingImageHolder.GetComponentsInChildren<SpriteRenderer> ();
		foreach (SpriteRenderer levelFinishStick in levelFinishPlatformRenderers) {
			levelFinishStick.enabled = false;
		}
	}





	private void SendGameDataToSave ()
	{
		LevelProgress.LevelProperties props = new LevelProgress.LevelProperties ();
		props.isUnlocked = true;

		SingletonGameManager gameManager = FindObjectOfType<SingletonGameManager> ();
		int buildIndex = GetBuildIndex ();

		int lastCompletedAmount = gameManager.levelProgressInstance.levelProgressStorage [buildIndex].completeAmount;
		int currentCompleteAmount = CountPercentageCompletion ();

		if (gameManager.levelProgressInstance.levelProgressStorage [buildIndex].completeAmount <= currentCompleteAmount) {
			props.completeAmount = currentCompleteAmount;
			gameManager.hasAchievedMore = true;
		} else {
			props.completeAmount = lastCompletedAmount;
		}

		props.totalAttempts = gameManager.levelProgressInstance.levelProgressStorage [buildIndex].totalAttempts + 1;


		props.lastDeathPlaceX = transform.position.x;

		gameManager.SaveGameData (buildIndex, props);
	}

	private static int GetBuildIndex ()
	{
		return SceneManager.GetActiveScene ().buildIndex;
	}


	private void RestartGame ()
	{
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Levels are grouped into worlds of three build indices: 1–3, 4–6 and so on up to 16–18. If
	/// all three levels of the current world are at 100, it submits that world's achievement and
	/// sets the panel filler to 0, 0.16, 0.32, 0.48, 0.64 or 0.8. It then counts levels 1 to 18,
	/// and if all 18 are complete it submits the all-worlds achievement. Storage keys 1 to 18 must
	/// exist.
	/// </summary>
	private void AchievementUnlockChecker ()
	{
		int buildIndex = GetBuildIndex ();

		SingletonGameManager gameManager = FindObjectOfType<SingletonGameManager> ();

		LevelProgress levelProgress = gameManager.levelProgressInstance;

		int wholeGameCompleteCount = 0;

		GameEndPanel gameEndPanel = FindObjectOfType<GameEndPanel> ();

		if (buildIndex >= 1 && buildIndex <= 3) {
			if (levelProgress.levelProgressStorage [1].completeAmount >= 100f) {
				if (levelProgress.levelProgressStorage [2].completeAmount >= 100f) {
					if (levelProgress.levelProgressStorage [3].completeAmount >= 100f) {
						gameManager.SubmitAchievements (GPGSIds.achievement_world_1_completed);
						gameEndPanel.UpdateWorldCompletionFiller (0f);

						for (int i = 1; i <= 18; i++) {
							if (levelProgress.levelProgressStorage [i].completeAmount >= 100f) {
								wholeGameCompleteCount++;
							}
						}

						if (wholeGameCompleteCount == 18) {
							gameManager.SubmitAchievements (GPGSIds.achievement_all_world_completed);
							gameManager.levelProgressInstance.allLevelCompleted = true;
							gameEndPanel.UpdateWorldCompletionFiller (0.8f);
						}

					}
				}
			}
		} else if (buildIndex >= 4 && buildIndex <= 6) {
			if (levelProgress.levelProgressStorage [4].completeAmount >= 100f) {
				if (levelProgress.levelProgressStorage [5].completeAmount >= 100f) {
					if (levelProgress.levelProgressStorage [6].completeAmount >= 100f) {
						gameManager.SubmitAchievements (GPGSIds.achievement_world_2_completed);
						gameEndPanel.UpdateWorldCompletionFiller (0.16f);

						for (int i = 1; i <= 18; i++) {
							if (levelProgress.levelProgressStorage [i].completeAmount >= 100f) {
								wholeGameCompleteCount++;
							}
						}

						if (wholeGameCompleteCount == 18) {
							gameManager.SubmitAchievements (GPGSIds.achievement_all_world_completed);
							gameManager.levelProgressInstance.allLevelCompleted = true;
							gameEndPanel.UpdateWorldCompletionFiller (0.8f);
						}

					}
				}
			}
		} else if (buildIndex >= 7 && buildIndex <= 9) {
			if (levelProgress.levelProgressStorage [7].completeAmount >= 100f) {
				if (levelProgress.levelProgressStorage [8].completeAmount >= 100f) {
					if (levelProgress.levelProgressStorage [9].completeAmount >= 100f) {
						gameManager.SubmitAchievements (GPGSIds.achievement_world_3_completed);
						gameEndPanel.UpdateWorldCompletionFiller (0.32f);

						for (int i = 1; i <= 18; i++) {
							if (levelProgress.levelProgressStorage [i].completeAmount >= 100f) {
								wholeGameCompleteCount++;
							}
						}

						if (wholeGameCompleteCount == 18) {
							gameManager.SubmitAchievements (GPGSIds.achievement_all_world_completed);
							gameManager.levelProgressInstance.allLevelCompleted = true;
							gameEndPanel.UpdateWorldCompletionFiller (0.8f);
						}

					}
				}
			}
		} else if (buildIndex >= 10 && buildIndex <= 12) {
			if (levelProgress.levelProgressStorage [10].completeAmount >= 100f) {
				if (levelProgress.levelProgressStorage [11].completeAmount >= 100f) {
					if (levelProgress.levelProgressStorage [12].completeAmount >= 100f) {
						gameManager.SubmitAchievements (GPGSIds.achievement_world_4_completed);
						gameEndPanel.UpdateWorldCompletionFiller (0.48f);

						for (int i = 1; i <= 18; i++) {
							if (levelProgress.levelProgressStorage [i].completeAmount >= 100f) {
								wholeGameCompleteCount++;
							}
						}

						if (wholeGameCompleteCount == 18) {
							gameManager.SubmitAchievements (GPGSIds.achievement_all_world_completed);
							gameManager.levelProgressInstance.allLevelCompleted = true;
							gameEndPanel.UpdateWorldCompletionFiller (0.8f);
						}

					}
				}
			}
		} else if (buildIndex >= 13 && buildIndex <= 15) {
			if (levelProgress.levelProgressStorage [13].completeAmount >= 100f) {
				if (levelProgress.levelProgressStorage [14].completeAmount >= 100f) {
					if (levelProgress.levelProgressStorage [15].completeAmount >= 100f) {
						gameManager.SubmitAchievements (GPGSIds.achievement_world_5_completed);
						gameEndPanel.UpdateWorldCompletionFiller (0.64f);

						for (int i = 1; i <= 18; i++) {
							if (levelProgress.levelProgressStorage [i].completeAmount >= 100f) {
								wholeGameCompleteCount++;
							}
						}

						if (wholeGameCompleteCount == 18) {
							gameManager.SubmitAchievements (GPGSIds.achievement_all_world_completed);
							gameManager.levelProgressInstance.allLevelCompleted = true;
							gameEndPanel.UpdateWorldCompletionFiller (0.8f);
						}

					}
				}
			}
		} else if (buildIndex >= 16 && buildIndex <= 18) {
			if (levelProgress.levelProgressStorage [16].completeAmount >= 100f) {
				if (levelProgress.levelProgressStorage [17].completeAmount >= 100f) {
					if (levelProgress.levelProgressStorage [18].completeAmount >= 100f) {
						gameManager.SubmitAchievements (GPGSIds.achievement_world_6_completed);
						gameEndPanel.UpdateWorldCompletionFiller (0.8f);

						for (int i = 1; i <= 18; i++) {
							if (levelProgress.levelProgressStorage [i].completeAmount >= 100f) {
								wholeGameCompleteCount++;
							}
						}

						if (wholeGameCompleteCount == 18) {
							gameManager.SubmitAchievements (GPGSIds.achievement_all_world_completed);
							gameManager.levelProgressInstance.allLevelCompleted = true;
							gameEndPanel.UpdateWorldCompletionFiller (0.8f);
						}

					}
				}
			}
		}
	}

	/// <summary>
	/// Resets the icon to its base scale and full opacity, then waits 0.25 seconds. If blinking
	/// applies, it grows the scale by 0.001 and lowers alpha by 0.025 every 0.01 seconds. Starting
	/// from 0.025, this takes about 26 steps to pass 0.05, leaving alpha near 0.35. It then toggles
	/// the renderer and restarts, so visible cycles alternate with hidden ones.
	/// </summary>
	private IEnumerator AnimatePowerUps (SpriteRenderer sprite)
	{
		sprite.gameObject.transform.localScale = Vector3.one * powerupImageScale;
		sprite.color = new Vector4 (1, 1, 1, 1);


		yield return new WaitForSeconds (0.25f);


		if (doBlink) {
			// The restart chain stops at the first check after the state has left both power-up
			// states.
			if (currentState == PlayerStates.PLAYER_AS_ZIGZAG || currentState == PlayerStates.PLAYER_AS_INFINITE_JUMP) {
				while (sprite.gameObject.transform.localScale.x <= 0.05f) {
					sprite.gameObject.transform.localScale = new Vector3 (sprite.gameObject.transform.localScale.x + 0.001f, 
						sprite.gameObject.transform.localScale.y + 0.001f, 
						sprite.gameObject.transform.localScale.z + 0.001f
					);
					sprite.color = new Vector4 (1, 1, 1, sprite.color.a - 0.025f);
					yield return new WaitForSeconds (0.01f);
				}
				sprite.enabled = !sprite.enabled;
				StartCoroutine (AnimatePowerUps (sprite));
				yield break;
			}
		}
		StopCoroutine ("AnimatePowerUps");
	}

	private IEnumerator OnPortalEnterAction (Collider2D collision)
	{
		// With gravity off and OnPortalMode zeroing the velocity, the player shrinks in two
		// 0.1-second steps, teleports to the portal's exit and grows back. The scale values are
		// absolute, so the player's normal scale is treated as 1.
		rigidbody.gravityScale = 0;
		transform.localScale = new Vector3 (0.5f, 0.5f, transform.localScale.z);
		yield return new WaitForSeconds (0.1f);
		transform.localScale = new Vector3 (0.2f, 0.2f, transform.localScale.z);
		yield return new WaitForSeconds (0.1f);
		transform.position = collision.gameObject.GetComponent <PortalController> ().OutPosition ();
		yield return new WaitForSeconds (0.1f);
		transform.localScale = new Vector3 (0.5f, 0.5f, transform.localScale.z);
		yield return new WaitForSeconds (0.1f);
		transform.localScale = new Vector3 (1, 1, transform.localScale.z);
		yield return new WaitForSeconds (0.1f);

		// After about 0.5 scaled seconds, gravity and the running state return and the camera goes
		// back to game mode.
		rigidbody.gravityScale = initialGravity;
		currentState = PlayerStates.GAME_START_PLAYER_RUNNING;

		//Camera on Game Mode
		if (GetBuildIndex () != 0) {
			mainCamera.GetComponent <CameraController> ().currentCameraState = CameraController.CameraStates.MOVING_ON_GAME;
		}
		yield return 0;
	}


	/// <summary>
	/// Lowers timeScale to 0.5 and zooms in by shakeIntensity for about one frame, then zooms back
	/// out. It waits slowMoDuration in scaled seconds, so 0.25 lasts about 0.5 real seconds.
	/// Finally it restores the saved timeScale and stops the shake.
	/// </summary>
	private IEnumerator DeathSlowMoEffect (float shakeIntensity, float slowMoDuration)
	{

		var currentTimeScale = Time.timeScale;

		mainCamera.GetComponent <CameraController> ().EnableCameraDeathShake ();

		//Set Low Time Scale
		Time.timeScale = 0.5f;
		mainCamera.GetComponent <Camera> ().orthographicSize -= shakeIntensity;
		yield return new WaitForSeconds (Time.deltaTime);
		mainCamera.GetComponent <Camera> ().orthographicSize += shakeIntensity;
		yield return new WaitForSeconds (slowMoDuration);
		Time.timeScale = currentTimeScale;
		mainCamera.GetComponent <CameraController> ().DisableCameraShake ();
	}

	private IEnumerator JumpEffect (float shakeIntensity)
	{
		mainCamera.GetComponent <Camera> ().orthographicSize -= shakeIntensity;
		yield return new WaitForSeconds (Time.deltaTime);
		mainCamera.GetComponent <Camera> ().orthographicSize += shakeIntensity;
		yield return new WaitForSeconds (Time.deltaTime);
	}


	/// <summary>
	/// Builds a new record and keeps the higher of the stored and current completion. For example,
	/// stored 40 and now 55 saves 55 and sets hasAchievedMore, while stored 80 and now 55 keeps 80.
	/// An equal value also sets the flag. Attempts go up by one, and the current x is saved as
	/// lastDeathPlaceX, on a finish as well as on a death. The work is spread over end-of-frame
	/// waits.
	/// </summary>
	private IEnumerator ProcessSaveGameData ()
	{
		LevelProgress.LevelProperties props = new LevelProgress.LevelProperties ();
		props.isUnlocked = true;

		SingletonGameManager gameManager = FindObjectOfType<SingletonGameManager> ();
		int buildIndex = GetBuildIndex ();

		int lastCompletedAmount = gameManager.levelProgressInstance.levelProgressStorage [buildIndex].completeAmount;
		// Read before the first yield, which happens in the same frame as StartCoroutine. The
		// finish flag must already be set at this point.
		int currentCompleteAmount = CountPercentageCompletion ();

		yield return new WaitForEndOfFrame ();

		if (gameManager.levelProgressInstance.levelProgressStorage [buildIndex].completeAmount <= currentCompleteAmount) {
			props.completeAmount = currentCompleteAmount;
			gameManager.hasAchievedMore = true;
		} else {
			props.completeAmount = lastCompletedAmount;
		}

		yield return new WaitForEndOfFrame ();

		props.totalAttempts = gameManager.levelProgressInstance.levelProgressStorage [buildIndex].totalAttempts + 1;

		yield return new WaitForEndOfFrame ();

		props.lastDeathPlaceX = transform.position.x;

		yield return new WaitForEndOfFrame ();

		gameManager.SaveGameData (buildIndex, props);

		yield return new WaitForEndOfFrame ();

		yield return new WaitForEndOfFrame ();

		// Runs after the save. Any exception from the achievement check is logged and does not
		// stop the coroutine.
		try {
			AchievementUnlockChecker ();
		} catch (System.Exception e) {
			Debug.Log ("Achievement Unlocker Issue : " + e.Message);
		}
			
		yield return new WaitForEndOfFrame ();
	}


	/// <summary>
	/// Forwards the event to the analytics manager's singleton instance.
	/// </summary>
	public void AnalyticsLog (string category, string action, string label, long value)
	{
		GoogleAnalyticsManager.instance.googleAnalytics.LogEvent (category, action, label, value);
	}


	/// <summary>
	/// The only way out of BEFORE_GAME_START, because landing keeps that state.
	/// </summary>
	public void GameStartForCharacter ()
	{
		currentState = PlayerStates.GAME_START_PLAYER_RUNNING;
	}

	/// <summary>
	/// Divides the player's x by the finish x, multiplies by 100 and rounds up. For example, x 12.3
	/// with the finish at 50 gives 24.6, which becomes 25. The result stays at 99 until the level
	/// is finished, is 0 when negative, and is 100 once isLevelComplete is set. It needs
	/// finishPointObject, which is found only in level scenes.
	/// </summary>
	public int CountPercentageCompletion ()
	{
		float finishXPosition = finishPointObject.transform.position.x;
		int percentage = Mathf.CeilToInt ((transform.position.x / finishXPosition) * 100);

		if (percentage >= 99 && !isLevelComplete) {
			return 99;
		}

		if (percentage < 0) {
			return 0;
		}

		if (isLevelComplete) {
			return 100;
		}

		return percentage;
	}

	public void EnableGameoverUI ()
	{
		// Stops the body in place, so the panel appears over a still player.
		rigidbody.gravityScale = 0;
		rigidbody.velocity = Vector3.zero;

		if (GetBuildIndex () != 0) {
			scoreUpdater.gameObject.SetActive (false);
			gameoverUI.SetActive (true);


			LevelProgress.LevelProperties props = FindObjectOfType <SingletonGameManager> ().levelProgressInstance.levelProgressStorage [GetBuildIndex ()];
			// Shows the attempt count currently held in storage for this level.
			gameoverUI.transform.Find ("Image Attempts/Text Attempts").gameObject.GetComponent <Text> ().text = props.totalAttempts.ToString ();




			int completeLevelAmt = CountPercentageCompletion ();

			// Adds one unless the result is 100. A result of 42 shows as 43%, and a capped 99
			// shows as 100%.
			if (CountPercentageCompletion () != 100) {
				completeLevelAmt++;
			}
			gameoverUI.transform.Find ("Image Completion/Text Completion").gameObject.GetComponent <Text> ().text = (completeLevelAmt).ToString () + "%";


			// On death, it hides the player's sprites and disables the next-level button and the
			// stars. On a finish, it shows the star rating instead.
			if (currentState == PlayerStates.PLAYER_DEATH) {
				DisappearPlayerImages ();
				gameoverUI.GetComponent <GameEndPanel> ().DisableNextLevelButton ();
				gameoverUI.GetComponent <GameEndPanel> ().DisableStarUI ();
			}

			if (currentState == PlayerStates.LEVEL_FINISH) {
				FindObjectOfType<StarRatingController> ().ShowStarRate ();
			}
		}
	}

	public void ResetGame ()
	{
		GetComponent <Collider2D> ().isTrigger = false;



		// The scene loads on the next frame, so the panel is still hidden during this call.
		SceneManager.LoadScene (GetBuildIndex ());
		gameoverUI.SetActive (false);
	}


	public static void ClearConsole ()
	{
		// Gets the editor's console log entries through reflection and calls their static Clear
		// method. The type it uses lives in UnityEditor.dll.
		var type = System.Type.GetType ("UnityEditorInternal.LogEntries,UnityEditor.dll");
		var method = type.GetMethod ("Clear", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
		method.Invoke (null, null);
	}








}
