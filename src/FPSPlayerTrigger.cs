/*
 * Runs scripted scene transitions when the player walks into tagged trigger volumes: moving
 * between the city, basement, HQ and warehouse, swapping the walking player for a drivable
 * vehicle, or updating the objective panel. OnTriggerEnter matches the collider's tag. For most
 * tags it increments the GameController's parking counter, deactivates the trigger, destroys the
 * trigger's first child and starts a coroutine. Most coroutines follow the same pattern: fade,
 * lock camera rotation through CameraControl.IsPlayerRotate, wait one second, teleport the player
 * and toggle scene roots, then unlock and fade back. Start must run before any trigger fires,
 * because every branch goes through the cached GameController reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FPSPlayerTrigger : MonoBehaviour {

    /// <summary>
    /// Found by the "GameController" tag in Start; every trigger branch and coroutine reads scene
    /// objects and positions through it.
    /// </summary>
    GameController main;
    FPSRigidBodyWalker FPSWalkerComponent;
    SmoothMouseLook SmoothMouseLookScript;

    /// <summary>
    /// The lookup order matters: main must be assigned before the third line can read its
    /// FPSCamera. If no object carries the tag, the GetComponent call on the null result throws.
    /// </summary>
    private void Start()
    {
        main = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        FPSWalkerComponent = this.gameObject.GetComponent<FPSRigidBodyWalker>();
        SmoothMouseLookScript = main.FPSCamera.GetComponent<SmoothMouseLook>();
    }

    /// <summary>
    /// Each check is a separate if rather than else-if. A collider has only one tag, so at most one
    /// branch runs per entry.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        // TakePosition stops auto sprint and hands control back to the player. It is the
        // counterpart of the warehouse sequence, which turns controls off and auto sprint on. It
        // does not touch the parking counter.
        if(other.tag == "TakePosition")
        {
            FPSWalkerComponent.IsAutoSprint = false;
            main.ControllsOn();
            other.gameObject.SetActive(false);
            // The trigger object is already inactive here, but its transform can still be read, so
            // Wait can copy its yaw.
            StartCoroutine(Wait(other.gameObject));
           
        }


        if(other.tag == "LeaveBasement")
        {
            main.ParkingCounterIncrement();
            other.gameObject.SetActive(false);
            Destroy(other.gameObject.transform.GetChild(0).gameObject);
            StartCoroutine(WaitForLeavingBasement());
        }


        if (other.tag == "EnterBasement")
        {
            main.ParkingCounterIncrement();
            other.gameObject.SetActive(false);
            Destroy(other.gameObject.transform.GetChild(0).gameObject);
            StartCoroutine(WaitForEnterBasement());

        }


        if (other.tag == "GetInHummer")
        {
            main.ParkingCounterIncrement();
            other.gameObject.SetActive(false);
            Destroy(other.gameObject.transform.GetChild(0).gameObject);
            StartCoroutine(WaitForGetInHummer());

        }


        if (other.tag == "GetInHQ")
        {
            main.ParkingCounterIncrement();
            other.gameObject.SetActive(false);
            Destroy(other.gameObject.transform.GetChild(0).gameObject);
            StartCoroutine(WaitForGetInHQ());

        }


        if (other.tag == "GetOutHQ")
        {
            main.ParkingCounterIncrement();
            other.gameObject.SetActive(false);
            Destroy(other.gameObject.transform.GetChild(0).gameObject);
            StartCoroutine(WaitForGetOutHQ());

        }

        if (other.tag == "TakingInstructions")
        {
            main.ParkingCounterIncrement();
            other.gameObject.SetActive(false);
            Destroy(other.gameObject.transform.GetChild(0).gameObject);
            StartCoroutine(WaitForInstructions(other.gameObject));

        }


        // Unlike the other scene triggers, ReportBoss does not increment the parking counter.
        if (other.tag == "ReportBoss")
        {
            other.gameObject.SetActive(false);
            Destroy(other.gameObject.transform.GetChild(0).gameObject);
            StartCoroutine(WaitForBossReport());

        }


        if (other.tag == "GetInTruck")
        {
            main.ParkingCounterIncrement();
            other.gameObject.SetActive(false);
            Destroy(other.gameObject.transform.GetChild(0).gameObject);
            StartCoroutine(GetInTruckWait());

        }


        // ShowObjective only changes the UI text and panel. It starts no coroutine, increments no
        // counter and leaves the trigger's children in place.
        if (other.tag == "ShowObjective")
        {
            other.gameObject.SetActive(false);
            main.ObjectiveText.text = "Now Pick The Bat First To Start The Training...";
            main.ObjectivePanelFPS.SetActive(true);
            main.LiveObjText.text = "Pick Bat";

        }


        if (other.tag == "GetInWareHouse")
        {
            main.ParkingCounterIncrement();
            other.gameObject.SetActive(false);
            Destroy(other.gameObject.transform.GetChild(0).gameObject);
            StartCoroutine(GetInWareHouseWait());

        }
    }


    IEnumerator GetInWareHouseWait()
    {
        // BeginFade(1) starts a fade that the BeginFade(-1) at the end of the coroutine reverses.
        // The one-second wait below gives it time before the player is moved.
        main.Fade.BeginFade(1);
        // Camera rotation stays locked while the player is teleported and re-aimed. It is released
        // half a second after the scene swap.
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = true;
        yield return new WaitForSeconds(1.0f);
        main.FPSPlayerForBackSwitch.transform.position = main.PlayerWareHouseEnterPosition.transform.position;
        // The mouse-look yaw is overwritten with the target's local Y angle, so the player faces
        // the entry marker's direction instead of keeping the old heading.
        main.FPSCamera.GetComponent<SmoothMouseLook>().rotationX = main.PlayerWareHouseEnterPosition.transform.localEulerAngles.y;
        main.WareHouseInterior.SetActive(true);
        main.PentagonCity.SetActive(false);
        main.PentagonTraffic.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = false;
        main.FPSPlayerForBackSwitch.GetComponent<FPSPlayer>().IsCover = true;
        yield return new WaitForSeconds(0.5f);
        // The flag is set and controls are switched off before the fade-in. Two seconds after the
        // fade-in begins, auto sprint turns on, and the player runs until a TakePosition trigger
        // turns it off.
        StaticVariables.IsWithInWareHouse = true;
        main.ControllsOff();
        main.CommonControlsFPSOFF();
        main.Fade.BeginFade(-1);
        yield return new WaitForSeconds(2.0f);
        FPSWalkerComponent.IsAutoSprint = true;
    }



    IEnumerator GetInTruckWait()
    {
        main.Fade.BeginFade(1);
        // Making the walker's Rigidbody kinematic stops forces from moving it during the swap to
        // the vehicle.
        main.FPSPlayerForBackSwitch.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(1.0f);
        // The drivable truck takes the static model's position and rotation before it is
        // activated, so it appears exactly where the model stood.
        main.Model_Truck.SetActive(false);
        main.Player_Truck.transform.position = main.Model_Truck.transform.position;
        main.Player_Truck.transform.rotation = main.Model_Truck.transform.rotation;
        main.Player_Truck.SetActive(true);
        main.RccMainCamera.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        // The walking player is switched off only after a second wait, while the fade from the
        // start of this coroutine is still in effect.
        main.FPSGameObjectOff();
        main.Fade.BeginFade(-1);
    }

    IEnumerator WaitForGetOutHQ()
    {
        main.Fade.BeginFade(1);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = true;
        yield return new WaitForSeconds(1.0f);
        main.FPSPlayerForBackSwitch.transform.position = main.PlayerHQExitPosition.transform.position;
        main.FPSCamera.GetComponent<SmoothMouseLook>().rotationX = main.PlayerHQExitPosition.transform.localEulerAngles.y;
        main.PentagonCity.SetActive(true);
        main.PentagonTraffic.SetActive(true);
        main.HQ.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = false;

        // Only levels 4 and 7 place the hummer outside HQ. They use HummerPositions[3] and
        // HummerPositions[6], so that array needs at least seven entries for these levels.
        if(StaticVariables.levelId == 4 || StaticVariables.levelId == 7)
        {
            main.HummerModel.transform.position = main.HummerPositions[StaticVariables.levelId - 1].transform.position;
            main.HummerModel.transform.rotation = main.HummerPositions[StaticVariables.levelId - 1].transform.rotation;
            main.HummerModel.SetActive(true);
        }

        yield return new WaitForSeconds(0.5f);
        main.Fade.BeginFade(-1);
    }




    /// <summary>
    /// This sequence does not swap scenes. The player is teleported to the trigger's own position
    /// and turned to its yaw.
    /// </summary>
    IEnumerator WaitForInstructions(GameObject other)
    {
        main.Fade.BeginFade(1);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = true;
        yield return new WaitForSeconds(1.0f);
        main.FPSPlayerForBackSwitch.transform.position = other.transform.position;
        main.FPSCamera.GetComponent<SmoothMouseLook>().rotationX = other.transform.localEulerAngles.y;
        yield return new WaitForSeconds(1.0f);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = false;
        // In level 2, arriving at the instruction point sets the shared IsBossMove flag while the
        // screen is still faded.
        if (StaticVariables.levelId == 2)
        {
            StaticVariables.IsBossMove = true;
        }
        main.Fade.BeginFade(-1);
    }


    /// <summary>
    /// This sequence only fades out and, two seconds later, back in. Nothing is moved or toggled.
    /// </summary>
    IEnumerator WaitForBossReport()
    {
        main.Fade.BeginFade(1);
        yield return new WaitForSeconds(2.0f);
        main.Fade.BeginFade(-1);
    }


    IEnumerator WaitForGetInHQ()
    {
        main.Fade.BeginFade(1);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = true;
        yield return new WaitForSeconds(1.0f);
        main.FPSPlayerForBackSwitch.transform.position = main.PlayerHQEnterPosition.transform.position;
        main.FPSCamera.GetComponent<SmoothMouseLook>().rotationX = main.PlayerHQEnterPosition.transform.localEulerAngles.y;
        main.PentagonCity.SetActive(false);
        main.PentagonTraffic.SetActive(false);
        main.HQ.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = false;
        // The hummer model is hidden while the player is inside HQ. WaitForGetOutHQ shows it again
        // only for levels 4 and 7.
        main.HummerModel.SetActive(false);
        main.Fade.BeginFade(-1);
    }

    /// <summary>
    /// The yaw is applied at once. After a 0.01 second delay, rotation is unlocked, SmoothMouseLook
    /// is re-enabled and the player is put into the zoomed state. There is no fade.
    /// </summary>
    IEnumerator Wait(GameObject other)
    {
        main.FPSCamera.GetComponent<SmoothMouseLook>().rotationX = other.transform.localEulerAngles.y;
        yield return new WaitForSeconds(0.01f);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = false;
        main.FPSCamera.GetComponent<SmoothMouseLook>().enabled = true;
        main.FPSPlayerForBackSwitch.GetComponent<FPSPlayer>().zoomed = true;

    }

    IEnumerator WaitForLeavingBasement()
    {
        main.Fade.BeginFade(1);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = true;
        yield return new WaitForSeconds(1.0f);
        main.FPSPlayerForBackSwitch.transform.position = main.PlayerBasementExitPosition.transform.position;
        main.FPSCamera.GetComponent<SmoothMouseLook>().rotationX = main.PlayerBasementExitPosition.transform.localEulerAngles.y;
        main.Basement.SetActive(false);
        main.PentagonCity.SetActive(true);
        main.PentagonTraffic.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = false;
        // The index here is used without a level check, so levelId must be at least 1 and within
        // the array length. For example, level 3 reads HummerPositions[2].
        main.HummerModel.transform.position = main.HummerPositions[StaticVariables.levelId - 1].transform.position;
        main.HummerModel.transform.rotation = main.HummerPositions[StaticVariables.levelId - 1].transform.rotation;
        main.HummerModel.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        main.Fade.BeginFade(-1);
    }

    IEnumerator WaitForEnterBasement()
    {
        main.Fade.BeginFade(1);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = true;
        yield return new WaitForSeconds(1.0f);
        main.FPSPlayerForBackSwitch.transform.position = main.PlayerBaseEnterPosition.transform.position;
        main.FPSCamera.GetComponent<SmoothMouseLook>().rotationX = main.PlayerBaseEnterPosition.transform.localEulerAngles.y;
        main.Basement.SetActive(true);
        main.PentagonCity.SetActive(false);
        main.PentagonTraffic.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        main.FPSCamera.transform.GetChild(0).gameObject.GetComponent<CameraControl>().IsPlayerRotate = false;
        // The parked hummer is hidden while the player is in the basement. WaitForLeavingBasement
        // shows it again at the level's position.
        main.HummerModel.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        main.Fade.BeginFade(-1);
    }


    IEnumerator WaitForGetInHummer()
    {
        main.Fade.BeginFade(1);
        // The walker's physics is frozen here for the same reason as in GetInTruckWait.
        main.FPSPlayerForBackSwitch.GetComponent<Rigidbody>().isKinematic = true;
        yield return new WaitForSeconds(1.0f);
        // The drivable hummer copies the pose of the static model that was placed on leaving the
        // basement or HQ, and then replaces it.
        main.HummerModel.SetActive(false);
        main.PlayerHummer.transform.position = main.HummerModel.transform.position;
        main.PlayerHummer.transform.rotation = main.HummerModel.transform.rotation;
        main.PlayerHummer.SetActive(true);
        main.RccMainCamera.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        // The walking player is turned off after the vehicle camera is already active, and only
        // then does the fade reverse.
        main.FPSGameObjectOff();
        main.Fade.BeginFade(-1);
    }

}
