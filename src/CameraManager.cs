/*
 * Spawns the chosen player character and moves this camera after it each frame while the game is
 * running. Start picks a prefab from StatsManager's selected player, registers the spawned object
 * with GlobalVariables and snaps the camera to it. Update then calls FollowPlayer and, when
 * GlobalVariables asks for it, ShakeCam. FollowPlayer either snaps to the player plus the offsets
 * or eases toward a target with SmoothDamp, leading ahead of the player in the facing direction
 * while IsTargetMoving reports motion.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour
{
    [System.NonSerialized]
    public GameObject targetCharacter;
    
    
    
    public float cameraXOffset;
    public float cameraYOffset;
    public float cameraSpeed;
    public float dampenYOffset;

    private float dampen;

    public bool canFollowPlayer;

    public bool FollowPlayerJump;

    private int leftOffsetSize = 150;
    private int rightOffsetSize = 150;
    private int topOffsetSize = 150;
    private int bottomOffsetSize = 150;
    private bool IsLeftHit;
    private bool IsRightHit;
    private bool IsTopHit;
    private bool IsBottomHit;
    private Vector3 pos;
    private float _targetPrevPosX;
    private PlayerManager _playerScript;
    private float offsetX;


    /// <summary>
    /// When false, FollowPlayer snaps straight to the player plus cameraXOffset and cameraYOffset
    /// every frame, with no easing.
    /// </summary>
    public bool IsCamDampingActive =  true;
    
    float smoothTime = 0.3f;
    /// <summary>
    /// The velocity is carried between SmoothDamp calls and shared by the moving and still targets,
    /// so switching between them keeps the current speed instead of starting from rest.
    /// </summary>
    Vector3 velocity = Vector3.zero;

    void Awake()
    {
        // Called in Awake, ahead of Start and Update, which both read GlobalVariables._instance.
        GlobalVariables.GetInstance();

        IsCamDampingActive = true;

    }

    void Start()
    {
        GameObject playerPrefab = null;
        if (StatsManager._instance._selectedPlayer == StatsManager.E_SELECTED_PLAYER.e_PLAYER_ONE)
        {
            playerPrefab = Resources.Load("Player_Brooks") as GameObject;
        }
        else if (StatsManager._instance._selectedPlayer == StatsManager.E_SELECTED_PLAYER.e_PLAYER_TWO)
        {
            playerPrefab = Resources.Load("Player_Alex") as GameObject;
        }
        else if (StatsManager._instance._selectedPlayer == StatsManager.E_SELECTED_PLAYER.e_PLAYER_THREE)
        {
            playerPrefab = Resources.Load("Player_Jermy") as GameObject;
        }
        else if (StatsManager._instance._selectedPlayer == StatsManager.E_SELECTED_PLAYER.e_PLAYER_FOUR)
        {
            playerPrefab = Resources.Load("Player_Jake") as GameObject;
        }
        else if (StatsManager._instance._selectedPlayer == StatsManager.E_SELECTED_PLAYER.e_PLAYER_FIVE)
        {
            playerPrefab = Resources.Load("Player_Derek") as GameObject;
        }
        else  // SETTING TO DEFAULT PLAYER WHILE TESTING FIXED MISSING PREFS
        {
            playerPrefab = Resources.Load("Player_Alex") as GameObject;
        }

        // Every branch assigns a prefab, including the fallback, so this is null only when
        // Resources.Load finds nothing at the path.
        targetCharacter = Instantiate(playerPrefab) as GameObject;
        GlobalVariables._instance.SetObjAsPlayer(targetCharacter);
        _playerScript = targetCharacter.transform.GetComponent<PlayerManager>();
        canFollowPlayer = true;

        // Overrides any value set in the inspector, so the camera always starts 1.67 units above
        // the player.
        cameraYOffset = 1.67f;

        // Snaps straight to the player, so the first followed frame eases from here rather than
        // from the camera's placed position.
        transform.position = new Vector3(targetCharacter.transform.position.x + cameraXOffset, targetCharacter.transform.position.y + cameraYOffset, transform.position.z);

    }

    void FollowPlayer(GameObject player)
    {
        float PlayerMoveX = targetCharacter.transform.position.x;
        float PlayerMoveY = targetCharacter.transform.position.y;
        if (IsCamDampingActive == false)
        {
            transform.position = new Vector3(targetCharacter.transform.position.x + cameraXOffset, targetCharacter.transform.position.y + cameraYOffset, transform.position.z);
        }
        else
        {

            if (IsTargetMoving())
            {

                // Leads 3 units ahead of the player in the facing direction while moving, and
                // cameraXOffset is ignored on this path; for example, a left-facing player at x =
                // 10 gives a target x of 7.
                offsetX = 3f;
                if (!_playerScript.IsPlayerRightFaced)
                {
                    offsetX *= -1f;
                }
                Vector3 desiredPositionX = new Vector3(targetCharacter.transform.position.x + offsetX, targetCharacter.transform.position.y +cameraYOffset,transform.position.z);
                transform.position = Vector3.SmoothDamp(transform.position, desiredPositionX, ref velocity, smoothTime);
            }
            else
            {
                // When the player is still, the camera eases back to the player plus
                // cameraXOffset.
                Vector3 desiredPositionY = new Vector3(targetCharacter.transform.position.x + cameraXOffset, targetCharacter.transform.position.y +cameraYOffset,transform.position.z);
                transform.position = Vector3.SmoothDamp(transform.position, desiredPositionY, ref velocity, smoothTime);
            }
        }

    }

    void Update()
    {
        // Any one of these flags stops both following and shaking, leaving the camera where it is.
        if (!GlobalVariables._instance.IsGameStarted || GlobalVariables._instance.IsGameOver || GlobalVariables._instance.IsGameOnHold || GlobalVariables._instance.IsGamePaused || GlobalVariables._instance.IsInGameFreeze)
        {
            return;
        }

        if (canFollowPlayer)
        {
            FollowPlayer(targetCharacter);
            // The shake runs after the follow, so it offsets the eased position, and the next
            // frame's SmoothDamp starts from the shaken spot.
            if (GlobalVariables._instance.IsCameraNeedToShake)
                ShakeCam();
        }
    }

    /// <summary>
    /// Places the camera at the given point plus both offsets at once with no easing; velocity
    /// keeps its value for the next SmoothDamp.
    /// </summary>
    public void SetCamera(Vector3 pos)
    {
        transform.position = new Vector3(pos.x + cameraXOffset, pos.y + cameraYOffset, transform.position.z);

    }


    bool IsTargetMoving()
    {
        // Compares the exact x with the value stored on the previous call and stores the new x
        // either way; calling this twice in one frame would make the second call see no movement.
        if (_targetPrevPosX == targetCharacter.transform.position.x)
        {
            _targetPrevPosX = targetCharacter.transform.position.x;
            return false;
        }
        else
        {
            _targetPrevPosX = targetCharacter.transform.position.x;
            // Motion during a hit reaction or a melee attack still counts as not moving, so the
            // camera stops leading and recentres.
            if (_playerScript.curState == PlayerManager.E_PLAYERSTATE.e_REACTONHIT || (_playerScript.IsplayerMeelAttacking && _playerScript.curState == PlayerManager.E_PLAYERSTATE.e_MEELATTACK))
                return false;
            return true;
        }
    }
    void ShakeCam()
    {
        Vector3 originalPos = transform.position;
        Quaternion originalRot = transform.rotation;
        float intensity = GlobalVariables._instance._camShakeIntensity;
        // A zero or negative intensity becomes 0.3, so every call moves the camera.
        if (intensity <= 0)
        {
            intensity = 0.3f;
        }
        if (intensity > 0)
        {

            // Each axis draws its own random point, so x and y shift independently by up to the
            // intensity in either direction while z stays put.
            float newX = originalPos.x + Random.insideUnitSphere.x * intensity;
            float newY = originalPos.y + Random.insideUnitSphere.y * intensity;
            transform.position = new Vector3(newX, newY, originalPos.z);
        }
    }


    #region checking boundary collision
    void OnGUI()
    {
    }

    void IsBoundaryCollided(List<GameObject> obj)
    {
        for (int i = 0; i < obj.Count; i++)
        {
            Vector3 pos = camera.ScreenToWorldPoint(new Vector3(100, 100, camera.nearClipPlane));
        }
    }


    // COLLISION DETECTION BETWEEN RECATNGLE

    public bool RectCollision(Rect rect1, Rect rect2)
    {
        float w = rect1.width;
        float h = rect1.height;
        float x = rect1.x;
        float y = rect1.y;

        float w1 = rect2.width;
        float h1 = rect2.height;
        float x1 = rect2.x;
        float y1 = rect2.y;

        // A rect with zero or negative width or height never reports a collision.
        if (w1 <= 0 || h1 <= 0 || w <= 0 || h <= 0)
        {
            return false;
        }
        // From here on, w, h, w1 and h1 hold the right and top edges rather than sizes.
        w1 += x1; h1 += y1; w += x; h += y;

        return (w1 < x1 || w1 > x) && (h1 < y1 || h1 > y) && (w < x || w > x1) && (h < y || h > y1);
    }


    #endregion
}
