using UnityEngine;
 
public static class SpriteRendererExtension 
{
	public static void SetColorWithChildren(this SpriteRenderer sRenderer, Color c)
	{
		// Find and loop through all SpriteRenderer attached to this GameObject and its children
		// Set the color of all the found SpriteRenderers to the input color

		SpriteRenderer[] goSRenderer = sRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		foreach(SpriteRenderer renderer in goSRenderer)
			renderer.color = c;
	}
}
