/*
 * Quest that completes when GameManager reports a visit to the target location. Activate
 * subscribes and puts an exclamation-mark minimap marker on each scene Location matching the
 * target; Deactivate unsubscribes and destroys the first Marker object under each matching
 * Location.
 */
using UnityEngine;

public class VisitLocation : Quest
{
    protected Locations targetLocation;
    private bool isCompleted = false;

    string descriptionSingular = "Reach {0}";
    
    public VisitLocation(Locations targetLocation)
    {
        this.targetLocation = targetLocation;
    }

    public override void Activate()
    {
        GameManager.Instance.OnLocationVisited += UpdateProgress;

        // FindObjectsOfType returns only active objects, so inactive Locations get no marker.
        var LocationCripts = UnityEngine.Object.FindObjectsOfType(typeof(Location)) as Location[];
        foreach (var LocationCript in LocationCripts)
        {
            if (LocationCript.location == targetLocation)
            {
                GlobalStuff.AddAndAdjustMiniMapMarker(LocationCript.gameObject, GameManager.Instance.prefabs.minimap.exclamationMark);
            }
        }
    }

    public override void Deactivate()
    {
        GameManager.Instance.OnLocationVisited -= UpdateProgress;

        var LocationCripts = UnityEngine.Object.FindObjectsOfType(typeof(Location)) as Location[];
        foreach (var LocationCript in LocationCripts)
        {
            // The null check skips Locations that have no Marker under them.
            if (LocationCript.location == targetLocation && LocationCript.GetComponentInChildren<Marker>() != null)
            {
                UnityEngine.Object.Destroy(LocationCript.GetComponentInChildren<Marker>().gameObject);
            }
        }
    }

    public void UpdateProgress(Locations location)
    {
        if (location == targetLocation)
        {
            // Set before MyQuestCompleted so GetProgress already returns 1 for its handlers.
            isCompleted = true;
            MyQuestCompleted(this);
            Deactivate();
        }
    }

    public override string GetDescription()
    {
        return string.Format(descriptionSingular, GlobalStuff.GetNameFromLocation(targetLocation));
    }

    public override float GetProgress()
    {
        // Progress is binary: 0 until visited, then 1.
        if (isCompleted)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
