/*
 * Component holding one MobSaveInfo reference, set and read through a plain setter and getter.
 */
using UnityEngine;

[SerializeAll]
public class SaveInfoHolder : MonoBehaviour
{
    private MobSaveInfo mobSaveInfo;

    public void SetMobSaveInfo(MobSaveInfo mobSaveInfo)
    {
        this.mobSaveInfo = mobSaveInfo;
    }

    public MobSaveInfo GetMobSaveInfo()
    {
        return mobSaveInfo;
    }
}
