/*
 * One group: it keeps the team array it is given and builds a single round-robin over it at
 * construction. It sorts that same array in place for standings, and takes its letter from its
 * index.
 */
using System;
using UnityEngine;

[Serializable]
public class Group<T> where T: TeamModel
{
    private readonly Match<T>[] _matches;
    private readonly T[] _teams;

    private readonly char[] _groupChars = new[] { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H' };

    public Group(T[] teams, int index)
    {
        _teams = teams;
        _matches = GetGeneratedMatches();
        // Index 0..7 maps to A..H, and any other index throws.
        GroupChar = _groupChars[index];
    }

    public T[] Teams
    {
        get { return _teams; }
    }

    public Match<T>[] Matches
    {
        get { return _matches; }
    }

    public char GroupChar { get; private set; }

    /// <summary>
    /// Pairs come out as (0,1), (0,2), (0,3), (1,2), (1,3), (2,3), with the lower index at home.
    /// This runs before any sort, so later sorts reorder Teams but not the pairings already built.
    /// </summary>
    public Match<T>[] GetGeneratedMatches()
    {
        var matches = new Match<T>[ChampionshipParameters.InGroupMatches];
        var matchIndex = 0;

        for (var i = 0; i < ChampionshipParameters.TeamsInGroup; i++)
        {
            for (var j = i + 1; j < ChampionshipParameters.TeamsInGroup; j++)
            {
                matches[matchIndex++] = new Match<T>(_teams[i], _teams[j]);
            }
        }
        
        return matches;
    }

    /// <summary>
    /// Sorts in place with T's comparison. Championship afterwards reads the first entries as
    /// qualifiers.
    /// </summary>
    public void Sort()
    {
        Array.Sort(Teams);
    }

    /// <summary>
    /// Returns this same instance after sorting, not a copy.
    /// </summary>
    public Group<T> GetSortedInstance()
    {
        Sort();

        return this;
    }
}
