/*
 * Reads player one's joystick each frame after the base update, unless autoWalk is on. One stick
 * moves the leader, and the other displaces the flock's chasee. Buttons trigger dash, map mode and
 * the bomb, shield and healing items.
 */
using UnityEngine;

public class TargetControllerJoystick : TargetController {
    public override void Start() {
        controlScheme = ControlScheme.Joystick;
        base.Start();
    }

    public override void Update() {
        base.Update();
        if (!autoWalk) {
            Vector3 direccionLeader = Vector3.zero;
            if (Input.GetAxis("J1_MoveLeaderY") != 0) {
                // Positive Y input moves toward −z. The two axes add up, so a full diagonal of (1,
                // 1) has length about 1.41 and moves faster than a straight push.
                direccionLeader += Vector3.back * Input.GetAxis("J1_MoveLeaderY");
            }
            if (Input.GetAxis("J1_MoveLeaderX") != 0) {
                direccionLeader += Vector3.right * Input.GetAxis("J1_MoveLeaderX");
            }

            // Scaled by speed and frame time, so the leader's step length does not depend on frame
            // rate.
            if (direccionLeader != Vector3.zero) MoveIfUnobstructed(transform.position + direccionLeader * GetSpeed() * Time.deltaTime);
            
            Vector3 direccionFlock = Vector3.zero;
            if (Input.GetAxis("J1_MoveFlockY") != 0) {
                direccionFlock += Vector3.back * Input.GetAxis("J1_MoveFlockY");
            }
            if (Input.GetAxis("J1_MoveFlockX") != 0) {
                direccionFlock += Vector3.right * Input.GetAxis("J1_MoveFlockX");
            }
            // The flock target is offset from the chasee's current position, not from the leader.
            if (direccionFlock != Vector3.zero) UpdateChaseeDisplacement(myChasee.transform.position + direccionFlock * GetDisplacementSpeed() * Time.deltaTime);

            // GetButtonDown is true only on the press frame, so holding a button fires once.
            if (Input.GetButtonDown("J1_Dash")) Singleton<GameManager>.Instance.GetPlayerMob(myPlayerIndex).Dash();

            if (Input.GetButtonDown("J1_MapMode")) Singleton<GameManager>.Instance.GetPlayerManager(myPlayerIndex).myGUIManager.SwitchMapMode();

            if (Input.GetButtonDown("J1_Item_Bomb")) Singleton<ItemManager>.Instance.Useitem(itemType.Bomb);

            if (Input.GetButtonDown("J1_Item_Shield")) Singleton<ItemManager>.Instance.Useitem(itemType.Shield);

            if (Input.GetButtonDown("J1_Item_Healing")) Singleton<ItemManager>.Instance.Useitem(itemType.Healing);
        }
    }
}
