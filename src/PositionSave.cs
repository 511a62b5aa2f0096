using UnityEngine;

public class PositionSave : MonoBehaviour
{
    private Transform savedTransform;

    public void SavePosition()
    {
        savedTransform = transform;

    }

    public void RestorePosition()
    {        
            transform.position = savedTransform.position;
            transform.rotation = savedTransform.rotation;
            transform.localScale = savedTransform.localScale;
    }
}
