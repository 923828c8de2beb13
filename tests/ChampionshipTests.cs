using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the screen as the example does: its objects made through the stand-in, its buttons
/// called on Championship, and what it shows read back from the save and the views.
/// </summary>
public class ChampionshipTests : IDisposable
{
    /// <summary>
    /// Event names in the order they were raised; tests check membership or exact sequences.
    /// </summary>
    private readonly List<string> _events = new List<string>();
    private readonly List<Action> _unsubscriptions = new List<Action>();

    public ChampionshipTests()
    {
        // GetEvents lists the public events; passing null as the target below only works for
        // static ones.
        foreach (var info in typeof(Championship).GetEvents())
        {
            // Each iteration has its own info, so each handler records the name of the event it is
            // attached to.
            Action handler = () => _events.Add(info.Name);
            info.AddEventHandler(null, handler);
            // The removal must use this same delegate instance; a new lambda would not match, and
            // the handler would keep adding names in later tests.
            _unsubscriptions.Add(() => info.RemoveEventHandler(null, handler));
        }
    }

    public void Dispose()
    {
        // xUnit builds a new test class instance per test and calls this after each one.
        _unsubscriptions.ForEach(v => v());
    }

    private static Championship Open()
    {
        // Leftover screens from earlier tests are destroyed and Instance is cleared, so the new
        // component becomes the instance; as the first test shows, a Championship added while one
        // is registered does not survive.
        foreach (var old in UnityEngine.Object.FindObjectsOfType<Championship>())
        {
            UnityEngine.Object.DestroyObject(old.gameObject);
        }

        Championship.Instance = null;

        // The UIController is kept across tests and only created when none exists.
        if (UIController.Instance == null)
        {
            new GameObject("UIController").AddComponent<UIController>();
        }

        var championship = new GameObject("Championship").AddComponent<Championship>();
        // Open itself does not delete the save, so the resume test can reopen one written before.
        championship.InitializeChampionshipFeatures();

        return championship;
    }

    private static Championship StartNew()
    {
        var championship = Open();
        // The old save is deleted first, so every test starts from a new draw with Brazil, short
        // name BRA, as the user's team.
        championship.DeleteChampionship();
        championship.SelectUserTeam("BRA");
        championship.StartNewChampionship();

        return championship;
    }

    private static Championship.ChampionshipData LoadSave()
    {
        // Each call reads the file again; tests compare teams across loads, or with live objects,
        // by ShortName, and by reference only within one load.
        return DataManagingUtility<Championship.ChampionshipData>.LoadDataWithBinarryFormatter("/save.binary");
    }

    private static Text FindText(string name)
    {
        // Labels are named by their field path under Championship; Single throws when no label or
        // more than one has the name, failing the test.
        return UnityEngine.Object.FindObjectsOfType<Text>().Single(v => v.name == name);
    }

    /// <summary>
    /// The stored result is the home team's, as the match scene stores it. Only the user's side of
    /// the current match stays highlighted, whichever side the user played before.
    /// </summary>
    private static void Play(Championship championship, bool userWins)
    {
        // The stored result is from the home side: user at home and winning gives Win, user as
        // guest and winning gives Lose, user as guest and losing gives Win.
        var userIsHome = championship.CurrentMatch.HomeTeam == championship.UserTeamModel;

        championship.SaveCurrentMatchResult((userIsHome == userWins) ? MatchResult.Win : MatchResult.Lose);
        championship.ContinueChampionship();
        championship.CheckForFinalMatch();

        // These asserts look at the new current match, which may have the user on either side.
        Assert.Equal(championship.CurrentMatch.HomeTeam == championship.UserTeamModel,
            FindText("Championship._view._currentMatchView._homeTeamNameHolder").color.Equals(UIController.Instance.HighlightColor));
        Assert.Equal(championship.CurrentMatch.GuestTeam == championship.UserTeamModel,
            FindText("Championship._view._currentMatchView._guestTeamNameHolder").color.Equals(UIController.Instance.HighlightColor));
    }

    private static void PlayGroupStage(Championship championship, bool userWins)
    {
        // Each team meets the other TeamsInGroup - 1 teams once, so with four teams this plays
        // three matchdays.
        for (var i = 0; i < ChampionshipParameters.TeamsInGroup - 1; i++)
        {
            Play(championship, userWins);
        }
    }

