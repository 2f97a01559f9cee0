using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator {
    /// <summary>
    /// Advances the inherited animation each LateUpdate by the UI time step tk2dUITime.deltaTime.
    /// </summary>
    public override void LateUpdate() {
        UpdateAnimation(tk2dUITime.deltaTime);
    }
}
