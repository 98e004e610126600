/*
 * Counts frame time until it passes 0.6 seconds, then plays the "Take 001" clip once in reverse
 * and destroys this object after that playback stops.
 */
using UnityEngine;

public class SpikeManager : MonoBehaviour
{
      private float destroyTime;

        private Animation _anim;

        private bool IstrigActive;
        private void Start()
        {
            _anim = GetComponent<Animation>();
        }

        private void Update()
        {
            destroyTime += Time.deltaTime;

            if (destroyTime > 0.6f && !IstrigActive)
            {
                _anim["Take 001"].speed = -1f;
                // With speed -1 the clip runs backward, so playback must start at its end.
                _anim["Take 001"].time = _anim["Take 001"].length;
                _anim.Play("Take 001");
                IstrigActive = true;
            }

            if (IstrigActive && !_anim.isPlaying)
            {
                Destroy(gameObject);
            }
        }

        void OnTriggerEnter(Collider objColliding)
        {
        }
}
