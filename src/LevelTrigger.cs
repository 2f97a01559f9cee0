using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Door trigger between levels. Every instance activates the next level and deactivates the last
/// one once; only entrances also advance the level index and the quest.
/// </summary>
public class LevelTrigger : MonoBehaviour {
    private const string closedDoorMinimapName = "arcoCerrado4x2";
    private const string openDoorMinimapName = "arcoAbierto4x2";

    public GameObject thingsToActivate; // This x object will activate the entire next level
    public GameObject thingsToDeactivate; // This x object will deactivate the entire last level
    public GameObject marketHolder; // If this item is not active, the market will not be added to current world

    public tk2dSprite doorMinimap; // Used for updating the minimap sprite when both the entrance and the exit are open
    public Collider[] collidersToDeactivate; // All side colliders in the game object should be put in this array.
    public Collider mainCollider;

    private bool isEntrance = false;
    private bool triggered;

    private void OnTriggerEnter(Collider other) {

        // Avoid getting triggered multiple times if there are more than one gangster in the project
        if(triggered) {return;}

        if(other.gameObject.tag == "Leader") {
            // isEntrance stays false until SetIsEntrance(true) is called.
            if(isEntrance){

                // Increase level index
                Singleton<GameManager>.Instance.IncreaseCurrentLevelIndex();

                // Increase quest
                Singleton<QuestManager>.Instance.MoveOntoNextQuest();

                // Close previous level door
                if (Singleton<GameManager>.Instance.GetCurrentLevelIndex() > 0) {
                    // The index was increased just above, so index - 1 is the level being left. A
                    // holder with that name and a LevelHolder component must exist.
                    GameObject lastLevelHolder = GameObject.Find("LevelHolder" + (Singleton<GameManager>.Instance.GetCurrentLevelIndex()-1));
                    LevelHolder lastLevelHolderScript = lastLevelHolder.GetComponent<LevelHolder>();
                    if(lastLevelHolderScript.levelExit!= null) {
                        lastLevelHolderScript.levelExit.GetComponentInChildren<LevelTrigger>().CloseDoors();
                    }
                }
            }

            // Start up level
            if(thingsToActivate != null) {
                NGUITools.SetActiveChildren(thingsToActivate, true);
                // We update the graph within the bounding box of the level area
                Bounds newBox = new Bounds(Singleton<LevelGenerator>.Instance.GetLevelCenter(Singleton<GameManager>.Instance.GetCurrentLevelIndex()+1), new Vector3(36f, 1f, 36f));
                // The graph is rescanned inside the box before GameManager updates its path with
                // that same box.
                AstarPath.activeInstance.UpdateGraphs(newBox);

                // Update the new astar graph
                Singleton<GameManager>.Instance.UpdateAstarPath(newBox);
            }

            // Stop last level
            if(thingsToDeactivate != null) {
                // Deactivation runs after activation.
                NGUITools.SetActiveChildren(thingsToDeactivate, false);
            }

            // Avoid getting triggered multiple times if there are more than one gangster in the project
            triggered = true;
        }
    }
    /// <summary>
    /// Passing false spawns this world's market at marketHolder's position, rotation and parent.
    /// Each such call adds another market.
    /// </summary>
    public void SetIsEntrance(bool isEntrance) {
        this.isEntrance = isEntrance;

        // Add a market to the current World
        if(!isEntrance && marketHolder != null) {
            // The current world index must be within marketsPerWorld.
            GameObject newMarket = Instantiate(Singleton<WorldGenerator>.Instance.constructors.marketDictionary.marketsPerWorld[Singleton<GameManager>.Instance.GetCurrentWorldIndex()]) as GameObject;
            newMarket.transform.position = marketHolder.transform.position;
            newMarket.transform.rotation = marketHolder.transform.rotation;
            newMarket.transform.parent = marketHolder.transform.parent;
        }
    }
    public bool IsEntrance() {
        return isEntrance;
    }

    /// <summary>
    /// Plays every clip forward. animLength keeps the length of the last state visited, and the
    /// colliders wait that long.
    /// </summary>
    public void OpenDoors() {
        float animLength = 0;
        Animation[] anims = transform.parent.gameObject.GetComponentsInChildren<Animation>();

        foreach(Animation anim in anims) {
            foreach (AnimationState state in anim) {
                anim[state.name].speed = 1;
                animLength = anim[state.name].length;
                anim.Play();
            }
        }

        // Update the minimap
        doorMinimap.SetSprite(openDoorMinimapName);

        StartCoroutine(WaitAndSetColliders(animLength, false));
        // Only entrances close themselves again after the mob has passed.
        if(isEntrance) { StartCoroutine(AutoCloseDoors()); }
    }

