/*
 * Acts as a trigger on a child of a MovingPlatform: when the player, matched by GameObject name,
 * enters, it starts the parent platform and parents the player to this object so the player rides
 * along; leaving clears the parent. Nothing here sets startMove back to false.
 */
using UnityEngine;

public class MovingPlatformTrig : MonoBehaviour {
    private GameObject _playerObj;
    private GameObject _platformObj;

    private MovingPlatform _platformScript;
	// Use this for initialization
	void Start () {
        _playerObj = GlobalVariables._instance.GetPlayerReference();
        _platformObj = transform.parent.gameObject;
        _platformScript = _platformObj.transform.GetComponent<MovingPlatform>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    float GetDistance(Vector3 point1, Vector3 point2)
    {
        // Straight-line distance; for (0,0,0) and (3,4,0) it returns 5.
        float distance = Mathf.Sqrt((point2.x - point1.x) * (point2.x - point1.x) + (point2.y - point1.y) * (point2.y - point1.y) + (point2.z - point1.z) * (point2.z - point1.z));
        return distance;
    }

    void OnTriggerEnter(Collider other) {
        if (_playerObj.name == other.gameObject.name)
        {
            _platformScript.startMove = true;
            _playerObj.transform.parent = this.gameObject.transform;
        }
    }

    void OnTriggerStay(Collider other)
    {

    }

    void OnTriggerExit(Collider other)
    {
        if (_playerObj.name == other.gameObject.name)
        {
            _playerObj.transform.parent = null;

        }
    }
}
