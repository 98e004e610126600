using UnityEngine;

/// <summary>
/// No behaviour in this class; both callbacks are empty.
/// </summary>
public class CollectableSoulManager : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
	
    }
}
