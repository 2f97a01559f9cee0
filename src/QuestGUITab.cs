using UnityEngine;

/// <summary>
/// Inspector-set references for one quest row in the quest log.
/// </summary>
[System.Serializable]
public class QuestGUITab
{
    // Deklarasi variabel di inspector, udah termasuk dengan komponennya
    public UILabel descriptionText;
    public tk2dSprite progressBar;
    public GameObject completedEffectPlaceHolder;
}