    private static bool IsInMatch(TeamModel team, Match<TeamModel> match)
    {
        // Compares by reference, so both arguments must come from the same load or from the live
        // screen.
        return match.HomeTeam == team || match.GuestTeam == team;
    }

    [Fact]
    public void OpeningKeepsTheFirstScreenAndLoadsTheTeamsReset()
    {
        var championship = Open();
        // Nonzero stats here would make the sum below nonzero unless the second
        // InitializeChampionshipFeatures resets every team.
        championship.AllTeams[0].Model.Points = 5;
        championship.AllTeams[1].Model.Matches = 2;

        championship.InitializeChampionshipFeatures();
        // Created while Instance is set, this second screen is gone by the time of the asserts.
        var second = new GameObject("Championship").AddComponent<Championship>();

        Assert.Same(championship, Championship.Instance);
        Assert.DoesNotContain(second, UnityEngine.Object.FindObjectsOfType<Championship>());
        Assert.Contains("OnChampionshipStarted", _events);
        Assert.Equal(32, championship.AllTeams.Length);
        Assert.All(championship.AllTeams, v => Assert.Equal(0, v.Model.Matches + v.Model.Won + v.Model.Draw + v.Model.Lose + v.Model.Points));
    }

    [Fact]
    public void NewChampionshipDrawsSeededGroupsAndShowsTheUsersMatch()
    {
        var championship = StartNew();
        var data = LoadSave();
        // The four name rows of the group view; exactly one must read BRAZIL, and only that one is
        // highlighted.
        var rows = Enumerable.Range(0, 4).Select(i => FindText("Championship._view._groupView._teamsInGroup[" + i + "]._nameHolder")).ToArray();

        // 32 distinct teams over eight groups lettered A to H in order, each holding two teams of
        // Level at most 1.
        Assert.Equal(32, data.Groups.SelectMany(v => v.Teams).Distinct().Count());
        Assert.Equal("ABCDEFGH", string.Concat(data.Groups.Select(v => v.GroupChar)));
        Assert.All(data.Groups, group => Assert.Equal(2, group.Teams.Count(v => v.Level <= 1)));
        // Every other group has all six of its matches played already, while the user's group has
        // none.
        Assert.All(data.Groups, group => Assert.Equal((group == data.UserTeamGroup) ? 0 : 6, group.Matches.Count(v => v.Result != MatchResult.None)));
        Assert.True(IsInMatch(data.UserTeam, data.CurrentMatch));
        Assert.Equal(1, championship.ChampionshipMarker);
        Assert.Equal("Championship - World", FindText("Championship._view._titleHolder").text);
        Assert.Single(rows, v => v.text == "BRAZIL");
        Assert.All(rows, v => Assert.Equal(v.text == "BRAZIL", v.color.Equals(UIController.Instance.HighlightColor)));
        // An unknown short name throws instead of selecting nothing.
        Assert.Throws<InvalidOperationException>(() => championship.SelectUserTeam("XYZ"));
    }

    [Fact]
    public void StoredResultPlaysTheUsersMatchAndTheOtherMatchOfTheDay()
    {
        var championship = StartNew();
        // Taken from the live screen, so its saved copy is found by ShortName below.
        var first = championship.CurrentMatch;

        championship.SaveCurrentMatchResult(MatchResult.Win);
        championship.ContinueChampionship();
        var played = LoadSave().UserTeamGroup.Matches.Where(v => v.Result != MatchResult.None).ToArray();
        var userMatch = played.Single(v => v.HomeTeam.ShortName == first.HomeTeam.ShortName && v.GuestTeam.ShortName == first.GuestTeam.ShortName);
        var otherMatch = played.Single(v => v != userMatch);

        // Continuing plays two matches in the user's group: the stored one, and the day's other
        // pairing, which shares no team with it.
        Assert.Equal(2, played.Length);
        Assert.Equal(MatchResult.Win, userMatch.Result);
        Assert.False(IsInMatch(otherMatch.HomeTeam, userMatch) || IsInMatch(otherMatch.GuestTeam, userMatch));
        // Apart from the one event raised while starting, continuing raised only OnMatchCompleted.
        Assert.Equal(new[] { "OnMatchCompleted" }, _events.Skip(1));
        Assert.True(IsInMatch(championship.UserTeamModel, championship.CurrentMatch));
        Assert.Equal(MatchResult.None, championship.CurrentMatch.Result);
        // The stored result is reset to 0 once it has been used.
        Assert.Equal(0, PlayerPrefs.GetInt(ChampionshipParameters.LastMatchResultSaveKey));

        // With no new result stored, a second continue plays nothing and raises no event.
        championship.ContinueChampionship();

        Assert.Equal(2, LoadSave().UserTeamGroup.Matches.Count(v => v.Result != MatchResult.None));
        Assert.Single(_events, "OnMatchCompleted");
    }

