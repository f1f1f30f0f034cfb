/*
 * Moves the object straight toward the waypoints transform each frame and spins its wheels,
 * halting once within minDist.
 */
using UnityEngine;

public class CarMovementScript : MonoBehaviour
{

    public GameObject waypoints;

    float dist;
    public float minDist;
    public float speed;

    public Transform[] wheels;

    [SerializeField]
    private float Wspeed;


	// Use this for initialization
	void Start ()
    {
		
	}

    // Update is called once per frame
    void Update()
	{

		dist = Vector3.Distance (this.gameObject.transform.position, waypoints.transform.position);

        foreach (Transform wheel in wheels)
        {
            // Turns each wheel Wspeed degrees about its local x axis per frame, not per second.
            wheel.Rotate(Wspeed, 0, 0);
        }
		if (dist > minDist)
        {
            Move();      
        }
        else
        {
            // Zeroing Wspeed stops the wheel spin; nothing here sets it back.
            Wspeed = 0;
        }

	}

    public void Move()
    {
        this.gameObject.transform.LookAt(waypoints.transform.position);

        // Runs after LookAt, so forward points at the waypoint; with speed 5 and a 0.02 s frame
        // the step is 0.1 units.
        this.gameObject.transform.position += this.gameObject.transform.forward * speed * Time.deltaTime;
    }
}
