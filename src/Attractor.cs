using UnityEngine;

/// <summary>
/// Every frame, each attractor pulls its own rigidbody toward every other attractor.
/// </summary>
public class Attractor : MonoBehaviour
{
    //rigidbody that we want to store
    public Rigidbody rb;
    //rigidbody that we want to store
    public Rigidbody playerRB;
    //rigidbody that we want to store
    public Rigidbody gravitySphereRB;
    //Force stored
    public float thisForce;
    //the Gravitational Constant
    //its an arbitrarily defined number - bigger than let's say G = 1 where masses between .5 to 3.5 are reasonable otherwise very large / small
    private const float G = 667.4f;

    /// <summary>
    /// The attractor whose rb is gravitySphereRB never calls Attract, so it gets no force from this
    /// script.
    /// </summary>
    void FixedUpdate()
    {
        //Uses Find Object of Type Attractor to identify all instances of the Attractor script and loops across them and applies a force to this attractor type of on the other attractor type objects based on mass and distance with the Attract method as long as the other attractor type isn't this one - which just adds a physics force to that player - "thisRigidBody.AddForce(force)."
        foreach (Attractor attractor in FindObjectsOfType<Attractor>())
        {
            // FindObjectsOfType runs every physics step, so cost grows with scene size.
            if (rb != gravitySphereRB && attractor != this)
            {
                Attract(attractor);
            }
        }
    }

    /// <summary>
    /// The force goes on rb, this object's body, pointing toward objToAttract.
    /// </summary>
    void Attract(Attractor objToAttract)
    {
        //gets the rigidbody of the other object
        Rigidbody thisRigidBody = objToAttract.rb;

        //Finds the direction (vector) from this shape to the other shape
        Vector3 direction = objToAttract.transform.position - rb.transform.position;

        //distance of the direction r
        float distance = direction.magnitude;

        //calculation for the scalar (or numeric) value of the force of the attraction F -Newtons gravitational formula F = Gm_1m_2/r^2 -
        //use Mathf.Pow(distance, 2f) to square the distance 
        float force = G * ((rb.mass * thisRigidBody.mass) / Mathf.Pow(distance, 2f));

        //calculation for the vector represented value of the force of the attraction forceVector - F = (Gm_1m_2/r^2)*r_hat where r_hat = dir/r or normalized from r so...
        Vector3 forceVector = direction.normalized * force;
        //get the force out and apply it to add a physics force to that player - "thisRigidBody.AddForce(force).
        rb.AddForce(forceVector);        

        //gets the force that the player rigidbody is putting on the large sphere for use in the screen - the other way - the sphere on the player one below is covered by the same statement as below
        if (rb == playerRB && objToAttract.rb == gravitySphereRB)
        {
            thisForce = force;
        }

        //gets the force that the sphere is putting on the player for use in the screen
        if (rb == gravitySphereRB && objToAttract.rb == playerRB)
        {
            thisForce = force;
        }
    }
}