    [Fact]
    public void GroupWinnerGoesIntoTheFirstKnockoutStage()
    {
        var championship = StartNew();

        PlayGroupStage(championship, userWins: true);
        Assert.Contains("OnGroupStageCompleted", _events);
        championship.StartPlayOff();
        var data = LoadSave();
        // The 16 teams of the first knockout stage.
        var teams = data.PlayOffStages[0].Matches.SelectMany(v => new[] { v.HomeTeam, v.GuestTeam }).ToArray();

        Assert.Equal(8, data.PlayOffStages[0].Matches.Length);
        // The first two of every stored group all reach it, and the stored groups are sorted, with
        // second place at least level with third on points.
        Assert.All(data.Groups.SelectMany(v => v.Teams.Take(2)), v => Assert.Contains(v, teams));
        Assert.All(data.Groups, v => Assert.True(v.Teams[1].Points >= v.Teams[2].Points));
        Assert.True(IsInMatch(championship.UserTeamModel, championship.CurrentMatch));
        // The first-stage view shows the user's match.
        Assert.Contains(championship.CurrentMatch.HomeTeam.ShortName, UnityEngine.Object.FindObjectsOfType<Text>()
            .Where(v => v.name.StartsWith("Championship._view._playOffView._firstPlayOffStageMatchViews")).Select(v => v.text));
    }

    [Fact]
    public void GroupLoserIsOutBeforeTheKnockout()
    {
        var championship = StartNew();

        // Three defeats give the user no points, and starting the knockout then ends the
        // championship for them.
        PlayGroupStage(championship, userWins: false);
        championship.StartPlayOff();

        Assert.Contains("OnUserLose", _events);
        Assert.False(championship.InPlayOff);
    }

    [Theory]
    [InlineData(-1, "OnUserWon")]
    [InlineData(3, "OnUserTookSecondPlace")]
    [InlineData(1, "OnUserLose")]
    public void KnockoutHandsOnTheWinnersUntilTheUserIsOutOrWins(int lostStage, string ending)
    {
        // lostStage is the knockout stage the user loses, or -1 for none. Sixteen teams give
        // stages of 8, 4, 2 and 1 matches, so stage 3 is the final and losing it gives second
        // place, while losing stage 1 ends the run before the final.
        var championship = StartNew();
        PlayGroupStage(championship, userWins: true);
        championship.StartPlayOff();
        // Read before playing, so the check is relative to whatever earlier tests left.
        var victories = PlayerPrefs.GetInt("tournamentVictories");

        for (var stage = 0; !_events.Contains(ending); stage++)
        {
            Play(championship, stage != lostStage);

            // While the championship goes on, the next stage is checked against the one just
            // played.
            if (!_events.Contains(ending))
            {
                var data = LoadSave();
                var played = data.PlayOffStages[stage].Matches;

                for (var i = 0; i < data.PlayOffStages[stage + 1].Matches.Length; i++)
                {
                    var next = data.PlayOffStages[stage + 1].Matches[i];
                    // Match i of the next stage takes the winners of matches 2i and 2i + 1, the
                    // home team on Win and the guest otherwise, so draws send the guest through;
                    // for example, match 1 takes the winners of matches 2 and 3.
                    Assert.Same((played[2 * i].Result == MatchResult.Win) ? played[2 * i].HomeTeam : played[2 * i].GuestTeam, next.HomeTeam);
                    Assert.Same((played[2 * i + 1].Result == MatchResult.Win) ? played[2 * i + 1].HomeTeam : played[2 * i + 1].GuestTeam, next.GuestTeam);
                }
            }
        }

        // The final is reached unless the user is out in stage 1.
        Assert.Equal(lostStage != 1, _events.Contains("OnFinalMatchLeft"));
        // The victories count rises by one only for a won cup.
        Assert.Equal(victories + ((ending == "OnUserWon") ? 1 : 0), PlayerPrefs.GetInt("tournamentVictories"));

        if (ending == "OnUserWon")
        {
            // The winner screen shows the user's team and its icon.
            championship.SetWonTeamInfo();
            Assert.Equal("BRAZIL", UIController.Instance.WonNameHolder.text);
            Assert.Equal("Icon_Brazil", UIController.Instance.WonIconHolder.sprite.name);
        }
    }

