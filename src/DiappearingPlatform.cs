using UnityEngine;

/// <summary>
/// Holds a renderer and colour field but has no behaviour yet.
/// </summary>
public class DiappearingPlatform : MonoBehaviour {
	
	private MeshRenderer _meshRender;
	private Color _color;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
