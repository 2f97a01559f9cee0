/*
 * Waits for the props in linkedProps to be destroyed by counting the OnPropDestroyed calls it
 * receives. When the count reaches the list length, it destroys, activates and deactivates the
 * listed objects. Subscriptions are made in Start, so props destroyed before then are not counted.
 */
using UnityEngine;

public class PropLinkedGenerator : MonoBehaviour {

    public Prop[] linkedProps;
    public GameObject[] thingsToDestroy;
    public GameObject[] thingsToActivate;
    public GameObject[] thingsToDeactivate;

    private int linkedPropDestructionCount = 0;

    void Start()
    {
        foreach(Prop prop in linkedProps)
        {
            prop.OnPropDestroyed += LinkedPropDestroyed;
        }
    }

    private void LinkedPropDestroyed(Prop destroyedProp)
    {
        linkedPropDestructionCount++;
        if(linkedPropDestructionCount>=linkedProps.Length)
        {
            foreach(GameObject thingToDestroy in thingsToDestroy)
            {
                Destroy(thingToDestroy.gameObject);
            }

            foreach(GameObject thingToActivate in thingsToActivate)
            {
                thingToActivate.SetActive(true);
            }

            foreach(GameObject thingToDeactivate in thingsToDeactivate)
            {
                thingToDeactivate.SetActive(false);
            }
        }
    }
}
