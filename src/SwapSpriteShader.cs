/*
 * Makes a tk2d sprite draw with a chosen material: Awake copies the animator's or sprite's texture
 * into material and assigns it, and LateUpdate reassigns material whenever the renderer's material
 * differs.
 */
using UnityEngine;

public class SwapSpriteShader : MonoBehaviour {

  public tk2dSpriteAnimator spriteAnimator;
  public tk2dSprite sprite;
  public Material material;

	// Use this for initialization
	void Awake ()
  {
    Renderer renderer;
    if (spriteAnimator != null)
      renderer = spriteAnimator.renderer;
    else
      renderer = sprite.renderer;


    material.mainTexture = renderer.material.mainTexture;
    renderer.material = material;
	}
	
  void LateUpdate ()
  {
    if (renderer.material != material)
      renderer.material = material;

	}
}
