/*
 * Runs a 3D character picker: on a mouse press a ray from the play camera picks a visible object
 * by name, and Update turns that name into button highlights, a character choice in StatsManager,
 * a scene load or closing the menu. The Left and Right buttons or a horizontal drag start a slide
 * that moves all five background objects sideways and steps bgNo, the 0..4 index of the shown
 * character. Update and ChangeCharacter share isSliding, slideEndTime and distance, so only one
 * slide runs at a time.
 */
using UnityEngine;

public class PlayGame : MonoBehaviour {
    /// <summary>
    /// Entries 0, 1 and 2 pair with buttons[0..2], the Left, Right and Select buttons, as the
    /// highlight code in Update indexes them.
    /// </summary>
    public Texture2D[] inactiveTex, ActiveTex;
    public GameObject[] buttons, Bgs;
    public GameObject playButton;
    private GameObject _temp;
    private string buttonName;
    private bool isSliding;
    private float slideEndTime, slideTimeLeft, frameDistance,
    forward, reverse, limit;
    private int bgNo;
    public float distance;
    public Camera _cam, _main;
    private Ray _ray;
    private RaycastHit _hit;
    private Vector3 mouseDownVector;
	// Use this for initialization
	void Start () {
        // Swaps cameras for this screen; the Close branch in Update reverses both steps.
        _cam = GameObject.Find("Play Camera").camera;
        _main = Camera.mainCamera;
        _main.enabled = false;
        GlobalVariables._instance.IsCameraEnabled = false;
	}
	
	// Update is called once per frame
	void Update () {
        MouseRayCast();
        ChangeCharacter();
        // Left and Right stay highlighted only while ChangeCharacter has left buttonName
        // unchanged, as mid-slide or at either end of the range, since starting a slide clears it.
        if (buttonName == "Select") {
            buttons[2].renderer.material.mainTexture = ActiveTex[2];
        }
        else if (buttonName == "Left") {
            buttons[0].renderer.material.mainTexture = ActiveTex[0];
        }
        else if (buttonName == "Right") {
            buttons[1].renderer.material.mainTexture = ActiveTex[1];
        }
        else {
            for (int i = 0; i < 3; i++) {
                buttons[i].renderer.material.mainTexture = inactiveTex[i];
            }
        }

        if (buttonName == "Select") {
            playButton.renderer.enabled = true;
            // A bgNo outside 0..4 leaves the selected player unchanged.
            switch(bgNo){
                case 0:
                    StatsManager._instance._selectedPlayer = StatsManager.E_SELECTED_PLAYER.e_PLAYER_ONE;
                    break;
                case 1:
                    StatsManager._instance._selectedPlayer = StatsManager.E_SELECTED_PLAYER.e_PLAYER_TWO;
                    break;
                case 2:
                    StatsManager._instance._selectedPlayer = StatsManager.E_SELECTED_PLAYER.e_PLAYER_THREE;
                    break;
                case 3:
                    StatsManager._instance._selectedPlayer = StatsManager.E_SELECTED_PLAYER.e_PLAYER_FOUR;
                    break;
                case 4:
                    StatsManager._instance._selectedPlayer = StatsManager.E_SELECTED_PLAYER.e_PLAYER_FIVE;
                    break;
            }
        }

        if (buttonName == "Play") {
            Application.LoadLevel("game");
        }

        if(buttonName=="Close"){
            _main.enabled = true;
            GlobalVariables._instance.IsCameraEnabled = true;
            _cam.enabled = false;
            // Destroys the menu object held in GlobalVariables, which ends this screen, and clears
            // the reference.
            Destroy(GlobalVariables._instance._menuScreen);
            GlobalVariables._instance._menuScreen = null;

        }

        if (Input.GetMouseButtonDown(0)) {
            mouseDownVector = Input.mousePosition;
        }

        else if (Input.GetMouseButtonUp(0)) {
            // Positive when the pointer moved left: down at x=300 and up at x=250 gives 50, which
            // passes the 10-pixel threshold and shows the next character.
            float movePos = mouseDownVector.x - Input.mousePosition.x;
            // isSliding blocks a new move until the current slide ends, and the bgNo bounds keep
            // the index within 0..4.
            if (movePos > 10f && !isSliding && bgNo < 4) {
                isSliding = true;
                slideEndTime = Time.time + 2.0f;
                distance = -0.72f;
                bgNo++;
            }
            else if (movePos < -10f && !isSliding && bgNo > 0) {
                isSliding = true;
                slideEndTime = Time.time + 2.0f;
                distance = 0.72f;
                bgNo--;
            }

            mouseDownVector = Vector3.zero;
            // Clears the picked button on release, so all highlights return to inactive.
            buttonName = " ";
        }
	}

    private void MouseRayCast() {
        if (Input.GetMouseButtonDown(0)) {

            _ray = _cam.ScreenPointToRay(Input.mousePosition);
            // Objects whose renderer is hidden, such as the play button before Select, cannot be
            // picked.
            if (Physics.Raycast(_ray, out _hit)) {
                if (_hit.transform.renderer.enabled) {
                    buttonName = _hit.transform.gameObject.name;
                }
            }
        }
    }


    private void ChangeCharacter() {

        if (isSliding) {
            // distance is in units per second, so all five backgrounds shift together by the same
            // amount each frame.
            frameDistance = distance * Time.deltaTime;
            for (int i = 0; i < 5; i++) {
                Bgs[i].transform.Translate(frameDistance, 0, 0);
            }
            slideTimeLeft = slideEndTime - Time.time;
            // slideEndTime is two seconds ahead, so the slide stops after about one second, moving
            // roughly 0.72 units.
            if (slideTimeLeft < 1.0f) {
                isSliding = false;
                slideTimeLeft = 0.0f;
                playButton.renderer.enabled = false;
            }
        }

        if (buttonName == "Left" && !isSliding && bgNo > 0) {
            isSliding = true;
            slideEndTime = Time.time + 2.0f;
            distance = 0.72f;
            buttonName = string.Empty;
            bgNo--;
        }

        if (buttonName == "Right" && !isSliding && bgNo < 4) {
            isSliding = true;
            slideEndTime = Time.time + 2.0f;
            distance = -0.72f;
            buttonName = string.Empty;
            bgNo++;
        }
    }
}
