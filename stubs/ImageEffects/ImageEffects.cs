// Stand-in for Unity 4 Standard Assets image effects (Vignetting, TwirlEffect, ScreenOverlay), written from this game's calls: components that store their fields.
using UnityEngine;

public class Vignetting : MonoBehaviour
{
	public float intensity = 0.375f;
	public Shader vignetteShader;
	public Shader separableBlurShader;
	public Shader chromAberrationShader;
}

public class TwirlEffect : MonoBehaviour
{
	public Shader shader;
	public Vector2 radius = new Vector2(0.3f, 0.3f);
	public float angle = 50f;
	public Vector2 center = new Vector2(0.5f, 0.5f);
}

public class ScreenOverlay : MonoBehaviour
{
	public enum OverlayBlendMode
	{
		Additive,
		Overlay,
	}

	public OverlayBlendMode blendMode = OverlayBlendMode.Overlay;
	public float intensity = 1f;
	public Texture2D texture;
	public Shader overlayShader;
}
