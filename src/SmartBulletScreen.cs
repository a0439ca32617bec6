/*
 * On every enable, halts gun turning and switches each button's interactable off and then on,
 * resetting its state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmartBulletScreen : MonoBehaviour
{
    [SerializeField] private  GunHanddle gunHandle;
    [SerializeField] private Button[] buttons;

    private void OnEnable()
    {
        gunHandle.StopTurning();

        for (int a = 0; a < buttons.Length; a++)
        {
            buttons[a].interactable = false;
            buttons[a].interactable = true;
        }
        
    }

}
