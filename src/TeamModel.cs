/*
 * Holds a team's fixed details and its figures in the running championship. The fixed details are
 * serialized fields set from asset data. Match changes the figures, and Team.ResetData sets them
 * back to 0. CompareTo orders teams by points, highest first.
 */
using System;
using UnityEngine;

/// <summary>
/// A team and its figures in the running championship. Array.Sort ranks the most points first.
/// </summary>
[Serializable]
public class TeamModel : IComparable<TeamModel>
{
    [SerializeField]
    private string _name;

    [SerializeField]
    private string _shortName;

    [SerializeField]
    private Country _teamCountry;

    [SerializeField]
    private int _level;

    public string Name
    {
        get { return _name; }
    }

    public string ShortName
    {
        get { return _shortName; }
    }

    public Country TeamCountry
    {
        get { return _teamCountry; }
    }

    public int Level
    {
        get { return _level; }
    }

    public int Matches { get; set; }

    public int Won { get; set; }

    public int Draw { get; set; }

    public int Lose { get; set; }

    public int Points { get; set; }

    public int CompareTo(TeamModel other)
    {
        // The comparison is reversed so that a sort puts more points first. For example, if this
        // team has 9 points and the other 6, 6.CompareTo(9) is -1, so this team sorts first. Teams
        // with equal points compare as 0.
        return other.Points.CompareTo(Points);
    }
}
