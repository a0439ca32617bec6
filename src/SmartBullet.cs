/*
 * Drives a player-steered bullet in slow motion: Shoot starts the flight and slows time to a
 * tenth, FixedUpdate pushes the bullet along its facing on each physics step, and the Turn methods
 * spin it about the vertical axis. A wall or bot hit, or flying past maxDistance, ends the flight
 * through Die.
 */
using PoliceSniper;
using UnityEngine;

public class SmartBullet : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awoken bullet.
    /// </summary>
    public static SmartBullet instance;

    [SerializeField] private Rigidbody rb;

    [SerializeField] private float bulletSpeed = 10f;
    [SerializeField] private float maxDistance = 100f;

    private bool isShooted;
    private Vector3 startPosition;
    private float turnPower;

    [SerializeField] private GameObject bloodFx, rockFx;

    private void Awake()
    {
        instance = this;


        startPosition = transform.position;
    }

    public void Shoot()
    {
      
        isShooted = true;
        Time.timeScale = 0.1f;
    }

    private void FixedUpdate()
    {
        if (isShooted)
        {
            // Velocity is rebuilt on every step from transform.forward, so any yaw from TurnRight
            // or TurnLeft bends the path.
            rb.velocity = transform.forward * bulletSpeed;

            if ((transform.position - startPosition).magnitude > maxDistance)
            {
                Die();
            }
        }
    }

    public void TurnRight(float pwr)
    {
        rb.angularVelocity = new Vector3(0,pwr*Time.deltaTime,0);
    }


    public void TurnLeft(float pwr)
    {
        rb.angularVelocity = new Vector3(0, -pwr * Time.deltaTime, 0);
    }

     public void StopTurning()
    {
        rb.angularVelocity = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Hands control back to the game, removes the bullet and tells the bullet camera to stop
    /// following it.
    /// </summary>
    private void Die()
    {
        GameManager.instance.TryReturnToGame();
        Destroy(gameObject);
        SmartBulletCam.instance.StopHere();
    }

    

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Finish") || other.CompareTag("Bot"))
        {

            if (other.CompareTag("Finish"))
            {
                Debug.Log("Попал в стенку");
                Instantiate(rockFx, transform.position, transform.rotation);
            }

            if (other.CompareTag("Bot"))
            {
                Debug.Log("Попал в ботов");
                other.GetComponent<DamageManager>().ApplyDamage(100, transform.position, 1);
                Instantiate(bloodFx, transform.position, transform.rotation);
            }
            Die();
        }
    }
}
