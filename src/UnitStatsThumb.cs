/*
 * A small portrait card for one unit. SetHealth scales its bar, SetPortrait picks its portrait and
 * frame, and SetUnit/GetUnit hold the unit it stands for. When hovered or selected it spawns a
 * copy of the unitChooser prefab as a marker and raises OnFocus. It destroys the marker when hover
 * or selection ends.
 */
using UnityEngine;

public class UnitStatsThumb : MonoBehaviour
{
    public UISprite scalableHealthBar;
    public UISprite portrait;
	public UISprite background;
    private const string SPRITE_PREFIX = "portraits_";
    private const string TYPE_PREFIX_ANIMAL = "Animales_";
    private const string TYPE_PREFIX_COMMON = "Comunes_";
    private const string TYPE_PREFIX_HERO = "Heroes_";
    private const string BACKGROUND_HERO = "portraits_Heroes_Base";
    private const string BACKGROUND_COMMON = "portraits_Comunes_Base";

   
    public GameObject unitChooser;
    public GameObject unitChooserHolder;
    Unit unit;

    /// <summary>
    /// One marker shared by hover and selection. Leaving hover removes a marker that selection
    /// created, and losing selection removes one that hover created.
    /// </summary>
    GameObject unitChooserInstance;

    public event UIButtonKeyEventHandler OnFocus;

    public void SetHealth(float healthPercentage)
    {
        // The 0–1 fraction is used directly as the x scale, not clamped. For example, 0.5 halves
        // the bar's width.
        scalableHealthBar.transform.localScale = new Vector3(healthPercentage, scalableHealthBar.transform.localScale.y, scalableHealthBar.transform.localScale.z);
    }
    public void SetPortrait(Actor mobster)
    {
        // Reads the animator on the actor's sprite object to find the current portrait name.
        portrait.spriteName = Util.GetSpriteNameFromAnimator(mobster.sprite.GetComponent<tk2dSpriteAnimator>(),mobster.unit.unitClass);
		// This relies on UnitTypes order: classes before the first hero use the common frame, and later ones
		// use the hero frame.
		if (mobster.unit.unitClass < UnitTypes.HeroAnaximandros)
            background.spriteName = BACKGROUND_COMMON;
        else
            background.spriteName = BACKGROUND_HERO;
    }
    public void SetUnit(Unit unit)
    {
        this.unit = unit;
    }
    public Unit GetUnit()
    {
        return unit;
    }
    void OnHover(bool isOver)
    {
        // The null check stops a second marker from being made while one exists.
        if (isOver && unitChooserInstance == null)
        {
            unitChooserInstance = GameObject.Instantiate(unitChooser, transform.position, transform.rotation) as GameObject;
            // Here the marker goes under unitChooserHolder, whereas OnSelect parents it to this
            // thumb. In both cases it is then placed at the holder's world position, with local
            // scale reset to one after reparenting.
            unitChooserInstance.transform.parent = unitChooserHolder.transform;
            unitChooserInstance.transform.localScale = Vector3.one;
            unitChooserInstance.transform.position = unitChooserHolder.transform.position;

            if (OnFocus != null)
            {
                OnFocus(GetComponent<UIButtonKeys>());
            }
        }
        if (!isOver && unitChooserInstance != null)
        {
            // The reference is not cleared. Unity's null comparison reports the destroyed object
            // as null once destruction has happened, so a later hover makes a new marker.
            Destroy(unitChooserInstance);
        }
    }
    void OnSelect(bool isSelected)
    {
        if (isSelected && unitChooserInstance == null)
        {
            unitChooserInstance = GameObject.Instantiate(unitChooser, transform.position, transform.rotation) as GameObject;
            unitChooserInstance.transform.parent = transform;
            unitChooserInstance.transform.localScale = Vector3.one;
            unitChooserInstance.transform.position = unitChooserHolder.transform.position;

            if (OnFocus != null)
            {
                OnFocus(GetComponent<UIButtonKeys>());
            }
        }
        if (!isSelected && unitChooserInstance != null)
        {
            Destroy(unitChooserInstance);
        }
    }

   
    
}
