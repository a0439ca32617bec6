// Stand-in for the sniper kit (its gun handler, damage receiver and action camera): only what the scripts ask of it.
using UnityEngine;

public class GunHanddle : MonoBehaviour
{
    [SerializeField] private bool currentGunZoomed;

    public bool isCurrentGunZoomed()
    {
        return currentGunZoomed;
    }

    /// <summary>Stops the smart bullet's turning; nothing when there is none.</summary>
    public void StopTurning()
    {
        if (SmartBullet.instance != null)
        {
            SmartBullet.instance.StopTurning();
        }
    }
}

/// <summary>Takes a hit for the bot on the same object.</summary>
public class DamageManager : MonoBehaviour
{
    public void ApplyDamage(int damage, Vector3 velocity, float distance)
    {
        GetComponent<Bot>().DamageBot(damage);
    }
}

public class AS_ActionCamera : MonoBehaviour
{
    public void TimeSetNow(float timeScale)
    {
        Time.timeScale = timeScale;
    }
}
