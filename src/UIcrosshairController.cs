/*
 * Switches between a zoom crosshair and a simple crosshair and shows at most one of them.
 * ShowScopeOfCurrentGun asks the gun handler which one fits, and HideAllCrosshairs clears both.
 */
using UnityEngine;

public class UIcrosshairController : MonoBehaviour
{
    public static UIcrosshairController instance;

    [SerializeField] private GameObject zoomScope;
    [SerializeField] private GameObject simpleScope;

    [SerializeField] private GunHanddle gunHanddle;

    private void Awake()
    {
        // The static instance points at the last awoken controller, and the simple scope is the
        // starting view.
        instance = this;
        ShowSimpleScope();
    }
    public void ShowZoomScope()
    {
        simpleScope.SetActive(false);
        zoomScope.SetActive(true);
    }
    public void ShowSimpleScope()
    {
        simpleScope.SetActive(true);
        zoomScope.SetActive(false);
    }

    public void ShowScopeOfCurrentGun()
    {
        bool isZoomed = gunHanddle.isCurrentGunZoomed();

        if (isZoomed) ShowZoomScope();
        else ShowSimpleScope();
    }

    public void HideAllCrosshairs()
    {
        simpleScope.SetActive(false);
        zoomScope.SetActive(false);
    }
}
