/*
 * Tuning asset holding a global cosmonaut speed and wait value, a list of per-level settings, and
 * episodes that group levels by inclusive start and end numbers.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Settings", menuName = "SETTINGS", order = 1)]
public class SETTINGS : ScriptableObject
{
    public float speedCosmonaut;
    public int secondWait;
    public List<LevelSettings> level;

    public List<Episode> episodeLvl;
}
[System.Serializable]
public class LevelSettings
{
    public List<PositionCosmonaut> cosmonauts;
    public float speedRocket;
    public int coins;
    /// <summary>
    /// Uses the same left/right enum for the rocket's starting side that earthDirection uses for
    /// spin.
    /// </summary>
    public logicRocket positionRocket;
    public logicRocket earthDirection;
    public float earthSpeed;
    public bool bonusModul;
}
/// <summary>
/// Side the rocket train starts from, and the way the planet spins.
/// </summary>
public enum logicRocket
{
    left,
    right
}
[System.Serializable]
public class Episode
{
    public int startLvl;
    public int endLvl;
}
[System.Serializable]
public class PositionCosmonaut
{
    public int position;
}
