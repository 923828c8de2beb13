/*
 * Runs a group-then-knockout tournament for one user-chosen team. Teams are loaded from assets and
 * drawn into groups by level, and every match the user is not in is simulated. The user's own
 * result arrives as a PlayerPrefs integer, stored through SaveCurrentMatchResult before
 * PlayUserTeamGroupMatch or GoToNextPlayOffStage is called. Progress is packed into a static
 * ChampionshipData and written to a binary file after each settled step, and an "isStarted"
 * PlayerPrefs flag marks that a save exists. The expected order is InitializeChampionshipFeatures,
 * then SelectUserTeam, then StartNewChampionship or ContinueChampionship, with StartPlayOff once
 * the group stage reports completion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class Championship : MonoBehaviour
{
    public static event Action OnChampionshipStarted;
    public static event Action OnGroupStageCompleted;
    public static event Action OnPlayOffStageStarted;
    public static event Action OnFinalMatchLeft;
    public static event Action OnMatchCompleted;
    public static event Action OnUserLose;
    public static event Action OnUserWon;
    public static event Action OnUserTookSecondPlace;

    //Singleton

    public static Championship Instance;

    public TeamModel UserTeamModel
    {
        get { return _userTeamModel; }
    }

    public Match<TeamModel> CurrentMatch
    {
        get { return _currentMatch; }
    }

    public Team[] AllTeams
    {
        get { return _allTeams; }
    }

    /// <summary>
    /// True once stage 0 exists. InitializePlayOffStages refills the array with nulls, so a new
    /// championship reads as group stage until StartPlayOff builds slot 0.
    /// </summary>
    public bool InPlayOff
    {
        get { return (_playOffStages[0] != null);}
    }

    /// <summary>
    /// Reads the "isStarted" flag. It is 1 after any SaveChampionshipData and 0 after
    /// DeleteChampionship. It is also 0 when the flag was never set, since that is GetInt's
    /// default.
    /// </summary>
    public int ChampionshipMarker
    {
        get { return GetChampionshipMarker(); }
    }

    public int CurrentPlayOffStage
    {
        get { return _currentPlayOffStage; }
    }

    //Cache

    [SerializeField]
    private ChampionshipView _view;

    [SerializeField]
    private string _inViewTitle = "Championship - World";

    /// <summary>
    /// Snapshot that is written to and read from the binary save. PackChampionshipData and
    /// UnPackChampionshipData copy each field to and from the matching private field, so a new
    /// field must be added to both.
    /// </summary>
    [Serializable]
    public class ChampionshipData
    {
        public TeamModel[] AllTeams;
        public TeamModel UserTeam;
        public Match<TeamModel> CurrentMatch;
        public Group<TeamModel> UserTeamGroup;
        public int CurrentPlayOffStage;

        public bool IsActive;

        public Group<TeamModel>[] Groups = new Group<TeamModel>[ChampionshipParameters.Groups];
        public PlayOffStage<TeamModel>[] PlayOffStages = new PlayOffStage<TeamModel>[ChampionshipParameters.PlayOffStages];         
    }

    //Fields

    private static ChampionshipData _championshipData = new ChampionshipData();

    private Team[] _allTeams;
    private Team _userTeam;

    private TeamModel[] _allTeamModels;
    private TeamModel _userTeamModel;

    private Match<TeamModel> _currentMatch;

    /// <summary>
    /// Built by GenerateGroups. Each group's Teams array is re-sorted in place, so index order
    /// follows the TeamModel comparison only after SortTeamsInGroups.
    /// </summary>
    private Group<TeamModel>[] _groups = new Group<TeamModel>[ChampionshipParameters.Groups];
    private Group<TeamModel> _userTeamGroup;

    /// <summary>
    /// Slot k holds the k-th knockout round and stays null until that round is generated.
    /// GoToNextPlayOffStage fills slot _currentPlayOffStage + 1 before advancing the index.
    /// </summary>
    private PlayOffStage<TeamModel>[] _playOffStages = new PlayOffStage<TeamModel>[ChampionshipParameters.PlayOffStages];
    private int _currentPlayOffStage;

    /// <summary>
    /// Parallel to _playOffStages: entry k is the MatchView array that draws stage k.
    /// </summary>
    private List<MatchView[]> _playOffStageMatchViews = new List<MatchView[]>(ChampionshipParameters.PlayOffStages);

    /// <summary>
    /// Cleared when the user is eliminated or the final is settled. The play-off methods check it
    /// after each step and stop before building or drawing a next stage.
    /// </summary>
    private bool _isActive;

    private int _maxTeamLevel;
    private int _teamsInGroupCount;
    private int _groupsCount;
    private int _teamsInGroupToPlayOffCount;
    private int _playOffStagesCount;

    /// <summary>
    /// The first instance stays in the static Instance, and the GameObject of any later one is
    /// destroyed.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }
    }

    private void Start()
    {
        if (OnChampionshipStarted != null)
        {
            OnChampionshipStarted();
        }
    }

    /// <summary>
    /// Must run before SelectUserTeam and StartNewChampionship. The parameters size the team
    /// checks, the view list maps stages to match views, and the team models are what
    /// SelectUserTeam searches.
    /// </summary>
    public void InitializeChampionshipFeatures()
    {
        InitializeChampionshipParameters();
        InitializePlayOffStageMatchViews();
        InitializeTeams();
    }

    /// <summary>
    /// Requires a selected user team. Every group except the user's is simulated to completion at
    /// once. PrepareUserTeamMatch then picks the user's first match, saves and draws the group
    /// view.
    /// </summary>
    public void StartNewChampionship()
    {
        _isActive = true;

        GenerateGroups();
        InitializeUserTeamGroup();
        InitializePlayOffStages();
        SimulateGroupsMatches(includeUserGroup: false);

        UpdateData();
    }

    /// <summary>
    /// Restores the save and redraws. A stored result of None means the current match is not yet
    /// played, so it stops there. Otherwise the pending result goes through the group path or the
    /// play-off path, matching the saved phase.
    /// </summary>
    public void ContinueChampionship()
    {
        LoadChampionship();

        if (LoadLastMatchResult() == MatchResult.None)
        {
            return;
        }

        if (!InPlayOff)
        {
            PlayUserTeamGroupMatch();
        }
        else
        {
            GoToNextPlayOffStage();
        }
    }

    public void DeleteChampionship()
    {
        ClearChampionship();
    }

    /// <summary>
    /// In the group phase, PrepareUserTeamMatch recomputes the current match and saves again. In
    /// the play-off phase, the user's match is taken from the saved current stage and every stage
    /// up to it is drawn.
    /// </summary>
    private void LoadChampionship()
    {
        LoadChampionshipData();

        if (!InPlayOff)
        {
            UpdateData();
        }
        else
        {
            if (OnPlayOffStageStarted != null)
            {
                OnPlayOffStageStarted();
            }

            SetUserTeamCurrentMatchInPlayOff();
            UpdatePlayOffView();
            UpdateCurrentUserMatchView();
        }
    }

    private void UpdateData()
    {
        PrepareUserTeamMatch();
    }

    /// <summary>
    /// Order matters here. The stored result is applied first, then the other matches get random
    /// results, so the final check and the winner list see a fully settled stage. The index rises
    /// only after the next stage is built in slot index + 1. The save comes last, so a reload
    /// resumes in the new stage.
    /// </summary>
    public void GoToNextPlayOffStage()
    {
        SimulateUserMatch(LoadLastMatchResult());
        SimulateCurrentPlayOffStageMatches(includeUserTeamMatch: false);

        CheckForFinalMatchResult();         
        if (!_isActive)
        {
            return;
        }

        StartNextPlayOffStage();
        if (!_isActive)
        {
            return;
        }

        _currentPlayOffStage++;
        SetUserTeamCurrentMatchInPlayOff();

        UpdateCurrentUserMatchView();
        UpdatePlayOffView();

        SaveChampionshipData();
    }

    /// <summary>
    /// The qualifiers form stage 0 with the index still 0. If the user did not qualify,
    /// StartFirstPlayOffStage raises OnUserLose and clears _isActive, and nothing is saved.
    /// </summary>
    public void StartPlayOff()
    {
        StartFirstPlayOffStage();

        if (!_isActive)
        {
            return;
        }

        SetUserTeamCurrentMatchInPlayOff();
        SaveChampionshipData();

        UpdateCurrentUserMatchView();
        UpdatePlayOffView();
    }

    private void UpdateGroupStageView()
    {
        UpdateInChampionshipViewTitle();

        UpdateCurrentUserMatchView();
        UpdateGroupView();
    }

    /// <summary>
    /// Draws stages 0 through the current one, so every slot up to _currentPlayOffStage must be
    /// non-null.
    /// </summary>
    private void UpdatePlayOffView()
    {
        for (var i = 0; i <= _currentPlayOffStage; i++)
        {
            UpdatePlayOffStageView(_playOffStageMatchViews[i], _playOffStages[i].Matches);
        }
    }

    public void SelectUserTeam(string shortName)
    {
        // First throws when no model has this short name, so the models must already be loaded.
        SetUserTeam(_allTeamModels.First(v => v.ShortName == shortName));
    }

    private void InitializeChampionshipParameters()
    {
        _maxTeamLevel = ChampionshipParameters.MaxTeamLevel;
        _teamsInGroupCount = ChampionshipParameters.TeamsInGroup;
        _groupsCount = ChampionshipParameters.Groups;
        _teamsInGroupToPlayOffCount = ChampionshipParameters.TeamsInGroupToPlayOff;
        _playOffStagesCount = ChampionshipParameters.PlayOffStages;
    }

    private void InitializeTeams()
    {
        LoadAllTeams();
        InitializeAllTeamModels();
    }

    /// <summary>
    /// Loads every Team asset under Resources/ActiveTeams. The count check only logs and does not
    /// stop initialization. With the default parameters, 8 × 4 = 32 teams are expected.
    /// </summary>
    private void LoadAllTeams()
    {
        _allTeams = Resources.LoadAll<Team>("ActiveTeams/");

        if (_allTeams == null)
        {
            Debug.Log("Cannot load teams!");
        }
        else if (_allTeams.Length != _groupsCount * _teamsInGroupCount)
        {
            Debug.Log("Incorrect number of teams!");
        }
    }

    private void InitializeAllTeamModels()
    {
        _allTeamModels = new TeamModel[_allTeams.Length];

        for(var i = 0; i < _allTeams.Length; i++)
        {
            // ResetData runs before Model is read, so each model starts from the team's reset
            // state.
            _allTeams[i].ResetData();
            _allTeamModels[i] = _allTeams[i].Model;
        }
    }
        
    private void SortTeamsInGroups()
    {
        for (var i = 0; i < _groups.Length; i++)
        {
            _groups[i].Sort();
        }
    }

    private void SetCurrentMatch(Match<TeamModel> match)
    {
        _currentMatch = match;
    }

    private void SetUserTeam(TeamModel team)
    {
        _userTeamModel = team;
    }

    private void InitializeUserTeamGroup()
    {
        // Find yields null when no group holds the user's model.
        _userTeamGroup = _groups.ToList().Find(v => v.Teams.Contains(_userTeamModel));
    }

    private void InitializePlayOffStageMatchViews()
    {
        // The order of these four additions is what ties the view arrays to stage indices 0 to 3.
        _playOffStageMatchViews.Add(_view.PlayOff.FirstPlayOffStageMatchViews);
        _playOffStageMatchViews.Add(_view.PlayOff.SecondPlayOffStageMatchViews);
        _playOffStageMatchViews.Add(_view.PlayOff.QuaterFinalMatchViews);
        _playOffStageMatchViews.Add(_view.PlayOff.FinalMatchView);
    }

    private void InitializePlayOffStages()
    {
        _currentPlayOffStage = 0;
        _playOffStages = new PlayOffStage<TeamModel>[ChampionshipParameters.PlayOffStages];
    }

    /// <summary>
    /// Expects the user's result to be stored already. That result settles the current match, and
    /// the same round's other pairing is simulated. The stored result is then reset to None so a
    /// reload does not apply it twice, and the next user match is prepared.
    /// </summary>
    public void PlayUserTeamGroupMatch()
    {
        SimulateUserMatch(LoadLastMatchResult());
        SimulateUnPlayedOneDayMatchesInUserTeamGroup();

        if (OnMatchCompleted != null)
        {
            OnMatchCompleted();
        }

        SaveCurrentMatchResult(MatchResult.None);

        PrepareUserTeamMatch();
    }

    /// <summary>
    /// Takes the first unplayed user match in generation order. When none remain, the groups are
    /// sorted and drawn and OnGroupStageCompleted fires, without saving. Otherwise the new current
    /// match is saved.
    /// </summary>
    private void PrepareUserTeamMatch()
    {
        var matches = GetUnplayedUserTeamMatchesInGroup();

        if (matches.Length == 0)
        {
            SortTeamsInGroups();
            UpdateGroupStageView();

            if (OnGroupStageCompleted != null)
            {
                OnGroupStageCompleted();
            }

            return;
        }

        SetCurrentMatch(matches[0]);
        SortTeamsInGroups();
        SaveChampionshipData();

        UpdateGroupStageView();
    }

    /// <summary>
    /// Scans the whole stage. If no match holds the user, _currentMatch keeps its previous value.
    /// </summary>
    private void SetUserTeamCurrentMatchInPlayOff()
    {
        for (var j = 0; j < _playOffStages[_currentPlayOffStage].Matches.Length; j++)
        {
            if (IsUserMatch(_playOffStages[_currentPlayOffStage].Matches[j]))
            {
                SetCurrentMatch(_playOffStages[_currentPlayOffStage].Matches[j]);
            }
        }
    }

    private Match<TeamModel>[] GetUnplayedUserTeamMatchesInGroup()
    {
        return _userTeamGroup.Matches.ToList().FindAll(v => ((v.Result == MatchResult.None) && (v.HomeTeam == _userTeamModel)) ||
            ((v.Result == MatchResult.None) && (v.GuestTeam == _userTeamModel))).ToArray();
    }

    private void SimulateUserMatch(MatchResult matchResult)
    {
        _currentMatch.SimulateMatch(matchResult);

        MatchesCounter.IncrementMatches();
    }

    /// <summary>
    /// With four teams per group, leaving out both teams of the current match leaves only one
    /// possible pairing. For example, current A–B leaves C–D, if it is still unplayed.
    /// </summary>
    private void SimulateUnPlayedOneDayMatchesInUserTeamGroup()
    {
        var matches = _userTeamGroup.Matches.ToList().FindAll(v => (v.Result == MatchResult.None));
        var unPlayedMatches = matches.FindAll(v => v.HomeTeam != _currentMatch.HomeTeam
            && v.HomeTeam != _currentMatch.GuestTeam
            && v.GuestTeam != _currentMatch.HomeTeam
            && v.GuestTeam != _currentMatch.GuestTeam);

        SimulateMatches(unPlayedMatches);
    }

    /// <summary>
    /// At start includeUserGroup is false, so afterwards the user's group is the only one with
    /// unplayed matches.
    /// </summary>
    private void SimulateGroupsMatches(bool includeUserGroup)
    {
        for (var i = 0; i < _groups.Length; i++)
        {
            if (!includeUserGroup && IsUserGroup(_groups[i]))
            {
                continue;
            }

            SimulateMatchesInGroup(_groups[i]);
        }
    }

    private static void SimulateMatchesInGroup(Group<TeamModel> group)
    {
        SimulateMatches(group.Matches);
    }

    private static void SimulateMatches(IList<Match<TeamModel>> matches)
    {
        for(var i = 0; i < matches.Count; i++)
        {
            matches[i].SimulateMatch();
        }
    }
    private bool IsUserGroup(Group<TeamModel> group)
    {
        return group == _userTeamGroup;
    }

    private bool IsUserMatch(Match<TeamModel> match)
    {
        return (match.HomeTeam == _userTeamModel || match.GuestTeam == _userTeamModel);
    }

    private void SimulateCurrentPlayOffStageMatches(bool includeUserTeamMatch)
    {
        var matches = _playOffStages[_currentPlayOffStage].Matches;

        for (var i = 0; i < matches.Length; i++)
        {
            if (!includeUserTeamMatch && IsUserMatch(matches[i]))
            {
                continue;
            }

            // Non-user matches get random results here. The user's match was already settled from
            // the stored result.
            matches[i].SimulateMatch(insertRandomResult: true);
        }
    }

    private void StartFirstPlayOffStage()
    {
        // Takes the first qualifiers of each group array, which PrepareUserTeamMatch sorted when
        // the group stage ended. The list is then sorted again with TeamModel's comparison before
        // stage 0 is built.
        var teams = GetTeamsForPlayOff();

        if (!teams.Contains(_userTeamModel))
        {
            if (OnUserLose != null)
            {
                OnUserLose();
            }

            _isActive = false;
            return;
        }

        Array.Sort(teams);
        GeneratePlayOff(teams);
    }

    private void StartNextPlayOffStage()
    {
        // Resetting first means a reload in the next stage waits for a new result.
        SaveCurrentMatchResult(MatchResult.None);

        if (_currentPlayOffStage == _playOffStagesCount)
        {
            _isActive = false;
            return;
        }
        
        // The current stage's winners, in match order, become the next stage's teams. If the user
        // is not among them, OnUserLose fires and the run ends.
        var teams = GetPlayOffStageWinners(_playOffStages[_currentPlayOffStage].Matches);

        if (!teams.Contains(_userTeamModel))
        {
            if (OnUserLose != null)
            {
                OnUserLose();
            }

            _isActive = false;
            return;
        }

        if (!_isActive)
        {
            return;
        }

        GenerateNextPlayOffStage(teams);
    }

    /// <summary>
    /// Raises OnFinalMatchLeft only when the current index is the last stage, which is 3 with four
    /// stages.
    /// </summary>
    public void CheckForFinalMatch()
    {
        if (_currentPlayOffStage == _playOffStagesCount - 1 && OnFinalMatchLeft != null)
        {
            OnFinalMatchLeft();
        }
    }

    private bool NextMatchIsFinal()
    {
        return (_currentPlayOffStage == _playOffStagesCount - 1);
    }

    private void CheckForFinalMatchResult()
    {
        // Runs after the current stage's matches are settled. A non-None result in the last stage
        // ends the run; the user wins as home with Win or as guest with anything else, draws
        // included, as in the earlier stages.
        if (_currentPlayOffStage >= _playOffStagesCount - 1 && _currentMatch.Result != MatchResult.None)
        {
            _isActive = false;

            if (((_currentMatch.HomeTeam == _userTeamModel) && (_currentMatch.Result == MatchResult.Win)) 
                || ((_currentMatch.GuestTeam == _userTeamModel) && (_currentMatch.Result != MatchResult.Win)))
            {

                if (OnUserWon != null)
                {
                    // The victory counter is incremented only inside this check, so it depends on
                    // OnUserWon having a subscriber.
                    PlayerStatisticsHandler.IncrementTournamentVictories();
                    OnUserWon();
                }
            }
            else
            {
                if (OnUserTookSecondPlace != null)
                {
                    OnUserTookSecondPlace();
                }
            }
        }
    }

    private void GeneratePlayOff(TeamModel[] teams)
    {
        // Called from StartFirstPlayOffStage with index 0. Only this first stage is built with
        // includeStageInfo.
        _playOffStages[_currentPlayOffStage] = new PlayOffStage<TeamModel>(teams, includeStageInfo: true);
    }

    private void GenerateNextPlayOffStage(TeamModel[] teams)
    {
        _playOffStages[_currentPlayOffStage + 1] = new PlayOffStage<TeamModel>(teams);
    }

    /// <summary>
    /// With 8 groups and 2 qualifiers each, this gives 16 teams: group A's first two, then group
    /// B's first two, and so on.
    /// </summary>
    private TeamModel[] GetTeamsForPlayOff()
    {
        var teams = new TeamModel[_groupsCount * _teamsInGroupToPlayOffCount];
        var startIndex = 0;

        for (var i = 0; i < _groups.Length; i++)
        {
            for (var j = 0; j < _teamsInGroupToPlayOffCount; j++)
            {
                teams[startIndex++] = _groups[i].Teams[j];
            }
        }
        
        return teams;
    }

    /// <summary>
    /// Result Win sends the home team through, and every other result, draws included, sends the
    /// guest. That gives one team per match, so 8 matches yield the 8 teams of the next stage.
    /// </summary>
    private static TeamModel[] GetPlayOffStageWinners(IList<Match<TeamModel>> matches)
    {
        var teams = new TeamModel[matches.Count];

        for (var i = 0; i < matches.Count; i++)
        {
            if (matches[i].Result == MatchResult.Win)
            {
                teams[i] = matches[i].HomeTeam;
            }
            else
            {
                teams[i] = matches[i].GuestTeam;
            }
        }

        return teams;
    }

    /// <summary>
    /// Splits the teams into levels 0..MaxTeamLevel/2 and the rest, and reorders each pool with
    /// Shuffle. Each group's front half comes from the lower pool, and its back half, from the end
    /// inward, from the higher pool. With MaxTeamLevel 3 the pools are levels 0–1 and 2–3: group 0
    /// gets lower[0] and lower[1] in slots 0 and 1, and higher[0] and higher[1] in slots 3 and 2.
    /// Each pool needs 8 × 4 / 2 = 16 teams.
    /// </summary>
    private void GenerateGroups()
    {
        var startIndex = 0;

        var shuffledLessTeams = GetTeamsByLevelRange(0, _maxTeamLevel / 2);
        var shuffledMoreTeams = GetTeamsByLevelRange(_maxTeamLevel / 2 + 1, _maxTeamLevel);

        new System.Random().Shuffle(shuffledLessTeams);
        new System.Random().Shuffle(shuffledMoreTeams);

        for (var i = 0; i < _groupsCount; i++)
        {
            var group = new TeamModel[_teamsInGroupCount];

            for (var j = 0; j < _teamsInGroupCount / 2; j++)
            {
                group[j] = shuffledLessTeams[startIndex];
                group[_teamsInGroupCount - 1 - j] = shuffledMoreTeams[startIndex];

                startIndex++;
            }

            _groups[i] = new Group<TeamModel>(group, i);
        }
    }

    /// <summary>
    /// Both bounds are inclusive, and teams keep their _allTeamModels order within each level.
    /// </summary>
    private TeamModel[] GetTeamsByLevelRange(int startLevel, int endLevel)
    {
        var list = new List<TeamModel>();

        for (var i = startLevel; i <= endLevel; i++)
        {
            list.AddRange(GetTeamsByLevel(i));
        }

        return list.ToArray();
    }

    private TeamModel[] GetTeamsByLevel(int level)
    {
        return _allTeamModels.ToList().FindAll(v => v.Level == level).ToArray();
    }

    //Loading, saving and resetting tournament progress

    public void SaveCurrentMatchResult(MatchResult matchResult)
    {
        // The pending user result lives in PlayerPrefs, apart from the binary save. Storing None
        // marks that no result is pending.
        PlayerPrefs.SetInt(ChampionshipParameters.LastMatchResultSaveKey, (int)matchResult);
    }

    private MatchResult LoadLastMatchResult()
    {
        // GetInt returns 0 for a missing key, and that 0 is cast to MatchResult unchanged.
        return (MatchResult)PlayerPrefs.GetInt(ChampionshipParameters.LastMatchResultSaveKey);
    }

    /// <summary>
    /// Packs the live fields into the static snapshot and writes "/save.binary". Only then is
    /// isStarted set to 1.
    /// </summary>
    public void SaveChampionshipData()
    {
        PackChampionshipData();
        DataManagingUtility<ChampionshipData>.SaveDataWithBinarryFormatter(_championshipData, "/save.binary");

        SetChampionshipStateMarker();
    }

    private void LoadChampionshipData()
    {
        // The private fields take the loaded values in place of those built by InitializeTeams.
        _championshipData = DataManagingUtility<ChampionshipData>.LoadDataWithBinarryFormatter("/save.binary");
        
        UnPackChampionshipData();
    }

    private void PackChampionshipData()
    {
        _championshipData.AllTeams = _allTeamModels;
        _championshipData.CurrentMatch = _currentMatch;
        _championshipData.CurrentPlayOffStage = _currentPlayOffStage;
        _championshipData.Groups = _groups;
        _championshipData.IsActive = _isActive;
        _championshipData.PlayOffStages = _playOffStages;
        _championshipData.UserTeam = _userTeamModel;
        _championshipData.UserTeamGroup = _userTeamGroup;
    }

    private void UnPackChampionshipData()
    {
        _allTeamModels = _championshipData.AllTeams;
        _currentMatch = _championshipData.CurrentMatch;
        _currentPlayOffStage = _championshipData.CurrentPlayOffStage;
        _groups = _championshipData.Groups;
        _isActive = _championshipData.IsActive;
        _playOffStages = _championshipData.PlayOffStages;
        _userTeamModel = _championshipData.UserTeam;
        _userTeamGroup = _championshipData.UserTeamGroup;
    }

    /// <summary>
    /// Deletes the save file, sets isStarted to 0 and stores None as the pending result.
    /// </summary>
    private void ClearChampionship()
    {
        DataManagingUtility<ChampionshipData>.ClearData("/save.binary");
        PlayerPrefs.SetInt("isStarted", 0);
        Debug.Log("Is Started was set to 0");
        SaveCurrentMatchResult(MatchResult.None);
        Debug.Log("Current match result was reset");
    }

    private void SetChampionshipStateMarker()
    {
        PlayerPrefs.SetInt("isStarted", 1);
    }

    private int GetChampionshipMarker()
    {
        return PlayerPrefs.GetInt("isStarted");
    }

    //View updating

    private void UpdateInChampionshipViewTitle()
    {
        _view.SetChampionshipTitle(_inViewTitle);
    }

    private void UpdateCurrentUserMatchView()
    {
        UpdateCurrentUserMatchView(_currentMatch);
    }

    /// <summary>
    /// Names are upper-cased. Highlight slot 0 is the home team and slot 1 the guest.
    /// </summary>
    private void UpdateCurrentUserMatchView(Match<TeamModel> match)
    {
        _view.Match.SetHomeTeamIcon(GetTeamUiIconByCountry(match.HomeTeam.TeamCountry));
        _view.Match.SetHomeTeamName(match.HomeTeam.Name.ToUpper());

        _view.Match.SetGuestTeamIcon(GetTeamUiIconByCountry(match.GuestTeam.TeamCountry));
        _view.Match.SetGuestTeamName(match.GuestTeam.Name.ToUpper());

        _view.Match.SetMatchResult(match.Result);

        HighlightUserTeamInMatch(_view.Match, match);
    }

    /// <summary>
    /// Row i shows _userTeamGroup.Teams[i] at position i + 1, so the group must be sorted first.
    /// Other rows are unhighlighted only when flagged, because UnHighlight subtracts the font delta
    /// on every call.
    /// </summary>
    private void UpdateGroupView()
    {
        for (var i = 0; i < _teamsInGroupCount; i++)
        {
            var teamView = _view.Group.TeamsInGroup[i];
            var teamModel = _userTeamGroup.Teams[i];

            if (teamModel.ShortName == _userTeamModel.ShortName)
            {
                UIUtil.HighlightTarget(teamView, 0);
            }
            else if (teamView.IsHighlighted)
            {
                UIUtil.UnHighlightTarget(teamView, 0);
            }

            UpdateTeamInGroupView(teamView, teamModel, i + 1);
        }

        _view.Group.GroupLabel.text = _userTeamGroup.GroupChar.ToString().ToUpper();
    }

    private static void UpdateTeamInGroupView(GroupView.TeamInGroupView teamView, TeamModel teamModel, int position)
    {
        teamView.SetDraws(teamModel.Draw);
        teamView.SetIcon(GetTeamUiIconByCountry(teamModel.TeamCountry));
        teamView.SetLoses(teamModel.Lose);
        teamView.SetMatches(teamModel.Matches);
        teamView.SetName(teamModel.Name.ToUpper());
        teamView.SetPoints(teamModel.Points);
        teamView.SetPosition(position);
        teamView.SetWins(teamModel.Won);
    }

    private void UpdatePlayOffStageView(IList<MatchView> matchViews, IList<Match<TeamModel>> matchModels)
    {
        for(var i = 0; i < matchViews.Count; i++)
        {
            UpdateMatchInPlayOffView(matchViews[i], matchModels[i]);
        }
    }

    private void UpdateMatchInPlayOffView(MatchView matchView, Match<TeamModel> matchModel)
    {
        // While the current stage is the last, every drawn stage shows country names; before that,
        // they show short names.
        if (NextMatchIsFinal())
        {
            matchView.SetHomeTeamName(matchModel.HomeTeam.TeamCountry.ToString());
            matchView.SetGuestTeamName(matchModel.GuestTeam.TeamCountry.ToString());
        }
        else
        {
            matchView.SetHomeTeamName(matchModel.HomeTeam.ShortName);
            matchView.SetGuestTeamName(matchModel.GuestTeam.ShortName);
        }

        matchView.SetHomeTeamIcon(GetTeamUiIconByCountry(matchModel.HomeTeam.TeamCountry));
        matchView.SetGuestTeamIcon(GetTeamUiIconByCountry(matchModel.GuestTeam.TeamCountry));

        matchView.SetMatchResult(matchModel.Result);

        matchView.SetMask(matchModel.Result);

        HighlightUserTeamInMatch(matchView, matchModel);
    }

    /// <summary>
    /// Matches teams by ShortName. Each slot is set explicitly, so a reused view drops highlights
    /// left from an earlier match.
    /// </summary>
    private void HighlightUserTeamInMatch(MatchView matchView, Match<TeamModel> match)
    {
        if (match.HomeTeam.ShortName == _userTeamModel.ShortName)
        {
            UIUtil.HighlightTarget(matchView, 0);
        }
        else
        {
            UIUtil.UnHighlightTarget(matchView, 0);
        }

        if (match.GuestTeam.ShortName == _userTeamModel.ShortName)
        {
            UIUtil.HighlightTarget(matchView, 1);
        }
        else
        {
            UIUtil.UnHighlightTarget(matchView, 1);
        }
    }

    public void SetSecondPlaceTeamInfo()
    {
        // Fills the result screen from the user's model through the UIController singleton.
        UIController.Instance.SecondPlaceIconHolder.sprite = GetTeamUiIconByCountry(_userTeamModel.TeamCountry);
        UIController.Instance.SecondPlaceNameHolder.text = _userTeamModel.Name.ToUpper();
    }

    public void SetWonTeamInfo()
    {
        UIController.Instance.WonIconHolder.sprite = GetTeamUiIconByCountry(_userTeamModel.TeamCountry);
        UIController.Instance.WonNameHolder.text = _userTeamModel.Name.ToUpper();
    }

    private static Sprite GetTeamUiIconByCountry(Country country)
    {
        // Loads "Icons/Icon_" plus the country's enum name from Resources. Resources.Load returns
        // null when no sprite exists.
        return Resources.Load<Sprite>("Icons/Icon_" + country);
    }
}
