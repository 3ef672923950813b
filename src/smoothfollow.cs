/*
 * Drives the chase camera. Before a run, it circles a spline and looks at wanderTarget while the
 * wander sound plays. StartRun switches it to follow mode, after which the public UpdateFollow
 * places it behind the player's head each time it is called (behind the guided look point while the
 * runner is guided). LateUpdate always eases fog,
 * background colour and far clip toward curAttribute, and SetCurAttribute picks that attribute per
 * stage. Position is written to positionTrans, while rotation is applied to this object's own
 * transform.
 */
using UnityEngine;

public class smoothfollow : MonoBehaviour {
    public static smoothfollow self;
    public CameraAttribute attribute1;
    public CameraAttribute attribute2;
    public CameraAttribute attribute3;
    public CameraAttribute attribute4;

    public CameraAttribute forestAttribute;

    public CameraAttribute curAttribute;

    public bool iflook;
    public SplineController pathController;
    public Transform wanderTarget;
    public float wanderSpeed=0.05f;
    bool isWander;
    float wanderTime;
    public AudioSource wanderSound;
    public AudioSource startSound;
    public Transform positionTrans;



    float curHeight;
    float curDistance;
    float curShift;
    float curFogStart;
    float curFogEnd;
    float curCameraFar;
    Color curFogColor;
    Color curBackgroundColor;
    public float fogSpeed;
    public float targetShift;





    float wantedHeight;

    float currentHeight;

    int curLevel;
    Vector3 lookPosition;
    public GameObject sky;

    Transform target;
    Transform tr;
    void Awake()
    {
        self = this;
        tr = transform;
    }
    // Use this for initialization
    void Start () {
        // The target is the player's head. Reset also needs MapManager.self, because it starts
        // road setup.
        target = Player.self.m_headTransform;
        Reset();
        pathController.Setup(false);
	}


    void LateUpdate()
    {
        if (isWander)
        {
            // wanderTime advances by wanderSpeed per second, and Repeat wraps it into [0,1). At
            // 0.05, that is one lap of the spline every 20 seconds.
            wanderTime += Time.deltaTime * wanderSpeed;
            positionTrans.position = pathController.getPoint(Mathf.Repeat(wanderTime, 1));
            // lookPosition tracks the target while wandering, so follow mode begins easing from
            // the player.
            lookPosition = target.position;
            tr.LookAt(wanderTarget);
            // The player's background music is stopped every frame while wandering.
            if (Player.self.backgroundSound.isPlaying)
                Player.self.backgroundSound.Stop();
            if (!wanderSound.isPlaying)
                wanderSound.Play();
        }

        // Lerping with deltaTime*fogSpeed closes a fixed fraction of the remaining gap each frame.
        // With fogSpeed 2 at 60 fps, that is 1/30 per frame. Once deltaTime*fogSpeed reaches 1,
        // the value snaps to the target.
        curFogStart = Mathf.Lerp(curFogStart, curAttribute.fogStart, Time.deltaTime * fogSpeed);
        curFogEnd = Mathf.Lerp(curFogEnd, curAttribute.fogEnd, Time.deltaTime * fogSpeed);
        curFogColor = Color.Lerp(curFogColor, curAttribute.fogColor, Time.deltaTime * fogSpeed);
        curBackgroundColor = Color.Lerp(curBackgroundColor, curAttribute.backgroudColor, Time.deltaTime * fogSpeed);
        // The far clip plane blends five times faster than fog and colour.
        curCameraFar = Mathf.Lerp(curCameraFar, curAttribute.cameraFarValue, Time.deltaTime * 5f*fogSpeed);
        RenderSettings.fogStartDistance = curFogStart;
        RenderSettings.fogEndDistance = curFogEnd;

        RenderSettings.fogColor = curFogColor;
        camera.backgroundColor = curBackgroundColor;
        camera.farClipPlane = curCameraFar;
    }

    public void UpdateFollow()
    {
        // Nothing moves until StartRun sets iflook.
        if (!iflook)
        {
            return;
        }
        curHeight = Mathf.Lerp(curHeight, curAttribute.height, Time.deltaTime*5f);
        curDistance = Mathf.Lerp(curDistance, curAttribute.distance, Time.deltaTime * 5f);
        curShift=Mathf.Lerp(curShift, targetShift, Time.deltaTime * 5f);

        if (Player.self.autoNavigation)
            NaviFollow();
        else
            NormalFollow();
    }

