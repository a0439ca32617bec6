/*
 * Starts the track named music at volume 0.7 when the scene begins.
 */
using PoliceSniper;
using UnityEngine;

public class MusicToggler : MonoBehaviour
{
    void Start()
    {
         AudioManager.PlayMusic("music",0.7f);
    }

}
