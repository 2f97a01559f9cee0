/*
 * Second keyboard scheme reading Unity's Input with K2_ axes: it moves the leader and the chasee
 * target every frame, with no auto-walk check, and handles dash and map mode. Start sets the
 * scheme before the base Start runs.
 */
using UnityEngine;

public class TargetControllerKeyboardAlt : TargetController
{
    public override void Start()
    {
        controlScheme = ControlScheme.KeyboardAlt;
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        //New input movement method
        float speed = GetSpeed();

        //Kalo lagi diagonal, kecepatan diagonal/kecepatan lurus = akar dari 2
        if (Input.GetAxis("K2_MoveLeaderY") != 0 && Input.GetAxis("K2_MoveLeaderX") != 0)
        {
            // Same diagonal scaling: speed 10 becomes about 8.41 per axis.
            speed = Mathf.Sqrt((speed * speed) / (Mathf.Sqrt(2)));
        }

        bool doMove = false;
        Vector3 displacement = Vector3.zero;

        // Unlike the cInput keyboard scheme, positive Y here moves toward positive Z.
        if (Input.GetAxis("K2_MoveLeaderY") > 0)
        {
            doMove = true;
            displacement += Vector3.forward * (speed);
        }
        if (Input.GetAxis("K2_MoveLeaderY") < 0)
        {
            doMove = true;
            displacement += Vector3.forward * (-speed);
        }

        if (Input.GetAxis("K2_MoveLeaderX") > 0)
        {
            doMove = true;
            displacement += Vector3.right * speed;
        }
        if (Input.GetAxis("K2_MoveLeaderX") < 0) 
        {
            doMove = true;
            displacement += Vector3.right * (-speed);
        }

        //New end

        if (doMove)
        {
            // doMove is true only when some axis is non-zero; the per-second displacement is
            // scaled by deltaTime.
            MoveIfUnobstructed(this.transform.position + displacement * Time.deltaTime);
        }

        bool doMoveChasee = false;

        Vector3 displacementFlock = Vector3.zero;

        // The flock axes are crossed: K2_MoveFlockX drives Z, with negative values moving toward
        // positive Z, and K2_MoveFlockY drives X.
        if (Input.GetAxis("K2_MoveFlockX") < 0)
        {
            doMoveChasee = true;
            displacementFlock += Vector3.forward * (GetDisplacementSpeed());
        }

        if (Input.GetAxis("K2_MoveFlockX") > 0)
        {
            doMoveChasee = true;
            displacementFlock += Vector3.forward * (-GetDisplacementSpeed());
        }

        if (Input.GetAxis("K2_MoveFlockY") > 0)
        {
            doMoveChasee = true;
            displacementFlock += Vector3.right * (GetDisplacementSpeed());
        }

        if (Input.GetAxis("K2_MoveFlockY") < 0)
        {
            doMoveChasee = true;
            displacementFlock += Vector3.right * (-GetDisplacementSpeed());
        }

        if (doMoveChasee)
        {
            // No diagonal reduction applies to the chasee; it moves at GetDisplacementSpeed on
            // each axis.
            UpdateChaseeDisplacement(myChasee.transform.position + displacementFlock * Time.deltaTime);
        }

        // Each button acts only on the frame it is first pressed.
        if (Input.GetButtonDown("K2_Dash"))
            GameManager.Instance.GetPlayerMob(myPlayerIndex).Dash();

        if (Input.GetButtonDown("K2_MapMode"))
            GameManager.Instance.GetPlayerManager(myPlayerIndex).myGUIManager.SwitchMapMode();
    }
}
