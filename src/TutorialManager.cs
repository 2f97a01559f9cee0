/*
 * Shows a unit info window the first time each unit class joins the player's mob. Initialize
 * clears the checklist, indexed by unit class value, and subscribes to the mob; each new class
 * starts a coroutine that replaces any open window, shows one for five seconds, then destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour
{
    private Players myPlayerIndex;
    private GameObject windowInfoGO;
    /// <summary>
    /// Unit class values must stay below 37 or indexing throws.
    /// </summary>
    public bool[] tutorialChecklist = new bool[37];
    private float messageTime = 5;
    private Coroutine messageCoroutine;

    public void Initialize(Players playerIndex)
    {
        myPlayerIndex = playerIndex;
        for (int i = 0; i < 37; i++)
        {
            tutorialChecklist[i] = false;
        }
        GameManager.Instance.GetPlayerMob(myPlayerIndex).OnNewUnitAdded += NewUnitAdded;
    }

    private void NewUnitAdded(Unit unit)
    {
        if (!tutorialChecklist[(int)unit.unitClass])
        {
            // If another unit arrives within the 0.1 s delay, the earlier class is never marked
            // and can show again later; a window left by a stopped coroutine is destroyed when the
            // next opens.
            if (messageCoroutine != null) StopCoroutine(messageCoroutine);
            messageCoroutine = StartCoroutine(WaitAndShowMessage(0.1f, unit.unitClass));

        }
    }

    IEnumerator WaitAndShowMessage(float waitTime, UnitTypes unitclass)
    {
        yield return new WaitForSeconds(waitTime);
        if (windowInfoGO != null)
        {
            Destroy(windowInfoGO);
        }
        windowInfoGO = (GameObject)Instantiate(GameManager.Instance.prefabs.windowUnitInfo[(int)myPlayerIndex]);
        windowInfoGO.GetComponent<UIAnchor>().uiCamera = GameManager.Instance.GetPlayerManager(myPlayerIndex).myGUIManager.GUICamera;

        GUIWindowUnitInfo windowInfo = windowInfoGO.GetComponent<GUIWindowUnitInfo>();
        windowInfo.Initialize(myPlayerIndex, unitclass);
        // Marked only once the window exists, so repeat units of this class show nothing.
        tutorialChecklist[(int)unitclass] = true;
        yield return new WaitForSeconds(messageTime);
        if (windowInfoGO != null)
        {
            Destroy(windowInfoGO);
        }
    }

    IEnumerator WaitAndDestroy(float waitTime)
    {
        // Destroys whichever window is current when the delay ends.
        yield return new WaitForSeconds(waitTime);
        if (windowInfoGO != null)
        {
            Destroy(windowInfoGO);
        }
    }
}
