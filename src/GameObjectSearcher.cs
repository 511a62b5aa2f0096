/*
 * Collects into the public actors list every descendant of this object, at any depth, whose tag
 * equals a given string, walking the hierarchy depth-first. Start runs one search when searchTag
 * is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectSearcher : MonoBehaviour
{
    public List<GameObject> actors = new List<GameObject>();
    public string searchTag;

    private void Start()
    {
        if (searchTag != null)
        {
            FindObjectwithTag(searchTag);
        }
    }

    public void FindObjectwithTag(string _tag)
    {
        // Clearing first makes each search replace the previous results instead of appending to
        // them.
        actors.Clear();
        Transform parent = transform;
        GetChildObject(parent, _tag);
    }

    public void GetChildObject(Transform parent, string _tag)
    {
        int i = 0;

        for (i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.tag == _tag)
            {
                actors.Add(child.gameObject);
            }
            if (child.childCount > 0)
            {
                // Recursing into children finds grandchildren too, and a match is added before its
                // own children.
                GetChildObject(child, _tag);
            }
        }
    }
}
