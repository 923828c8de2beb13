/*
 * Runs the championship screen from the console. It subscribes to the championship events, creates
 * the UIController and Championship objects, and loads the saved state. Then it reads one command
 * per input line and turns it into a button press on the championship. After each command it
 * rebuilds name-keyed lookups of every Text and Image in the scene and prints the screen.
 * Component names are the field paths that filled them, so the screen can be read back by path,
 * such as "Championship._view._titleHolder".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the championship screen: creates its objects, opens it, passes on
/// the buttons typed one a line, and prints the screen as its Text and Image components hold it.
/// </summary>
public static class Program
{
    /// <summary>
    /// These are the field names of the PlayOffView stage arrays. They form part of the component
    /// paths read in PrintScreen, from the first knockout stage to the final.
    /// </summary>
    private static readonly string[] PlayOffStageViews = { "_firstPlayOffStageMatchViews", "_secondPlayOffStageMatchViews", "_quaterFinalMatchViews", "_finalMatchView" };

    /// <summary>
    /// Rebuilt on every PrintScreen, so components created since the last command are found.
    /// </summary>
    private static Dictionary<string, Text> _texts;
    private static Dictionary<string, Image> _images;

    public static void Main()
    {
        Championship.OnChampionshipStarted += () => Console.WriteLine("event: OnChampionshipStarted");
        Championship.OnGroupStageCompleted += () => Console.WriteLine("event: OnGroupStageCompleted");
        Championship.OnPlayOffStageStarted += () => Console.WriteLine("event: OnPlayOffStageStarted");
        Championship.OnFinalMatchLeft += () => Console.WriteLine("event: OnFinalMatchLeft");
        Championship.OnMatchCompleted += () => Console.WriteLine("event: OnMatchCompleted");
        Championship.OnUserLose += () => Console.WriteLine("event: OnUserLose");
        // Unlike the other handlers, the win and second-place handlers also fill the
        // UIController's result holders. PrintScreen reads those holders back.
        Championship.OnUserWon += () =>
        {
            Console.WriteLine("event: OnUserWon");
            Championship.Instance.SetWonTeamInfo();
        };
        Championship.OnUserTookSecondPlace += () =>
        {
            Console.WriteLine("event: OnUserTookSecondPlace");
            Championship.Instance.SetSecondPlaceTeamInfo();
        };

        // UIController is created first so that its Awake has set UIController.Instance. MatchView
        // highlighting and ReadName both read that instance.
        new GameObject("UIController").AddComponent<UIController>();
        new GameObject("Championship").AddComponent<Championship>();

        var championship = Championship.Instance;
        championship.InitializeChampionshipFeatures();

        // A marker of 1 counts as a saved championship; any other value prints "no".
        Console.WriteLine("Saved championship: " + (championship.ChampionshipMarker == 1 ? "yes" : "no"));
        Console.WriteLine("Teams:");

        foreach (var team in championship.AllTeams)
        {
            Console.WriteLine("  {0} {1}, level {2}", team.Model.ShortName, team.Model.Name, team.Model.Level);
        }

        string line;

        // ReadLine returns null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            // Blank or all-space lines leave no words, so they are skipped without an echo or a
            // screen print.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

            if (words.Length == 0)
            {
                continue;
            }

            Console.WriteLine("> " + line);

            // Any failure, such as "result" with no second word, is reported as one line. The
            // screen is then not printed for that command.
            try
            {
                PressButton(championship, words);
                // Called after every command, before the screen is read.
                championship.CheckForFinalMatch();
                PrintScreen();
            }
            catch (Exception exception)
            {
                Console.WriteLine("Error: " + exception.Message);
            }
        }
    }

    private static void PressButton(Championship championship, string[] words)
    {
        // The commands are "new <team>", "result <MatchResult>", "continue", "playoff" and
        // "delete". Extra words are ignored. For example, "result Draw" passes MatchResult.Draw.
        // Enum.Parse is case-sensitive here and also accepts "None" or a number.
        switch (words[0])
        {
            case "new":
                championship.SelectUserTeam(words[1]);
                championship.StartNewChampionship();
                break;
            case "result":
                championship.SaveCurrentMatchResult((MatchResult)Enum.Parse(typeof(MatchResult), words[1]));
                break;
            case "continue":
                championship.ContinueChampionship();
                break;
            case "playoff":
                championship.StartPlayOff();
                break;
            case "delete":
                championship.DeleteChampionship();
                break;
            default:
                throw new ArgumentException("Unknown command: " + words[0]);
        }
    }

    private static void PrintScreen()
    {
        // Keys are component names. Two components with the same name make ToDictionary throw, and
        // the catch in Main reports it.
        _texts = UnityEngine.Object.FindObjectsOfType<Text>().ToDictionary(v => v.name);
        _images = UnityEngine.Object.FindObjectsOfType<Image>().ToDictionary(v => v.name);

        var title = Read("Championship._view._titleHolder");

        // An empty title means no championship is shown, so nothing else is read.
        if (title == string.Empty)
        {
            Console.WriteLine("(no championship on the screen)");
            return;
        }

        Console.WriteLine("== " + title + " ==");
        Console.WriteLine("Current match: " + ReadMatch("Championship._view._currentMatchView.", false));
        Console.WriteLine("Group " + Read("Championship._view._groupView._groupLabel"));

        for (var i = 0; i < ChampionshipParameters.TeamsInGroup; i++)
        {
            var row = "Championship._view._groupView._teamsInGroup[" + i + "].";

            Console.WriteLine("  {0}. {1,-16} M {2} W {3} D {4} L {5} P {6} {7}", Read(row + "_positionHolder"), ReadName(row + "_nameHolder"),
                Read(row + "_matchesHolder"), Read(row + "_winsHolder"), Read(row + "_drawsHolder"), Read(row + "_losesHolder"),
                Read(row + "_pointsHolder"), ReadIcon(row + "_iconHolder"));
        }

        for (var stage = 0; stage < PlayOffStageViews.Length; stage++)
        {
            var prefix = "Championship._view._playOffView." + PlayOffStageViews[stage] + "[";

            // Printing stops at the first index whose view is missing or whose home name is still
            // empty. For example, a first stage with 8 views but only 4 filled prints 4 matches.
            for (var i = 0; _texts.ContainsKey(prefix + i + "]._homeTeamNameHolder") && Read(prefix + i + "]._homeTeamNameHolder") != string.Empty; i++)
            {
                Console.WriteLine("Knockout stage {0}, match {1}: {2}", stage + 1, i + 1, ReadMatch(prefix + i + "].", true));
            }
        }

        // Each result line prints only once its name holder has text.
        if (Read("UIController._wonNameHolder") != string.Empty)
        {
            Console.WriteLine("Champion: {0} {1}", Read("UIController._wonNameHolder"), ReadIcon("UIController._wonIconHolder"));
        }

        if (Read("UIController._secondPlaceNameHolder") != string.Empty)
        {
            Console.WriteLine("Second place: {0} {1}", Read("UIController._secondPlaceNameHolder"), ReadIcon("UIController._secondPlaceIconHolder"));
        }
    }

    /// <summary>
    /// A highlighted team is marked with *; in a knockout match the team under its mask is out.
    /// </summary>
    private static string ReadMatch(string prefix, bool knockout)
    {
        // For example, "ABC* (out) [abc]  Win  DEF [def]" shows a highlighted home team under its
        // mask. Mask state is shown only for knockout matches.
        return string.Format("{0}{1} {2}  {3}  {4}{5} {6}", ReadName(prefix + "_homeTeamNameHolder"),
            (knockout && _images[prefix + "_homeTeamMask"].enabled) ? " (out)" : string.Empty, ReadIcon(prefix + "_homeTeamIconHolder"),
            Read(prefix + "_resultHolder"), ReadName(prefix + "_guestTeamNameHolder"),
            (knockout && _images[prefix + "_guestTeamMask"].enabled) ? " (out)" : string.Empty, ReadIcon(prefix + "_guestTeamIconHolder"));
    }

    private static string Read(string name)
    {
        return _texts[name].text;
    }

    private static string ReadName(string name)
    {
        // Color is a struct, so Equals compares r, g and b field by field. A name set to the
        // highlight colour gets a trailing *.
        return _texts[name].text + (_texts[name].color.Equals(UIController.Instance.HighlightColor) ? "*" : string.Empty);
    }

    private static string ReadIcon(string name)
    {
        // A holder with no sprite prints "[no icon]"; otherwise it prints the sprite's file name.
        return "[" + (_images[name].sprite == null ? "no icon" : _images[name].sprite.name) + "]";
    }
}