    void NormalFollow()
    {
        wantedHeight = target.position.y + curHeight;

        // Damp the height
        currentHeight = positionTrans.position.y;
        // The height is damped by heightDamping*deltaTime. At the default of 30 and 60 fps, t is
        // 0.5, so the camera closes half the gap each frame.
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, curAttribute.heightDamping * Time.deltaTime);

        // The camera goes curDistance behind the target and curShift to its right, and takes the
        // damped height for y. For a target at (0,2,0) facing +z, with distance 35, height 5 and
        // shift 0, it settles near (0,7,-35).
        Vector3 wantedPosition = (target.position);
        wantedPosition -= (target.forward * curDistance);
        wantedPosition += (target.right * curShift);
        wantedPosition = new Vector3(wantedPosition.x, currentHeight, wantedPosition.z);
        positionTrans.position = Vector3.Lerp(positionTrans.position, wantedPosition, Time.deltaTime*10);

        // Easing the look point makes rotation lag the target slightly rather than snap to it.
        lookPosition = Vector3.Lerp(lookPosition, target.position, Time.deltaTime * 10);
        tr.LookAt(lookPosition);
    }

    void NaviFollow()
    {
        

        // This mode aims at Player.self.naviLookPoint, and its height offset runs along target.up,
        // scaled by 5.
        Vector3 wantedPosition = (Player.self.naviLookPoint);
        wantedPosition -= (target.forward * curDistance);
        wantedPosition += (target.up * curHeight*5);
        wantedPosition += (target.right * curShift);
        positionTrans.position = Vector3.Lerp(positionTrans.position, wantedPosition, Time.deltaTime*5);

        lookPosition = (Player.self.naviLookPoint+target.up*curHeight);
        tr.LookAt(lookPosition);
    }


    /// <summary>
    /// Levels 1 to 3 hide the sky. Level 4 and any other value, which falls to forestAttribute,
    /// show it. Current values are not reset here, so the stage change blends in over the following
    /// frames.
    /// </summary>
    public void SetCurAttribute(int _level)
    {
        curLevel = _level; 
        Player.self.curLevel = curLevel;
        switch (_level)
        {
            case 1:
                curAttribute = attribute1;
                sky.SetActive(false);
                break;
            case 2:
                curAttribute = attribute2;
                sky.SetActive(false);
                break;
            case 3:
                curAttribute = attribute3;
                sky.SetActive(false);
                break;
            case 4:
                curAttribute = attribute4;
                sky.SetActive(true);
                break;
            default:
                curAttribute = forestAttribute;
                 sky.SetActive(true);
                break;
        }
        targetShift = 0f;
        Player.self.jumpSpeed = curAttribute.jumpSpeed;
    }

    /// <summary>
    /// SetCurAttribute(4) must come first, because the snapped values below are read from the
    /// curAttribute it selects. Snapping avoids blending from stale values. curShift is not reset.
    /// </summary>
    public void Reset()
    {
        iflook = false;
        isWander = true;
        wanderTime = 0;
        SetCurAttribute(4);
        curHeight = curAttribute.height;
        curDistance = curAttribute.distance;
        curFogStart = curAttribute.fogStart;
        curFogEnd = curAttribute.fogEnd;
        curFogColor = curAttribute.fogColor;
        curBackgroundColor = curAttribute.backgroudColor;
        curCameraFar = curAttribute.cameraFarValue;
        MapManager.self.StartInitRoads();
    }


    /// <summary>
    /// The target is re-read in case the player model changed during the intro.
    /// </summary>
    public void StartRun()
    {
        target = Player.self.m_headTransform;
        iflook = true;
        isWander = false;
        Player.self.m_playerState = PlayerState.normal;
        Player.self.attribute.InitArmor();
        RoadManager.self.StartCoroutine("checkVersion");
        if (wanderSound.isPlaying)
            wanderSound.Stop();

        startSound.Play();
    }

}
