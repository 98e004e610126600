using UnityEngine;

/// <summary>
/// Placeholder with no behaviour; SpawnAI does nothing.
/// </summary>
public class AISystem : MonoBehaviour
{
    private GameObject _aiCharacter;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SpawnAI()
    {

    }

}
