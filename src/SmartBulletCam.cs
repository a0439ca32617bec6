/*
 * Runs a chase camera for the bullet: ShowBullet swaps this camera in for the FPS and gun cameras
 * and starts following a target. StopHere ends the following at once, and after half a second
 * TurnOffCam switches back to the FPS camera only.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmartBulletCam : MonoBehaviour
{

    public static SmartBulletCam instance;

    [SerializeField] private Camera cam;
    [SerializeField] private Camera fpsCam, gunCam;

    private Transform target;
    private bool isShowing;

    private void Awake()
    {
        instance = this;
    }

    public void ShowBullet(Transform newTarget)
    {
        target = newTarget;

        isShowing = true;

        cam.enabled = true;
        fpsCam.enabled = false;
        gunCam.enabled = false;
    }

    public void StopHere()
    {
        isShowing = false;

        StartCoroutine(StopPause());
    }

    IEnumerator StopPause()
    {


        yield return new WaitForSeconds(0.5f);

        TurnOffCam();
    }

    private void TurnOffCam()
    {
        target = null;

        isShowing = false;

        cam.enabled = false;

        fpsCam.enabled = true;
    }

    private void LateUpdate()
    {
        if (isShowing)
        {
            // Sits one unit behind the target and 0.1 units above it, then faces it.
            transform.position = target.position - target.forward + target.up * 0.1f;
            transform.LookAt(target);
        }
    }

   
}