    /// <summary>
    /// Draws send the guest through in every stage, the final included. New draws are made until
    /// one puts the user on the guest side of the final.
    /// </summary>
    [Fact]
    public void DrawInTheFinalGivesTheCupToTheGuestUser()
    {
        Championship championship;

        do
        {
            championship = StartNew();
            // The group goes win, loss, win; if the user misses the knockout, or reaches the final
            // as the home team, the loop starts a new championship.
            Play(championship, userWins: true);
            Play(championship, userWins: false);
            Play(championship, userWins: true);
            championship.StartPlayOff();

            // Wins every stage before the final and stops at index PlayOffStages - 1, the final,
            // with its match still unplayed.
            while (championship.InPlayOff && championship.CurrentPlayOffStage < ChampionshipParameters.PlayOffStages - 1)
            {
                Play(championship, userWins: true);
            }
        }
        while (!championship.InPlayOff || championship.CurrentMatch.GuestTeam != championship.UserTeamModel);

        // Only the events of the final are asserted.
        _events.Clear();
        championship.SaveCurrentMatchResult(MatchResult.Draw);
        championship.ContinueChampionship();

        // A draw with the user as guest ends the cup in the user's favour, with
        // OnPlayOffStageStarted raised before OnUserWon.
        Assert.Equal(new[] { "OnPlayOffStageStarted", "OnUserWon" }, _events);
    }

    [Fact]
    public void NewScreenResumesTheSavedChampionship()
    {
        var old = StartNew();
        Play(old, userWins: true);
        // The pairing after the first matchday, taken from the old screen.
        var current = old.CurrentMatch;

        // A second Open replaces the screen but keeps the save, and continuing resumes at the same
        // match.
        var championship = Open();
        championship.ContinueChampionship();

        Assert.Equal(current.HomeTeam.ShortName + current.GuestTeam.ShortName, championship.CurrentMatch.HomeTeam.ShortName + championship.CurrentMatch.GuestTeam.ShortName);

        Play(championship, userWins: true);
        var data = LoadSave();

        // Two matchdays of two matches each.
        Assert.Equal(4, data.UserTeamGroup.Matches.Count(v => v.Result != MatchResult.None));
        // Within one load the saved objects keep their links: the user and the current match
        // belong to the user's group, each match's home team is in the group, and each grouped
        // team is among AllTeams.
        Assert.Contains(data.UserTeam, data.UserTeamGroup.Teams);
        Assert.Contains(data.CurrentMatch, data.UserTeamGroup.Matches);
        Assert.All(data.UserTeamGroup.Matches, v => Assert.Contains(v.HomeTeam, data.UserTeamGroup.Teams));
        Assert.All(data.Groups.SelectMany(v => v.Teams), v => Assert.Contains(v, data.AllTeams));
    }

    [Fact]
    public void DeleteRemovesTheSaveAndTheStoredResult()
    {
        var championship = StartNew();
        championship.SaveCurrentMatchResult(MatchResult.Win);

        championship.DeleteChampionship();

        // The save file lives under persistentDataPath; deleting also resets the marker and the
        // stored result to 0.
        Assert.False(File.Exists(Application.persistentDataPath + "/save.binary"));
        Assert.Equal(0, championship.ChampionshipMarker);
        Assert.Equal(0, PlayerPrefs.GetInt(ChampionshipParameters.LastMatchResultSaveKey));
    }
}
