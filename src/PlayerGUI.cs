/*
 * Keeps HUD widget references and manages four item slots, each shown by either an active or an
 * inactive sprite. SetItemActive records a slot's state and swaps its sprites at once. When the
 * object is enabled again, a coroutine reapplies every recorded state at the end of the frame and
 * puts both sprites back to full opacity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerGUI : MonoBehaviour
{
    public UILabel heroIntro;

    public GameObject mobCounterGameObject;
    public UILabel mobCounterText;
    public UISprite mobMeter;
    public UILabel mobMeterText;

    public UILabel enemyCountText;

    public GUIBossLifeMeter bossLifeMeter;

    public UIWidget arrowNorth;
    public UIWidget arrowSouth;
    public UIWidget arrowWest;
    public UIWidget arrowEast;

    public UIWidget encyclopaediaNewEntry;
    public UILabel attackStat;
    public UILabel defenseStat;
    public UILabel hpStat;
    public UILabel speedStat;
	
	public UILabel GUIWaveWarning;
	public UILabel GUIWaveWarningText;

    public GameObject[] itemHint;

    public GameObject itemHintFondo;
    public UISprite[] itemActive;
    public UISprite[] itemInactive;
    /// <summary>
    /// Remembered per slot so that the state survives the object being disabled. All four start
    /// false, so every slot first shows its inactive sprite. itemActive and itemInactive need at
    /// least four entries.
    /// </summary>
    bool[] itemHolderActiveStatus = new bool[4];

    void OnEnable()
    {
        StartCoroutine(WaitAndRefreshItemContainers());
    }
    private IEnumerator WaitAndRefreshItemContainers()
    {
        // Delays the refresh until the end of the frame in which the object was enabled, instead
        // of doing it inside OnEnable.
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < 4; i++)
        {
            if (!itemHolderActiveStatus[i])
            {
                itemActive[i].gameObject.SetActive(false);
                itemInactive[i].gameObject.SetActive(true);
            }
            else
            {
                itemActive[i].gameObject.SetActive(true);
                itemInactive[i].gameObject.SetActive(false);
            }
            // Keeps each sprite's RGB and sets alpha back to 1, which undoes any fade left on a
            // hidden or shown sprite.
            itemActive[i].color = new Color(itemActive[i].color.r, itemActive[i].color.g, itemActive[i].color.b, 1);
            itemInactive[i].color = new Color(itemInactive[i].color.r, itemInactive[i].color.g, itemInactive[i].color.b, 1);
        }
    }
    /// <summary>
    /// An index outside 0–3 throws IndexOutOfRangeException from itemHolderActiveStatus before any
    /// sprite is changed.
    /// </summary>
    public void SetItemActive(int index, bool active)
    {
        itemHolderActiveStatus[index] = active;
        itemActive[index].gameObject.SetActive(active);
        itemInactive[index].gameObject.SetActive(!active);
    }
}
