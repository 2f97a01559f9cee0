/*
 * Keyboard controls read through cInput: each frame, unless auto-walk is on, it moves the leader
 * and the chasee target from separate axis pairs and handles dash, map mode and three item
 * buttons. Start sets the control scheme before the base Start runs.
 */
using UnityEngine;

public class TargetControllerKeyboard : TargetController
{
    public override void Start()
    {
        controlScheme = ControlScheme.Keyboard;
        base.Start();
    }

    public override void Update()
    {
        base.Update();

        if (!autoWalk)
        {
            //New input movement method
            float speed = GetSpeed();

            //Kalo lagi diagonal, kecepatan diagonal/kecepatan lurus = akar dari 2
            if (cInput.GetAxis("VerticalLeader") != 0 && cInput.GetAxis("HorizontalLeader") != 0)
            {
                // Per-axis speed becomes speed divided by the fourth root of 2; for speed 10 that
                // is sqrt(100 / 1.414), about 8.41 on each axis.
                speed = Mathf.Sqrt((speed * speed) / (Mathf.Sqrt(2)));
            }

            Vector3 displacement = Vector3.zero;

            // A positive vertical axis moves toward negative Z; the horizontal axis maps directly
            // to X.
            if (cInput.GetAxis("VerticalLeader") > 0)
                displacement += Vector3.forward * (-speed);
            if (cInput.GetAxis("VerticalLeader") < 0)
                displacement += Vector3.forward * (speed);
            if (cInput.GetAxis("HorizontalLeader") > 0)
                displacement += Vector3.right * speed;
            if (cInput.GetAxis("HorizontalLeader") < 0)
                displacement += Vector3.right * (-speed);
            //New end

            if (displacement != Vector3.zero)
            {
                // Displacement is per second, so it is scaled by deltaTime and passed on as the
                // target position.
                MoveIfUnobstructed(this.transform.position + displacement * Time.deltaTime);
            }

            Vector3 displacementFlock = Vector3.zero;

            // The mob axes use the same mapping at GetDisplacementSpeed, without the diagonal
            // reduction, and shift the chasee's position.
            if (cInput.GetAxis("VerticalMob") > 0)
                displacementFlock += Vector3.forward * (-GetDisplacementSpeed());
            if (cInput.GetAxis("VerticalMob") < 0)
                displacementFlock += Vector3.forward * (GetDisplacementSpeed());
            if (cInput.GetAxis("HorizontalMob") > 0)
                displacementFlock += Vector3.right * (GetDisplacementSpeed());
            if (cInput.GetAxis("HorizontalMob") < 0)
                displacementFlock += Vector3.right * (-GetDisplacementSpeed());

            if (displacementFlock != Vector3.zero)
            {
                UpdateChaseeDisplacement(myChasee.transform.position + displacementFlock * Time.deltaTime);
            }

            // Buttons use GetButtonDown, so each press acts once, on the frame it starts.
            if (cInput.GetButtonDown("Dash"))
                GameManager.Instance.GetPlayerMob(myPlayerIndex).Dash();

            if (cInput.GetButtonDown("MapMode"))
                GameManager.Instance.GetPlayerManager(myPlayerIndex).myGUIManager.SwitchMapMode();

            if (cInput.GetButtonDown("ItemBomb"))
                Singleton<ItemManager>.Instance.Useitem(itemType.Bomb);

            if (cInput.GetButtonDown("ItemShield"))
                Singleton<ItemManager>.Instance.Useitem(itemType.Shield);

            if (cInput.GetButtonDown("ItemHealing"))
                Singleton<ItemManager>.Instance.Useitem(itemType.Healing);
        }
    }
}
