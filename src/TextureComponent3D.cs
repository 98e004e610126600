using UnityEngine;

/// <summary>
/// Swaps this object's main texture for another from Resources, and back to the original.
/// </summary>
public class TextureComponent3D : MonoBehaviour {

	Texture _originalTexture;
	bool IsChanged;

	public void ChangeTemporaryTexture(string textureName)
	{
		if(!IsChanged)
		{
			_originalTexture = renderer.material.mainTexture;
			IsChanged = true;
		}
		renderer.material.mainTexture = Resources.Load(textureName) as Texture;
	}

	public void LoadOriginalTexture()
	{
		if(IsChanged)
		{
			renderer.material.mainTexture = _originalTexture;
			IsChanged = false;
		}
	}
}
