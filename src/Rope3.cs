/*
 * Simulates a hanging rope as 15 point sections using Verlet integration in each physics step, and
 * draws it with a LineRenderer every frame. The first section is pinned to
 * whatTheRopeIsConnectedTo. The others move by their implied velocity plus gravity, then are
 * pulled back to 0.5 units apart over twenty relaxation passes. The hanging object is placed on
 * the last section and turned to face the one above it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rope3 : MonoBehaviour
{
    
    public Transform whatTheRopeIsConnectedTo;
    public Transform whatIsHangingFromTheRope;
    List<RopeSection> allRopeSections = new List<RopeSection>();
    float ropeSectionLength = 0.5f;

    LineRenderer lineRenderer;

    /// <summary>
    /// Stores the current and previous positions; velocity is their difference, so setting both to
    /// the same value starts a section at rest.
    /// </summary>
    public struct RopeSection
    {
        public Vector3 pos;
        public Vector3 oldPos;

        public RopeSection(Vector3 pos)
        {
            this.pos = pos;
            oldPos = pos;
        }

        public static readonly RopeSection zero = new RopeSection(Vector3.zero);
    }

    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();

        //Creating Sections
        Vector3 ropeStartPoint = whatTheRopeIsConnectedTo.position;

        for (int i = 0; i < 15; ++i)
        {
            allRopeSections.Add(new RopeSection(ropeStartPoint));
            ropeStartPoint.y -= ropeSectionLength;
        }
    }
    
    void Update()
    {
        
        DisplayRope();
        // Needs at least two sections, which the fixed count of 15 provides.
        whatIsHangingFromTheRope.position = allRopeSections[allRopeSections.Count - 1].pos;
        whatIsHangingFromTheRope.LookAt(allRopeSections[allRopeSections.Count - 2].pos);
    }

    private void FixedUpdate()
    {
        UpdateRopeSimulation();
    }

    /// <summary>
    /// After integration, twenty passes of the stretch constraint run, so the rope converges toward
    /// its fixed section length.
    /// </summary>
    void UpdateRopeSimulation()
    {
        //Moving Sections
        Vector3 forceGravity = new Vector3(0f, -9.81f, 0f);

        float timeFixedDelta = Time.fixedDeltaTime;        

        var firstSection = allRopeSections[0];
        firstSection.pos = whatTheRopeIsConnectedTo.position;
        // RopeSection is a struct, so the list indexer returns a copy and the change must be
        // written back.
        allRopeSections[0] = firstSection;

        for (var i = 1; i < allRopeSections.Count; ++i)
        {
            var ropeSection = allRopeSections[i];
            // Verlet step: movement since the last step acts as the velocity, so no separate
            // velocity is stored.
            Vector3 velocity = ropeSection.pos - ropeSection.oldPos;
            ropeSection.oldPos = ropeSection.pos;
            ropeSection.pos += velocity;
            ropeSection.pos += forceGravity * timeFixedDelta;
            allRopeSections[i] = ropeSection;
        }

        //Add constraints between Sections
        for (int i = 0; i < 20; ++i)
            ImplementMaximumStretch();

    }

    /// <summary>
    /// Each pass walks the pairs from the top down, moving points so that each gap returns toward
    /// 0.5. Later pairs see corrections already made to earlier ones.
    /// </summary>
    void ImplementMaximumStretch()
    {
        for(int i = 0; i < allRopeSections.Count - 1; ++i)
        {
            var topSection = allRopeSections[i];
            var bottomSection = allRopeSections[i + 1];

            float currentRopeLength = (topSection.pos - bottomSection.pos).magnitude;
            float distanceToCorrect = Mathf.Abs(currentRopeLength - ropeSectionLength);

            Vector3 howMuchFix = Vector3.zero;
            if(currentRopeLength > ropeSectionLength)
            {
                // Too long: points from bottom to top, which pulls the bottom up and the top down.
                howMuchFix = (topSection.pos - bottomSection.pos).normalized;
            }
            else if(currentRopeLength < ropeSectionLength)
            {
                // Too short: points from top to bottom, which pushes the two points apart.
                howMuchFix = (bottomSection.pos - topSection.pos).normalized;
            }
            else
            {
                continue;
            }

            // For a gap of 0.7, the correction has length 0.2. Each point moves 0.1, leaving them
            // 0.5 apart.
            Vector3 Correction = howMuchFix * distanceToCorrect;            

            // The top pair contains the pinned anchor, so only the lower point moves, by the full
            // correction.
            if(i != 0)
            {//Correct the movement of two Sections when maximum length stretched
                bottomSection.pos += Correction * 0.5f;
                allRopeSections[i + 1] = bottomSection;

                topSection.pos -= Correction * 0.5f;
                allRopeSections[i] = topSection;
            }
            else
            {//Correct the position from the point of holding the rope
                bottomSection.pos += Correction;
                allRopeSections[i + 1] = bottomSection;
            }
        }
    }

    void DisplayRope()
    {
        float ropeWidth = 0.2f;
        lineRenderer.startWidth = ropeWidth;
        lineRenderer.endWidth = ropeWidth;

        // Copies section positions into an array in order from anchor to end, which is the point
        // order the LineRenderer draws.
        var ropePositions = new Vector3[allRopeSections.Count];
        for (int i = 0; i < allRopeSections.Count; ++i)
            ropePositions[i] = allRopeSections[i].pos;

        lineRenderer.positionCount = ropePositions.Length;
        lineRenderer.SetPositions(ropePositions);
    }
}
