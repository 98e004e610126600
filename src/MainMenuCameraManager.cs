/*
 * Once CamMove arms it and the camera's Animation has stopped, drifts the main camera down and
 * back for about two seconds; on screens 1000 pixels wide or narrower it does nothing.
 */
using UnityEngine;

public class MainMenuCameraManager : MonoBehaviour
{
    Animation _cameraAnimation;
    bool IsCamTrig = false;
    float camMoveTimeLeft = 2f;
    void Start()
    {
        _cameraAnimation = GetComponent<Animation>();
    }

    void Update()
    {
        if (UnityEngine.Screen.width <= 1000) return;
        if (IsCamTrig)
        {
            if (!_cameraAnimation.isPlaying)
            {
                if (camMoveTimeLeft > 0)
                {
                    camMoveTimeLeft -= 1f * Time.deltaTime;
                    Vector3 pos = Camera.mainCamera.transform.position;
                    // Each frame the lerp moves y down by 0.8 × 0.5 × deltaTime and z back by 2 ×
                    // 0.5 × deltaTime, so two seconds add up to about 0.8 down and 2 back.
                    Vector3 newCamPos = new Vector3(pos.x, Mathf.Lerp(pos.y, pos.y - 0.8f, 0.5f * Time.deltaTime), Mathf.Lerp(pos.z, pos.z - 2f, 0.5f * Time.deltaTime));
                    Camera.mainCamera.transform.position = newCamPos;
                }
            }
            // camMoveTimeLeft is never refilled, so a later CamMove is cleared at once without
            // moving the camera.
            if (camMoveTimeLeft < 0 && IsCamTrig == true)
            {
                IsCamTrig = false;
            }

        }
    }

    public void CamMove()
    {
        IsCamTrig = true;
    }
}
