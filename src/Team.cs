using UnityEngine;

/// <summary>
/// A team asset; its model carries the figures of the running championship.
/// </summary>
public class Team : ScriptableObject
{
    [SerializeField]
    private TeamModel _model;

    public TeamModel Model
    {
        get { return _model; }
    }

    public void ResetData()
    {
        _model.Matches = 0;
        _model.Won = 0;
        _model.Draw = 0;
        _model.Lose = 0;
        _model.Points = 0;
    }
}
