/*
 * Each physics step either hands this Rigidbody back to Unity's built-in gravity or, when the
 * static normal-gravity switch is off, turns that off and applies its own force along the line
 * between this body and the object named GravityPointSphere.
 */
using UnityEngine;

public class NewGravity : MonoBehaviour
{
    public Rigidbody rb;
    public Rigidbody gravitySphereRB;
    public GameObject gravitySphereObject;
    public float thisForce;
    private const float G = 667.4f; // simulated gravitation constant
    private const float standardGravity = 9.8f; // normal gravitation on earth

    void Start()
    {
        
    }

    void OnEnable()
    {
        rb = GetComponent<Rigidbody>();
        gravitySphereObject = GameObject.Find("GravityPointSphere");
        // Throws if no active object has that name, since Find then returns null.
        gravitySphereRB = gravitySphereObject.GetComponent<Rigidbody>();

    }

    void FixedUpdate()
    {
        if (SwitchGravityType.normalGravity)
        {
            rb.useGravity = true;
        }

        else
        {
            rb.useGravity = false;
            Vector3 distance = rb.transform.position - gravitySphereRB.transform.position ;
            float r = distance.magnitude; // distance
            float force = (G * (rb.mass*gravitySphereRB.mass)) / Mathf.Pow(r, 2); // simulated gravitation
            force = (standardGravity * rb.mass); // normal gravity on earth
            // Example: a mass of 2 gives 9.8 × 2 = 19.6 along the unit vector pointing from the
            // sphere to this body.
            Vector3 gravityForce = distance.normalized * force;

            rb.AddForce(gravityForce);
            thisForce = force;
        }
    }
}
