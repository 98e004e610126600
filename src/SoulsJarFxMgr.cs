using UnityEngine;

/// <summary>
/// Spins only; the stored start position is not used.
/// </summary>
public class SoulsJarFxMgr : MonoBehaviour {
	private Vector3 _intiPosition = new Vector3();
	public float moveSpeed = 0.6f;
	public int rotationSpeed = 30;
	// Use this for initialization
	void Start () {
		_intiPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed, Space.World);
	}
}
