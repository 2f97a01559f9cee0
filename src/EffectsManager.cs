/*
 * Spawns effect prefabs on or near game objects, schedules their removal, and paces hero showcases
 * during the action phase. Each Play method instantiates the prefab, renames the copy after the
 * prefab, and places it. It then lets SetAndPlay, a coroutine or an animation length decide when
 * the copy is destroyed. All but the name effect return that duration so callers can time their
 * own steps. The current-effect fields are scratch slots overwritten by every call. Heroes queued
 * through AddHeroForShowcase are announced one per interval from Update through OnHeroShowcased.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectsManager : Singleton<EffectsManager> {
  public GameObjectEventHandler OnHeroShowcased;

  const float STANDARD_SHOWCASE_TIME = 2f;
  const float STANDARD_SHOWCASE_HEIGHT = 1f;

  /// <summary>
  /// First-in, first-out queue of heroes waiting to be announced; each entry's effect count sets
  /// how long the following announcement must wait.
  /// </summary>
  List<HeroAndFx> heroesToShowcase = new List<HeroAndFx>();

  // Showcase Timer.
  float elapsedTime = 0f;
  /// <summary>
  /// Both timer fields advance only while the game is in the action phase, so a pending showcase
  /// wait is frozen outside it.
  /// </summary>
  float nextHeroShowcaseTime = 0f;

  // Temp.
  GameObject currentEffectGO;
  ParticleSystem currentEffect;
  Animation currentEffectAnim;

  private struct HeroAndFx {
    public GameObject hero;
    public GameObject[] fxs;
    
    public HeroAndFx(GameObject hero, GameObject[] fxs) {
      this.hero = hero;
      this.fxs = fxs;
    }
  }

  public void AddHeroForShowcase(GameObject hero, GameObject[] fxs) {
    this.heroesToShowcase.Add(new HeroAndFx(hero, fxs));
  }

  void Update() {
    // Outside the action phase nothing is announced and the showcase clock does not move.
    if (Singleton<GameManager>.instance.stateManager.GetCurrentState() == Singleton<GameManager>.instance.gameStates.actionPhase) {
      elapsedTime += Time.deltaTime;

      // HeroShowcase.
      if (heroesToShowcase.Count > 0 && elapsedTime >= nextHeroShowcaseTime) {
        if (OnHeroShowcased != null) {
          OnHeroShowcased(heroesToShowcase[0].hero);
        }

        // Example: a hero with 3 effects pushes the next showcase 6 seconds out (2 × 3), while a
        // hero with no effects lets the next one fire on the following action-phase frame.
        nextHeroShowcaseTime = elapsedTime + (STANDARD_SHOWCASE_TIME * heroesToShowcase[0].fxs.Length);
        heroesToShowcase.RemoveAt(0);
      }
    }
  }

  public float PlayEffect(GameObject effectPrefab, GameObject target, float time = 0f, bool loop = false) {
    currentEffectGO =  (GameObject) Instantiate(effectPrefab, target.transform.position, target.transform.rotation);

    currentEffectGO.name = effectPrefab.name;
    currentEffectGO.transform.parent = target.transform;
    // The prefab's own position is reused as an offset local to the target, so the effect follows
    // the target while keeping its authored displacement.
    currentEffectGO.transform.localPosition = effectPrefab.transform.position;
    currentEffectGO.transform.localRotation = effectPrefab.transform.localRotation;

    return SetAndPlay(currentEffectGO, time, loop);
  }

  public float PlayEffect(out ParticleSystem effect, GameObject effectPrefab, GameObject target, float time = 0f, bool loop = false) {
    currentEffectGO =  (GameObject) Instantiate(effectPrefab, target.transform.position, target.transform.rotation);

    currentEffectGO.name = effectPrefab.name;
    currentEffectGO.transform.parent = target.transform;
    currentEffectGO.transform.localPosition = effectPrefab.transform.position;
    currentEffectGO.transform.localRotation = effectPrefab.transform.localRotation;

    return SetAndPlay(out effect, currentEffectGO, time, loop);
  }

  public float PlayEffect(out ParticleSystem effect, GameObject effectPrefab, GameObject target, Vector3 posAdjustment, float time = 0f, bool loop = false) {
    currentEffectGO =  (GameObject) Instantiate(effectPrefab, target.transform.position, target.transform.rotation);

    currentEffectGO.name = effectPrefab.name;
    currentEffectGO.transform.parent = target.transform;
    // The caller's adjustment is added to the prefab's authored offset, both in the target's local
    // space.
    currentEffectGO.transform.localPosition = effectPrefab.transform.position + posAdjustment;
    currentEffectGO.transform.localRotation = effectPrefab.transform.localRotation;

    return SetAndPlay(out effect, currentEffectGO, time, loop);
  }

  public float PlayUnparentedEffect(GameObject effectPrefab, GameObject target) {
    currentEffectGO =  (GameObject) Instantiate(effectPrefab, target.transform.position, target.transform.rotation);
    // The prefab's position is added as a world-space offset from the target, and the copy stays
    // unparented so it does not move with the target.
    currentEffectGO.transform.position += effectPrefab.transform.position;

    currentEffectGO.name = effectPrefab.name;

    return SetAndPlay(currentEffectGO);
  }

  public float PlayUnparentedEffect(GameObject effectPrefab, Vector3 pos, float time = 0f) {
    currentEffectGO =  (GameObject) Instantiate(effectPrefab, pos, effectPrefab.transform.rotation);
    currentEffectGO.transform.position += effectPrefab.transform.position;

    currentEffectGO.name = effectPrefab.name;

    return SetAndPlay(currentEffectGO, time, false);
  }

  public float PlayNumberEffect(GameObject effectPrefab, GameObject target, int number) {
    currentEffectGO = (GameObject) Instantiate(effectPrefab);

    currentEffectGO.name = effectPrefab.name;
    currentEffectGO.transform.parent = target.transform;
    currentEffectGO.transform.localPosition = effectPrefab.transform.position;

    tk2dTextMesh textMesh = currentEffectGO.GetComponentInChildren<tk2dTextMesh>();
    textMesh.text = number.ToString();
    textMesh.Commit();

    currentEffectAnim = currentEffectGO.GetComponent<Animation>();
    // Only the first animation state is read: its length sets both the destroy delay and the
    // return value; with no states this method schedules no destruction and returns 0.
    foreach (AnimationState state in currentEffectAnim) {
      Destroy(currentEffectGO, state.length);
      return state.length;
    }

    return 0f;
  }

  public void PlayUnparentedNameEffect(GameObject effectPrefab, GameObject target, string name) {
    currentEffectGO = (GameObject) Instantiate(effectPrefab);
    currentEffectGO.name = effectPrefab.name;
    currentEffectGO.transform.position = target.transform.position;

    tk2dTextMesh textMesh = currentEffectGO.GetComponentInChildren<tk2dTextMesh>();
    textMesh.text = name;
    textMesh.Commit();

    currentEffectAnim = currentEffectGO.GetComponent<Animation>();
    foreach (AnimationState state in currentEffectAnim) {
      Destroy(currentEffectGO, state.length);
      break;
    }
  }

  /// <summary>
  /// A nonzero time overrides the destroy delay, zero means use the particle duration, and loop
  /// skips scheduling destruction entirely; an object without a ParticleSystem is neither scheduled
  /// nor timed and yields 0.
  /// </summary>
  float SetAndPlay(GameObject currentEffectGO, float time = 0f, bool loop = false) {
    currentEffect = currentEffectGO.GetComponent<ParticleSystem>();
    if (currentEffect != null) {
      if (!(loop)) {
        if (time != 0f) {
          GameObject.Destroy(currentEffectGO, time);
        } else {
          GameObject.Destroy(currentEffectGO, currentEffect.duration);
        }
      }
      // The particle duration is returned even when a custom time or looping changed when the copy
      // is actually removed.
      return currentEffect.duration;
    }

    return 0f;
  }

  float SetAndPlay(out ParticleSystem effect, GameObject currentEffectGO, float time = 0f, bool loop = false) {
    currentEffect = currentEffectGO.GetComponent<ParticleSystem>();
    effect = currentEffect;
    if (currentEffect != null) {
      if (!(loop)) {
        if (time != 0f) {
          GameObject.Destroy(currentEffectGO, time);
        } else {
          GameObject.Destroy(currentEffectGO, currentEffect.duration);
        }
      }
      return currentEffect.duration;
    }

    return 0f;
  }

  float SetAndPlay(GameObject currentEffectGO, GameObject parentGO) {
    currentEffect = currentEffectGO.GetComponent<ParticleSystem>();
    if (currentEffect != null) {
      GameObject.Destroy(currentEffectGO, currentEffect.duration);
      GameObject.Destroy(parentGO, currentEffect.duration);
      return currentEffect.duration;
    }

    return 0f;
  }

  /// <summary>
  /// Like PlayEffect with an adjustment, but removal is handled by a coroutine that also ends the
  /// effect early once the target Unit enters its dying state; a looping effect is given no removal
  /// here.
  /// </summary>
  public float PlayEffectUntilDeath(GameObject effectPrefab, GameObject target, Vector3 posAdjustment, float time = 0f, bool loop = false) {
    currentEffectGO =  (GameObject) Instantiate(effectPrefab, target.transform.position, target.transform.rotation);

    currentEffectGO.name = effectPrefab.name;
    currentEffectGO.transform.parent = target.transform;
    currentEffectGO.transform.localPosition = effectPrefab.transform.position + posAdjustment;
    currentEffectGO.transform.localRotation = effectPrefab.transform.localRotation;

    currentEffect = currentEffectGO.GetComponent<ParticleSystem>();
    if(!loop) {
      if(time != 0f) {
        StartCoroutine(WaitUntilTimeOrDeathAndDestroy(currentEffectGO, target.GetComponent<Unit>(), time));
      } else {
        StartCoroutine(WaitUntilTimeOrDeathAndDestroy(currentEffectGO, target.GetComponent<Unit>(), currentEffect.duration));
      }
    }

    return currentEffect.duration;
  }

  /// <summary>
  /// The do-while waits at least one frame before checking; with time 1.5 the copy is destroyed on
  /// the first frame where accumulated delta time reaches 1.5, or sooner if the unit is dying.
  /// </summary>
  IEnumerator WaitUntilTimeOrDeathAndDestroy(GameObject currentEffectGO, Unit targetUnit, float time) {
    float elapsedTime = 0f;
    do {
      yield return null;
      elapsedTime += Time.deltaTime;
    } while (elapsedTime < time && targetUnit.GetCurrentState() != targetUnit.unitStates.dying);
    GameObject.Destroy(currentEffectGO);
  }

  /// <summary>
  /// Depth-first search of the target and all of its descendants for an object named like the
  /// prefab.
  /// </summary>
  public bool IsEffectPlaying(GameObject prefab, GameObject target) {
    Stack<Transform> parentStack = new Stack<Transform>();
    parentStack.Push(target.transform);
    
    while (parentStack.Count != 0) {
      Transform currentTransform = parentStack.Pop();
      // Matching by name works because the Play methods rename every spawned copy to its prefab's
      // name; an unrelated object with the same name also counts as a match.
      if (prefab.name == currentTransform.gameObject.name) {
        return true;
      }

      foreach (Transform child in currentTransform) {
        parentStack.Push(child);
      }
    }
    return false;
  }
}
