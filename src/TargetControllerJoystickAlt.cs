/*
 * Reads player two's joystick each frame after the base update, using J2 axes and buttons to move
 * the leader, displace the chasee, dash and toggle map mode. Unlike player one, it ignores
 * autoWalk and has no item buttons.
 */
using UnityEngine;

public class TargetControllerJoystickAlt : TargetController {
    public override void Start() {
        controlScheme = ControlScheme.JoystickAlt;
        base.Start();
    }

    public override void Update() {
        base.Update();
        Vector3 direccionLeader = Vector3.zero;
        if (Input.GetAxis("J2_MoveLeaderY") != 0) {
            // Positive Y input moves toward −z. The axes add up, so diagonals exceed unit length.
            direccionLeader += Vector3.back * Input.GetAxis("J2_MoveLeaderY");
        }
        if (Input.GetAxis("J2_MoveLeaderX") != 0) {
            direccionLeader += Vector3.right * Input.GetAxis("J2_MoveLeaderX");
        }

        // Moves by speed times frame time, and only when a stick is off center.
        if (direccionLeader != Vector3.zero) MoveIfUnobstructed(transform.position + direccionLeader * GetSpeed() * Time.deltaTime);

        Vector3 direccionFlock = Vector3.zero;
        if (Input.GetAxis("J2_MoveFlockY") != 0) {
            direccionFlock += Vector3.back * Input.GetAxis("J2_MoveFlockY");
        }
        if (Input.GetAxis("J2_MoveFlockX") != 0) {
            direccionFlock += Vector3.right * Input.GetAxis("J2_MoveFlockX");
        }
        // The displacement is relative to the chasee's current position.
        if (direccionFlock != Vector3.zero) UpdateChaseeDisplacement(myChasee.transform.position + direccionFlock * GetDisplacementSpeed() * Time.deltaTime);

        if (Input.GetButtonDown("J2_Dash")) Singleton<GameManager>.Instance.GetPlayerMob(myPlayerIndex).Dash();

        if (Input.GetButtonDown("J2_MapMode")) Singleton<GameManager>.Instance.GetPlayerManager(myPlayerIndex).myGUIManager.SwitchMapMode();
    }
}
