/*
 * Serializable holder of inspector-assigned UI parts: the title text, the current-match view, the
 * group table and the play-off bracket. Championship reaches them through the read-only properties
 * and SetChampionshipTitle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ChampionshipView
{
    [SerializeField]
    private Text _titleHolder;

    [SerializeField]
    private MatchView _currentMatchView;

    [SerializeField]
    private GroupView _groupView;

    [SerializeField]
    private PlayOffView _playOffView;

    public MatchView Match
    {
        get { return _currentMatchView; }
    }

    public GroupView Group
    {
        get { return _groupView; }
    }

    public PlayOffView PlayOff
    {
        get { return _playOffView; }
    }

    public void SetChampionshipTitle(string title)
    {
        _titleHolder.text = title;
    }            
}
