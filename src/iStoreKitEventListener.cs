#if UNITY_IPHONE && !UNITY_EDITOR
using UnityEngine;

using Prime31;

public class iStoreKitEventListener : MonoBehaviour
{
	private int result = 2;
}
#endif
