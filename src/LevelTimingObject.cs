/*
 * Holds one level's display name, number, status flags, recorded times and attempt count as plain
 * fields with no behaviour.
 */
using UnityEngine;
using TMPro;

public class LevelTimingObject : MonoBehaviour
{

    public string levelDisplayName;
    public string lastTimeMessage;
    public bool currentLevel = false;
    public bool previousLevel = false;
    public bool completedLevel = false;
    public int levelNumber;
    public float timeFirst;
    public float timeLatest;
    public float timeBest;
    public float timeCurrent;
    public int attempts;

}
