// Stand-in for Unity's Standard Assets image effects: ImageEffectBase gives its effect a material, and
// ImageEffects.RenderDistortion passes a distortion's values to that material and draws the frame through it.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	Material effectMaterial;

	protected Material material
	{
		get
		{
			if (effectMaterial == null)
			{
				effectMaterial = new Material(GetType().Name);
			}
			return effectMaterial;
		}
	}
}

public static class ImageEffects
{
	/// <summary>
	/// angle is in degrees and goes to the material in radians.
	/// </summary>
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
		material.SetVector("_Center", center);
		material.SetVector("_Radius", radius);
		Graphics.Blit(source, destination, material);
	}
}
