/*
 * Keeps one ad object alive across scenes and splits the screen between the game camera and this
 * object's own camera. SetCameras calls SetAds to choose the banner height, then sizes both camera
 * viewports from it. When GCInfo.removeAds is not 0, the game camera fills the screen and the ads
 * camera shrinks to nothing. CheckNet is a coroutine that sets the static net flag that
 * GetNetStatus reads.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdManger : MonoBehaviour
{
    private enum InappStatus
    {
        Waiting, Sucess, Failure,
    }
    static Camera mainCamera;
    static Camera adsCamera;
    public static float adsHeight = 0f;
    public static float adsHeight2D = 0f;
    public static float density = 0f;
    public static AdManger _instance;
    public static bool ShowFullScreen = false;
    private InappStatus iStatus;
    /// <summary>
    /// Starts true, so GetNetStatus reports true until a CheckNet response lacks the text it looks
    /// for.
    /// </summary>
    static bool netStatus = true;
    void Awake()
    {
        // The first instance survives scene loads and lends its own camera as adsCamera; any later
        // copy, such as one from reloading the scene that holds it, destroys itself.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
            adsCamera = camera;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public static bool GetNetStatus()
    {
        return netStatus;
    }
    public static AdManger GetInstance()
    {
        if (_instance == null)
            return _instance = new AdManger();
        return _instance;
    }
    void Start()
    {
        iStatus = InappStatus.Waiting;
    }

    void Update()
    {

    }
    IEnumerator CheckNet()
    {
        WWW netCheck = new WWW("http://portal.example/app-gateway.php?gc_gameId=391");
        yield return netCheck;
        Debug.Log(netCheck.text);
        // A response whose text contains "app" counts as online; any other text sets the flag
        // false.
        if (netCheck.text.Contains("app"))
        {
            netStatus = true;
        }
        else
        {
            netStatus = false;
        }

    }




    public void SetCameras()
    {
        SetAds();

        if (GCInfo.removeAds == 0)
        {

            mainCamera = Camera.mainCamera;

            // The game camera takes the screen above the ad strip: with its 50 pixels on 800, it
            // starts at 0.0625 and covers 0.9375.
            mainCamera.rect = new Rect(0, adsHeight / Screen.height, 1, 1 - adsHeight / Screen.height);
            // Both rects meet at the same fraction of the screen height, so the two views neither
            // overlap nor leave a gap.
            adsCamera.rect = new Rect(0, 0, 1, adsHeight / Screen.height);

            ShowFullScreen = true;
        }

        else
        {
            //when full screen make main camera front
            mainCamera = Camera.mainCamera;

            mainCamera.rect = new Rect(0, 0, 1, 1);
            adsCamera.rect = new Rect(0, 0, 0, 0);

            ShowFullScreen = false;
            adsHeight = 0;
        }
    }


    public void SetAds()
    {
        if (GCInfo.removeAds == 0)
        {

            // The banner strip: a phone's 50 pixels, a tablet's 90.
            if (Screen.height <= 800)
            {
                // A height of exactly 800 takes this branch, so only screens taller than 800
                // pixels get 90.
                adsHeight = 50;
            }
            else if (Screen.height >= 800)
            {
                adsHeight = 90;
            }
        }
        else
        {
            adsHeight = 0;
            adsHeight2D = 0;
        }

    }

    public void CallInterstatialAD()
    {

    }

    void PurchaseCoinsiOS()
    {

    }




}
