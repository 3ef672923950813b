/*
 * Drives the runner on each physics step. FixedUpdate first ticks power-up timers and level
 * sounds, then either follows a spline (NaviRun) or steers a CharacterController (NormalRun), then
 * clears the gesture and updates the camera. Input arrives through SetGestureId as a one-step
 * gesture that the turn, jump and slide steps consume, while tilt and the horizontal axis give
 * sideways shift. calcMotion converts forward progress into distance and score and kills a stalled
 * player. Death spawns a ragdoll and asks for a revive, ending in Revive or checkMission. SetModel
 * must run before play, since it assigns modelControl and calls Init.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour
{
	public enum LeanWall
	{
		none,
		left,
		right,
	}

	public enum TurnType
	{
		none,
		left,
		right,
		both,
		turned
	}

	private CharacterController controller;
	public static Player self;
	public PlayerState m_playerState;
	public float m_shiftSpeed = 400;
	public float m_rotationSpeed = 10;
	/// <summary>
	/// Base forward speed: NormalRun multiplies it by playTime while running and uses 40% of it
	/// while idle.
	/// </summary>
	public float m_moveSpeed = 15;

	public float jumpSpeed = 1000;

	public float accelerationLastTime;
	public float magnetLastTime;
	public float invincibleLastTime;
	/// <summary>
	/// Speed multiplier that grows by 0.002 per second of running and is clamped to 1..2, so it
	/// needs about 500 seconds to reach 2. It also scales the score earned from coins.
	/// </summary>
	public float playTime = 1;
	public float m_accelerationSpeed;
	public float downLastTime;
	public bool canHit;
	public bool canRun;

	/// <summary>
	/// Jump input buffer: an up gesture sets it to 0.1, so a jump still fires if the controller
	/// lands within that window.
	/// </summary>
	private float doingJumpTime;
	public bool doingJump;

	private float jumpTime;

	public float normalLookHeight;

	public Transform m_headTransform;

	private Vector3 m_forwardDirection;

	private Vector3 moveDirection = Vector3.forward;

	public Transform m_curRoad;

	private int turnDirection;

	private bool canTurn;

	private TurnType turnType;

	private float turnDelayTime;

	/// <summary>
	/// With jumpSpeed 1000, the normal-run vertical speed 1000 − 500·t reaches zero at t = 2.
	/// </summary>
	public float jumpGravity = -500;

	private Transform turnTrans;
	private Vector3 motion;

	private Transform tr;

	public Transform[] rolesTrans;

	public GameObject invincibleObj;

	public GameObject magnetObj;

	private Transform curRoleTrans;

	public Transform startRoad;

	private Transform reviveTrans;
	private Gesture m_gestureId;
	private ModelControl modelControl;
	private Quaternion m_targetRot;

	private Vector3 initLocation;
	private Quaternion initRotation;

	public Vector3 deathForce;

	public PlayerAttribute attribute;

	public int curLevel;

	public AudioSource fireSound;
	public AudioSource waterSound;

	public AudioSource backgroundSound;

	public LeanWall leanWall;

	#region navigation
	public bool autoNavigation = false;
	public SplineController naviSpline;
	/// <summary>
	/// Sideways offset from the spline along tr.right, clamped to ±naviMaxShift.
	/// </summary>
	private float naviShift;
	private float naviMaxShift;
	private float naviTime;
	public float naviAcceleration;
	public Vector3 naviPos;
	private Vector3 naviPrePos;

	private Vector3 naviNextPos;
	public bool naviCanJump;
	float naviJumpHeight;
	public Vector3 naviLookPoint;

	#endregion
	private void Awake()
	{
		self = this;
		controller = GetComponent<CharacterController>();
		tr = transform;
		attribute = new PlayerAttribute();
		initLocation = tr.position;
		initRotation = tr.rotation;
		m_targetRot = tr.rotation;
	}
	
	
	void FixedUpdate () 
	{
		// While paused, dead or time-stopped, timers and sounds still tick and the camera still
		// follows, but nothing moves and any gesture is dropped.
		if(m_playerState == PlayerState.pause || m_playerState == PlayerState.dead || Time.timeScale == 0)
		{
			m_gestureId = Gesture.none;
			smoothfollow.self.UpdateFollow();
			applyState();
			return;
		}
		applyState();
		if(autoNavigation)
		{
			NaviRun();
			calcMotion();
		}
		else
		{
			NormalRun();
		}
		// Clearing here makes each gesture last one physics step, and a gesture no step consumed
		// is thrown away.
		m_gestureId = Gesture.none;
		smoothfollow.self.UpdateFollow();
	}

	void NaviRun()
	{
		// Spline time advances with playTime, so the same gradual speed-up as NormalRun applies
		// along the path.
		naviTime += Time.deltaTime*playTime*naviAcceleration;
		playTime += Time.deltaTime*0.002f;
		playTime = Mathf.Clamp(playTime,1,2);
		naviPos = naviSpline.getPointAtTime(naviTime);
		// The heading only updates when the point actually moved, so a stalled spline keeps the
		// last direction instead of a zero vector.
		if(naviPos != naviPrePos)
		{
			m_forwardDirection = naviPos - naviPrePos;
		}
		tr.position = naviPos;


		RaycastHit hit;
		// Casts down from 10 units above to tilt the runner to the surface normal, and trigger
		// colliders are ignored.
		Ray ray = new Ray(tr.position + tr.up*10,-tr.up);
		if(Physics.Raycast(ray,out hit,50) && !hit.collider.isTrigger)
		{
			m_targetRot = Quaternion.LookRotation(m_forwardDirection,hit.normal);
		}

		tr.rotation = Quaternion.Lerp(tr.rotation,m_targetRot,m_rotationSpeed*Time.deltaTime);
		
		naviShift += Mathf.Clamp(Input.acceleration.x,-0.2f,0.2f)*m_shiftSpeed*Time.deltaTime;
		naviShift += Mathf.Clamp(Input.GetAxis("Horizontal"),-0.2f,0.2f)*m_shiftSpeed*Time.deltaTime;
		naviShift = Mathf.Clamp(naviShift,-naviMaxShift,naviMaxShift);
		// Shift and jump are added after the spline point is written, so they never feed into
		// naviPrePos or the heading.
		tr.position += tr.right*naviShift;

		/////////////////////////////////////jump/////////////
		ApplyNaviJump();
		applyDown();
		tr.position += tr.up*naviJumpHeight;
		applyAnimation();
		naviPrePos = naviPos;
		naviLookPoint = naviPos;
	}

	public void EnterNavi(bool _autoNavi,SplineController _spline,float _maxShift)
	{
		autoNavigation = _autoNavi;
		if(!_autoNavi)
		{
			return;
		}
		naviSpline = _spline;
		naviMaxShift = _maxShift;
		NaviReset();
	}

	void NaviReset()
	{
		naviCanJump = true;
		naviTime = 0;
		
		naviAcceleration = 0.95f;
		naviPrePos = naviSpline.getPointAtTime(naviTime);
		// Keeps the current sideways offset when entering a spline, so the player does not snap to
		// its center line.
		naviShift = Vector3.Dot(tr.position - naviPrePos,tr.right);
		if(!doingJump)
		{
			naviJumpHeight = 0;
		}
	}

	void ApplyNaviJump()
	{
		if(m_gestureId == Gesture.up && !doingJump && naviCanJump)
		{
			doingJump = true;
			jumpTime = 0;
			downLastTime = -1;
			modelControl.StopPlay();
			modelControl.JumpSound();
		}
		if(doingJump)
		{
			jumpTime += Time.deltaTime;
			// Closed-form height v·t + ½·g·t², e.g. 1000·1 − 250·1 = 750 after one second, back to
			// 0 at t = 4.
			naviJumpHeight = jumpSpeed*jumpTime + 0.5f*jumpGravity*Mathf.Pow(jumpTime,2);
		}
		// Height falling to zero ends the jump, and clearing naviCanJump cancels a jump already
		// under way.
		if(naviJumpHeight <= 0 || !naviCanJump)
		{
			naviJumpHeight = 0;
			doingJump = false;
		}
	}

	void NormalRun()
	{
		if(m_playerState == PlayerState.idle)
		{
			moveDirection.z = m_moveSpeed*0.4f;
		}
		else//normal
		{
			if(accelerationLastTime > 0)
			{
				moveDirection.z = m_accelerationSpeed;
			}
			else
			{
				moveDirection.z = m_moveSpeed*playTime;
				
				// Level 3 adds a flat 20 on top of the scaled speed.
				if(curLevel == 3)
				{
					moveDirection.z += 20;
				}
				playTime += Time.deltaTime*0.002f;
				playTime = Mathf.Clamp(playTime,1,2);
			}
		}
		if(controller.isGrounded)
		{
			doingJump = false;
			normalLookHeight = m_headTransform.position.y;
			moveDirection.y = 0;
			// The player only rotates toward m_forwardDirection while grounded, so a turn made in
			// the air finishes after landing.
			m_targetRot = Quaternion.LookRotation(m_forwardDirection,Vector3.up);
			tr.rotation = Quaternion.Lerp(tr.rotation,m_targetRot,m_rotationSpeed*Time.deltaTime);
		}
		applyTurn();
		applyJump();

		applyShift();

		applyDown();
		applyAnimation();
		// moveDirection is local, so TransformDirection maps z to the facing and x to sideways
		// before scaling by the step time.
		motion = tr.TransformDirection(moveDirection)*Time.deltaTime;
		if(canRun)
		{
			// calcMotion measures the displacement since the previous step, before this step's
			// Move is applied.
			calcMotion();
			CollisionFlags flag = controller.Move(motion);
			leanWall = LeanWall.none;
			if((flag & CollisionFlags.CollidedSides) != 0)
			{
				// A side hit is credited to the side x was pushing toward, and applyShift uses
				// that to stop pressing into the wall.
				leanWall = moveDirection.x > 0 ? LeanWall.right : LeanWall.left;
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("turn box"))
		{
			// Only the exact names turn_both and turn_left are special; any other turn box counts
			// as a right turn.
			if(other.name.Equals("turn_both"))
			{
				turnType = TurnType.both;
			}
			else if(other.name.Equals("turn_left"))
			{
				turnType = TurnType.left;
			}
			else
			{
				turnType = TurnType.right;
			}
			turnTrans = other.transform;
		}
		else if(other.CompareTag("end"))
		{
			// The first child, if any, marks where Revive will place the player.
			if(other.transform.GetChildCount() > 0)
			{
				reviveTrans = other.transform.GetChild(0);
			}
			else
			{
				reviveTrans = other.transform;
			}
			// Only end triggers with names longer than three characters notify MapManager.
			if(other.name.Length > 3)
			{
				MapManager.self.TriggerEnd(other.gameObject);
			}
		}
	}
	

	
	private void applyState()
	{
		// Timers keep counting down below zero, and any value at or below 0 counts as inactive.
		magnetLastTime -= Time.deltaTime;
		accelerationLastTime -= Time.deltaTime;
		invincibleLastTime -= Time.deltaTime;
		invincibleObj.SetActive(invincibleLastTime > 0);
		magnetObj.SetActive(magnetLastTime > 0);

		switch(curLevel)
		{
		case 1:
			if(!waterSound.isPlaying)
			{
				waterSound.Play();
			}
			break;

		case 3:
			if(!fireSound.isPlaying)
			{
				fireSound.Play();
			}
			break;

		}


		// Background music waits until the camera's start sound has finished.
		if(smoothfollow.self.startSound.isPlaying)
		{
			return;
		}
		if(!backgroundSound.isPlaying)
		{
			backgroundSound.Play();
		}
		
	}

	
	private void applyShift()
	{
		// Each input is clamped to ±0.2 before scaling, so sideways speed peaks at
		// 0.4·m_shiftSpeed, e.g. 160 with the default 400.
		moveDirection.x = Mathf.Clamp(Input.acceleration.x,-0.2f,0.2f)*(m_shiftSpeed);
		moveDirection.x += Mathf.Clamp(Input.GetAxis("Horizontal"),-0.2f,0.2f)*(m_shiftSpeed);
		switch(leanWall)
		{
		case LeanWall.left:
			// Against a left wall x is forced to at least 1, and against a right wall any positive
			// x becomes -1.
			moveDirection.x = Mathf.Clamp(moveDirection.x,1,m_shiftSpeed);
			break;
		case LeanWall.right:
			moveDirection.x = moveDirection.x > 0 ? -1:moveDirection.x;
			break;
		}
	}

	private void applyJump()
	{
		if(m_gestureId == Gesture.up)
		{
			doingJumpTime = 0.1f;
		}
		// A down gesture during a jump is dropped, so applyDown cannot start a slide in the air.
		if(m_gestureId == Gesture.down && doingJump)
		{
			m_gestureId = Gesture.none;
		}
		if(controller.isGrounded && doingJumpTime > 0)
		{
			moveDirection.y = jumpSpeed ;
			m_gestureId = Gesture.none;
			doingJumpTime = -1;
			jumpTime = 0;
			doingJump = true;
			modelControl.StopPlay();
			modelControl.JumpSound();
			downLastTime = -1;
		}
		if(doingJumpTime > 0)
		{
			doingJumpTime -= Time.deltaTime;
		}
		if(doingJump)
		{
			jumpTime += Time.deltaTime;
			// Velocity is recomputed from jumpTime rather than integrated, and doingJump is only
			// cleared when NormalRun finds the controller grounded.
			moveDirection.y = jumpSpeed + jumpGravity*jumpTime;
		}
		else if(!controller.isGrounded)
		{
			moveDirection.y += jumpGravity*Time.deltaTime;
		}
		else
		{
			moveDirection.y = 0;
		}

	}
	
	private void applyTurn()
	{
		if(m_gestureId == Gesture.left)
		{
			m_gestureId = Gesture.none;
			
			turnDirection = -1;
			// A turn gesture stays armed for 1 second, waiting for a turn box.
			turnDelayTime = 1;
		}
		else if(m_gestureId == Gesture.right)
		{
			m_gestureId = Gesture.none;
			
			turnDirection = 1;
			turnDelayTime = 1;
		}
		if(turnDelayTime > 0)
		{
			turnDelayTime -= Time.deltaTime;
		}
		else
		{
			turnDirection = 0;
		}
		if(turnDirection != 0 && turnType != TurnType.none)
		{
			// The turn waits until the box is no more than 10 units ahead along the current
			// heading.
			if(Vector3.Dot(turnTrans.position - tr.position,m_forwardDirection) > 10)
			{
				return;
			}
			// The new heading is the player's right or left axis, and NormalRun rotates toward it
			// gradually.
			SetForwardDirection(tr.right*turnDirection);
			turnDirection = 0;
			turnType = TurnType.none;
		}
	}
	
	#region normal Animation
	private void applyDown()
	{
		if(m_gestureId == Gesture.down && downLastTime < 0)
		{			
			m_gestureId = Gesture.none;
			// A slide lasts 1 second; during it applyAnimation leaves the clip alone, and a new
			// slide needs the timer below 0.
			downLastTime = 1;
			modelControl.playSlide();
		}
	}

	private void applyAnimation()
	{
		if(downLastTime > 0)
		{
			downLastTime -= Time.deltaTime;
			return;
		}
		if(doingJump)
		{
			modelControl.playJump();
		}
		else if(accelerationLastTime > 0)
		{
			modelControl.playSkate();
		}
		else
		{
			modelControl.playRun();
		}

	}
	#endregion
	
	private Vector3 preLocation;
	int cantMoveCount;
	private void calcMotion()
	{
		if(m_playerState != PlayerState.normal)
		{
			return;
		}
		Vector3 direction = tr.position - preLocation;
		preLocation = tr.position;
		// Only movement along the facing counts, so sideways or backward motion adds nothing.
		float motionDis = Vector3.Dot(tr.forward,direction);
		// With canHit set, a step that advances less than 0.1 counts as blocked, and three blocked
		// steps in a row call Dead(true).
		if(canHit && motionDis < 0.1f)
		{
			cantMoveCount ++;
			if(cantMoveCount >= 3)
			{
				Dead(true);
				cantMoveCount = 0;
			}
			return;
		}
		else
		{
			attribute.CurDistance += motionDis*Time.deltaTime;
			attribute.CurScore += motionDis*Time.deltaTime;
			cantMoveCount = 0;
		}
	}

	public void FallDead()
	{
		modelControl.FallSound();
	}

	
	public void OnHurt()
	{
		modelControl.HitWallSound();
		attribute.Armor--;
	}


	public void ChangeClothes(int index)
	{
		modelControl.ChangeClothes(index);
	}

	public void Dead(bool _isHitWall)
	{
		// Once dead, further calls are ignored, so ExecuteDeath starts only once.
		if(m_playerState == PlayerState.dead)
		{
			return;
		}
		if(_isHitWall)
		{
			modelControl.HitWallSound();
		}
		else
		{
			modelControl.FallSound();
		}
		m_playerState = PlayerState.dead;
		StartCoroutine(ExecuteDeath());
	}

	IEnumerator ExecuteDeath()
	{
		// Waits one frame before disabling the controller and spawning the ragdoll.
		yield return 1;
		controller.enabled = false;

		invincibleLastTime = -1;
		magnetLastTime = -1;

		modelControl.EnableRagdoll();

		yield return new WaitForSeconds(1);

		// The callback gets 1 to revive and -1 to do nothing; any other value, 999 included, ends
		// the run through checkMission and the fail panel.
		PaymentUtils.self.showPaymentTips(5,onReviveResult);
	}

	void onReviveResult(int result)
	{
		if(result == 999)
		{
			//dead
			checkMission();
			PanelManager.self.ShowFail();
		}
		else if(result == 1)
		{
			Revive();
		}
		else if(result == -1)
		{
			//cancel
		}
		else
		{
			checkMission();
			PanelManager.self.ShowFail();
		}
	}
	
	public void Revive()
	{
		controller.enabled = true;
		modelControl.DisableRagdoll();
		// Without a recorded end trigger the player returns to the start location.
		if(reviveTrans == null)
		{
			tr.position = initLocation;
			tr.rotation = initRotation;
		}
		else
		{
			tr.position = reviveTrans.position;
			tr.rotation = reviveTrans.rotation;
		}

		// Rebases spline time and offset on the new position, then grants 8 seconds of
		// invincibility.
		NaviReset();
		invincibleLastTime = 8;
       
		m_forwardDirection = tr.forward;
		RunningPanel.self.Revive();
	}

	public void checkMission()
	{
		// Every call adds the run's coins and distance to the totals again, so it should run once
		// per finished run.
		PersistValues.self.CryStal += attribute.CurCoin;
		if(PersistValues.self.MaxCoin < attribute.CurCoin)
		{
			PersistValues.self.MaxCoin = attribute.CurCoin;
		}

		if(PersistValues.self.MaxDistance < attribute.CurDistance)
		{
			PersistValues.self.MaxDistance = (int)attribute.CurDistance;
		}
		
		if(PersistValues.self.MaxScore < attribute.CurScore)
		{
			PersistValues.self.MaxScore = (int)attribute.CurScore;
		}

		PersistValues.self.PlayTime ++;
		PersistValues.self.TotalCoin += attribute.CurCoin;
		PersistValues.self.TotalDistance += (int)attribute.CurDistance;

		#region the distance achievement unlock

		// Totals are checked with >=, so each run re-sends every achievement already reached.
		if(PersistValues.self.TotalDistance >= 1000)
		{
			PanelManager.self.AchievementUnlock("30001christmas");
		}
		
		if(PersistValues.self.TotalDistance >= 10000)
		{
			PanelManager.self.AchievementUnlock("30002christmas");
		}
		
		if(PersistValues.self.TotalDistance >= 100000)
		{
			PanelManager.self.AchievementUnlock("30003christmas");
		}
		
		if(PersistValues.self.TotalDistance >= 1000000)
		{
			PanelManager.self.AchievementUnlock("30004christmas");
		}

		#endregion

		#region the coin achievement unlock

		if(PersistValues.self.TotalCoin >= 1000)
		{
			PanelManager.self.AchievementUnlock("30101christmas");
		}
		
		if(PersistValues.self.TotalCoin >= 5000)
		{
			PanelManager.self.AchievementUnlock("30102christmas");
		}
		
		if(PersistValues.self.TotalCoin >= 10000)
		{
			PanelManager.self.AchievementUnlock("30103christmas");
		}
		
		if(PersistValues.self.TotalCoin >= 100000)
		{
			PanelManager.self.AchievementUnlock("30104christmas");
		}

		#endregion

		PanelManager.self.ReportHighScore((int)attribute.CurScore);
		PanelManager.self.ReportRichList(PersistValues.self.TotalCoin);
	}
	
	public void SetGestureId(Gesture _gesture)
	{
		if(m_playerState == PlayerState.dead || m_playerState == PlayerState.pause)
		{
			return;
		}
		m_gestureId = _gesture;
	}
	
	public void SetForwardDirection(Vector3 forward)
	{
		m_forwardDirection = forward;
	}
	
	public Vector3 GetForwardDirection()
	{
		return m_forwardDirection;
	}


	public bool isOnGround()
	{
		return controller.isGrounded;
	}

	public void activeMagnetMode()
	{
		// Lasts 9 seconds plus a bonus indexed by the upgrade level of id 20002.
		magnetLastTime = 9 + UpgradeItem.magnetLastTime[UpgradeItem.GetLevelById("20002")];
	}
	
	public void activeInvincibleMode()
	{
		invincibleLastTime = 9 + UpgradeItem.invincibleLastTime[UpgradeItem.GetLevelById("20005")];
	}

	public void Restart()
	{
		Time.timeScale = 1;

		self.enabled = true;
		InitPlayerLocation();

		// Toggling startRoad off and on gives its components a fresh enable even if it was already
		// active.
		if(startRoad.gameObject.activeSelf)
		{
			startRoad.gameObject.SetActive(false);
		}
		startRoad.gameObject.SetActive(true);

		smoothfollow.self.Reset();
		Init();
	}

	public void Init()
	{
		canHit = false;
		autoNavigation = false;
		naviJumpHeight = 0;
		curLevel = 1;
		playTime = 1;
		accelerationLastTime = -1;
		magnetLastTime = -1;
		invincibleLastTime = -1;
		doingJumpTime = -1;
		downLastTime = -1;
		turnDirection = 0;
		turnType = TurnType.none;
		m_gestureId = Gesture.none;
		reviveTrans = null;
		invincibleObj.SetActive(false);
		magnetObj.SetActive(false);
		SetForwardDirection(tr.forward);
		turnDirection = 0;
		turnType = TurnType.none;
		// Init leaves the player paused, so FixedUpdate moves nothing until the state changes
		// elsewhere.
		m_playerState = PlayerState.pause;
		controller.enabled = true;
		modelControl.DisableRagdoll();
	}

	public void InitPlayerLocation()
	{
		tr.position = initLocation;
		tr.rotation = initRotation;
		preLocation = tr.position;
	}

	public void SetModel(int index)
	{
		if(curRoleTrans != null)
		{
			curRoleTrans.gameObject.SetActive(false);
		}
		curRoleTrans = rolesTrans[index];
		curRoleTrans.position = tr.position;
		curRoleTrans.rotation = tr.rotation;
		// Parenting the chosen model under the player makes it follow every move, and its
		// ModelControl becomes the target of all animation calls.
		curRoleTrans.parent = tr;
		modelControl = curRoleTrans.GetComponent<ModelControl>();
		curRoleTrans.gameObject.SetActive(true);
		Init();
	}

}
