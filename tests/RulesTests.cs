/*
 * Checks the championship rules on plain TeamModel objects with no screen: how one result counts
 * for both teams of a match, that a group plays each pair once and sorts by points, and how
 * knockout stages pair their teams.
 */
using System.Linq;
using Xunit;

public class RulesTests
{
    private static TeamModel[] NewTeams(int count)
    {
        // Distinct team objects, compared by reference below.
        return Enumerable.Range(0, count).Select(v => new TeamModel()).ToArray();
    }

    /// <summary>
    /// Results are from the home side: Win gives home 3 points and the guest a loss, Draw gives 1
    /// point each, Lose gives 3 to the guest; both teams count one match.
    /// </summary>
    [Theory]
    [InlineData(MatchResult.Win, 1, 0, 0, 3, 0, 0, 1, 0)]
    [InlineData(MatchResult.Draw, 0, 1, 0, 1, 0, 1, 0, 1)]
    [InlineData(MatchResult.Lose, 0, 0, 1, 0, 1, 0, 0, 3)]
    public void ResultCountsForBothTeams(MatchResult result, int homeWon, int homeDraw, int homeLose, int homePoints,
        int guestWon, int guestDraw, int guestLose, int guestPoints)
    {
        var teams = NewTeams(2);
        var match = new Match<TeamModel>(teams[0], teams[1]);

        match.SimulateMatch(result);

        Assert.Equal(result, match.Result);
        Assert.Equal(new[] { 1, homeWon, homeDraw, homeLose, homePoints }, new[] { teams[0].Matches, teams[0].Won, teams[0].Draw, teams[0].Lose, teams[0].Points });
        Assert.Equal(new[] { 1, guestWon, guestDraw, guestLose, guestPoints }, new[] { teams[1].Matches, teams[1].Won, teams[1].Draw, teams[1].Lose, teams[1].Points });
    }

    [Fact]
    public void GroupPairsEveryTwoTeamsOnceAndSortsByPoints()
    {
        var teams = NewTeams(4);
        var group = new Group<TeamModel>(teams, 0);
        // Points are set after the group is built, so Sort uses the current values.
        teams[0].Points = 1;
        teams[2].Points = 7;
        teams[3].Points = 4;

        group.Sort();

        // Four teams give 4 × 3 / 2 = 6 matches, each pair meeting once in either order.
        Assert.Equal(6, group.Matches.Length);

        for (var i = 0; i < teams.Length; i++)
        {
            for (var j = i + 1; j < teams.Length; j++)
            {
                Assert.Single(group.Matches, v => (v.HomeTeam == teams[i] && v.GuestTeam == teams[j]) || (v.HomeTeam == teams[j] && v.GuestTeam == teams[i]));
            }
        }

        // Sorted by points, highest first; the untouched team with 0 comes last.
        Assert.Equal(new[] { 7, 4, 1, 0 }, group.Teams.Select(v => v.Points));
    }

    [Fact]
    public void FirstStagePairsRankedTeamsFirstWithLastAndLaterStagesNeighbours()
    {
        var teams = NewTeams(16);

        // In the first stage, match i pairs teams[i] with teams[15 - i]; for example, match 7 is 7
        // against 8.
        var first = new PlayOffStage<TeamModel>(teams, includeStageInfo: true);
        // Later stages pair neighbours: match i is teams[2i] against teams[2i + 1]; for example,
        // match 1 is 2 against 3.
        var next = new PlayOffStage<TeamModel>(teams.Take(8).ToArray());

        Assert.Equal(8, first.Matches.Length);
        Assert.Same(teams[0], first.Matches[0].HomeTeam);
        Assert.Same(teams[15], first.Matches[0].GuestTeam);
        Assert.Same(teams[7], first.Matches[7].HomeTeam);
        Assert.Same(teams[8], first.Matches[7].GuestTeam);
        Assert.Equal(4, next.Matches.Length);
        Assert.Same(teams[2], next.Matches[1].HomeTeam);
        Assert.Same(teams[3], next.Matches[1].GuestTeam);
    }
}
