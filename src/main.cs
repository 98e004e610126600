using UnityEngine;
using com;

/// <summary>
/// Starts an analytics session on Start and ends it in OnDestroy, so the session spans this
/// object's lifetime.
/// </summary>
public class main : MonoBehaviour {
    private string FLURRY_API = "YOUR_FLURRY_API_KEY"; // Put your Flurry API-key here 

    void Start () {
        // initialize Flurry session with given API key in any of your class Awake or Start 
        FlurryAgent.Instance.onStartSession(FLURRY_API);
    }

    void Update () {
        //you can log your custom events from any place with no problem.
        if (Time.frameCount % 300 == 0){
            FlurryAgent.Instance.logEvent("test update");
            
        }
        
    }

    void OnDestroy() {
        //ending session
        FlurryAgent.Instance.onEndSession();
        
    }
}
