/*
 * Component whose Awake is empty; attaching it does nothing.
 */
using UnityEngine;

public class GameCenterInit : MonoBehaviour {

    void Awake () {
	}
}
