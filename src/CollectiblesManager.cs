/*
 * Counts gold coins and spawns pickup effects when this object's trigger touches a collider on the
 * "Coins" or "Health" layer. OnTriggerEnter looks up the other collider's layer name and passes it
 * on. Only coins change the static count and play audio; both kinds destroy the pickup and spawn
 * their own particle prefab.
 */
using UnityEngine;

public class CollectiblesManager : MonoBehaviour {
	
	/*USE LAYERS for COINS AND HEALTH INSTEAD OF USING TAGS, I THINK ITS MUCH CLEANER*/
	public GameObject coinParticlePrefab;
	public GameObject healthParticlePrefab;
	/// <summary>
	/// Static, so the count is shared by every instance and is reset to 0 whenever any instance
	/// runs Start.
	/// </summary>
	public static int numberOfGoldCoinsCollected;

	string layerName;
	public AudioSource coinAudio;

	void Start(){
		numberOfGoldCoinsCollected = 0;
	}
	
	void OnTriggerEnter(Collider m_Collider){
		layerName = ColliderLayerName(m_Collider);
		PerformCollisionCheck(layerName, m_Collider);
	}
	
	string ColliderLayerName(Collider p_collider){
		// Turns the layer index into its name; layers with no name give an empty string, which
		// matches neither case below.
		return LayerMask.LayerToName(p_collider.gameObject.layer);
	}
	
	void PerformCollisionCheck(string m_layerName, Collider p_collider){
		switch(m_layerName){
		case "Coins":
			numberOfGoldCoinsCollected ++;
			coinAudio.Play();
			// Destroy is deferred to the end of the frame, so ShowParticle can still read the
			// pickup's transform on the next line.
			Destroy (p_collider.gameObject);
			ShowParticle(p_collider, m_layerName);
			break;
		case "Health":
			Destroy (p_collider.gameObject);
			ShowParticle(p_collider, m_layerName);
			break;
	}
		}
	
	void ShowParticle(Collider s_collider, string s_layerName){
		switch(s_layerName){
		case "Coins":
			Instantiate(coinParticlePrefab, s_collider.transform.position, Quaternion.identity);
			break;
		case "Health":
			Instantiate(healthParticlePrefab, s_collider.transform.position, Quaternion.identity);
			break;
		}
	}
	
	void Update () {
		
	}
}