    public void CloseDoors() {
        float animLength = 0;
        Animation[] anims = transform.parent.gameObject.GetComponentsInChildren<Animation>();

        foreach(Animation anim in anims) {
            foreach (AnimationState state in anim) {
                // Speed -1 with time set to the clip length plays each opening clip backwards from
                // its end.
                anim[state.name].speed = -1;
                animLength = anim[state.name].length;
                anim[state.name].time = animLength;
                anim.Play();
            }
        }

        // Update the minimap
        doorMinimap.SetSprite(closedDoorMinimapName);

        StartCoroutine(WaitAndSetColliders(animLength, true));
    }

    // Wait for the animation to complete, disable colliders after it
    private IEnumerator WaitAndSetColliders(float waitTime, bool colliderState) {
        // colliderState is false after opening and true after closing.
        yield return new WaitForSeconds(waitTime);

        if(collidersToDeactivate != null && collidersToDeactivate.Length > 0) {
            // Side colliders are toggled only when the collider reaches further along z than x.
            // Extents (1, _, 3) toggle them, (3, _, 1) leave them.
            if(this.collider.bounds.extents.z > this.collider.bounds.extents.x) {
                foreach(Collider colliderToDeactivate in collidersToDeactivate) {
                    colliderToDeactivate.enabled = colliderState;
                }
            }
        }
        if(mainCollider != null) {
            mainCollider.enabled = colliderState;
        }
    }

    // After the player leaves the exit, close both doors
    private IEnumerator AutoCloseDoors() {
        bool leftExit = false;
        bool rightExit = false;
        bool downExit = false;
        bool upExit = false;

        // Determine if this instance is a left or right exit
        if (this.transform.localPosition.x > 0f) {
            leftExit = true;
        } else if (this.transform.localPosition.x < 0f) {
            rightExit = true;
        } else if (this.transform.localPosition.z > 0f) {
            downExit = true;
        } else if (this.transform.localPosition.z < 0f) {
            upExit = true;
        }

        bool hasTheMobExited = true;

        // Prepare constant variables for both left and right exit, to improve performance
        float boundsCenterX = this.collider.bounds.center.x;
        float boundsCenterZ = this.collider.bounds.center.z;
        // The 1.5 factor makes mobsters clear half an extent past the collider's edge. With centre
        // x 10 and extent 2, a left exit needs x >= 13.
        float boundsExtentsX = this.collider.bounds.extents.x * 1.5f;
        float boundsExtentsZ = this.collider.bounds.extents.z * 1.5f;

        do {
            hasTheMobExited = true;

            // The actor list is fetched on each pass, so mobsters that join or leave are counted.
            Actor[] allMobsters = Singleton<GameManager>.Instance.GetMob().GetAllActorsAndLeader();
            // Iterate on all mobsters
            for (int i = 0; i < allMobsters.Length; i++) {
                Transform mobsterTransform = allMobsters[i].transform;

                if (leftExit) {
                    if (mobsterTransform.position.x < boundsCenterX + boundsExtentsX) {
                        hasTheMobExited = false;
                        continue;
                    }
                } else if (rightExit) {
                    if (mobsterTransform.position.x > boundsCenterX - boundsExtentsX) {
                        hasTheMobExited = false;
                        continue;
                    }
                } else if (downExit) {
                    if (mobsterTransform.position.z < boundsCenterZ + boundsExtentsZ) {
                        hasTheMobExited = false;
                        continue;
                    }
                } else if (upExit) {
                    if (mobsterTransform.position.z > boundsCenterZ - boundsExtentsZ) {
                        hasTheMobExited = false;
                        continue;
                    }
                }
            }
            // Polls every 0.2 s. If GameManager or the mob is gone, the loop ends and the doors
            // close anyway.
            yield return new WaitForSeconds(0.2f);
        } while(!hasTheMobExited && Singleton<GameManager>.Instance != null && Singleton<GameManager>.Instance.GetMob() != null);

        // Close both doors
        CloseDoors();
    }
}
