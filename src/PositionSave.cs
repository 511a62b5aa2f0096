/*
 * Stores the world position, rotation and local scale on request and puts them back when
 * RestorePosition is called.
 */
using UnityEngine;

public class PositionSave : MonoBehaviour
{
    private Vector3 savedPosition, savedScale;
    private Quaternion savedRotation;

    public void SavePosition()
    {
        savedPosition = transform.position; savedRotation = transform.rotation; savedScale = transform.localScale;

    }

    /// <summary>
    /// Before any SavePosition call the stored values are their defaults, so this would zero
    /// position and scale.
    /// </summary>
    public void RestorePosition()
    {        
            transform.position = savedPosition;
            transform.rotation = savedRotation;
            transform.localScale = savedScale;
    }
}
