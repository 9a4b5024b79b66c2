using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// Plays the game through the example's typed commands, as a user would, and reads the screen.
/// </summary>
public class Player
{
    public readonly string Data;
    public Game Game;

    public Player(string data = null)
    {
        Data = data ?? Directory.CreateTempSubdirectory("wordgame").FullName;
        Environment.SetEnvironmentVariable("WORDGAME_DATA", Data);
        Game = new Game();
    }

    public Player Restart() => new Player(Data);

    public string Do(params string[] commands) => string.Concat(commands.Select(c => Game.Run(c)));

    public record Item(string Kind, string Name, int X, int Y);

    /// <summary>Every sound and animation that the screens read so far have reported.</summary>
    public readonly List<string> Heard = new List<string>();

    public List<Item> Screen()
    {
        string shown = Game.Show();
        Heard.AddRange(Regex.Matches(shown, "^(?:sound|animation) (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value));
        return Regex.Matches(shown, "^(text|button|mark) (\"(.*)\"|(\\S+)) at (\\d+),(\\d+)$", RegexOptions.Multiline)
            .Select(m => new Item(m.Groups[1].Value, m.Groups[3].Success && m.Groups[2].Value.StartsWith("\"") ? m.Groups[3].Value : m.Groups[4].Value,
                int.Parse(m.Groups[5].Value), int.Parse(m.Groups[6].Value)))
            .ToList();
    }

    public List<string> Texts() => Screen().Where(i => i.Kind == "text").Select(i => i.Name).ToList();
    public List<string> Buttons() => Screen().Where(i => i.Kind == "button").Select(i => i.Name).ToList();
    public int Count(string mark) => Screen().Count(i => i.Kind == "mark" && i.Name == mark);
    public int Gold => int.Parse(Screen().First(i => i.Kind == "text" && i.X > 900 && i.Y > 1800).Name);

    public static string[] Level(int level) =>
        File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "WordPilesLevel.txt"))[level].Split('-')[0].Split(';');

    public static List<string> Meanings() =>
        Regex.Matches(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "us_wordMeanings.json")), "\"Word\":\"([a-z]+)\"")
            .Select(m => m.Groups[1].Value.ToUpper()).ToList();

    public string Saved(string file) => File.Exists(Path.Combine(Data, file)) ? File.ReadAllText(Path.Combine(Data, file)) : "";

    /// <summary>The board's letters as they stand on screen: one tile a letter, keyed by position.</summary>
    public Dictionary<(int x, int y), char> Board() =>
        Screen().Where(i => i.Kind == "text" && i.Name.Length == 1 && char.IsUpper(i.Name[0]) && i.Y > 200 && i.Y < 1500)
            .GroupBy(i => (i.X, i.Y)).ToDictionary(g => g.Key, g => g.First().Name[0]);

    /// <summary>Where a word lies in a straight run on the board, from the end that reads it.</summary>
    public ((int x, int y) from, (int x, int y) to)? Find(string word) => Find(word, Board());

    public static ((int x, int y) from, (int x, int y) to)? Find(string word, Dictionary<(int x, int y), char> board)
    {
        var xs = board.Keys.Select(k => k.x).Distinct().OrderBy(v => v).ToList();
        int step = xs.Count > 1 ? Enumerable.Range(1, xs.Count - 1).Min(i => xs[i] - xs[i - 1]) : 130;
        foreach (var start in board.Keys)
            foreach (var (dx, dy) in new[] { (step, 0), (-step, 0), (0, step), (0, -step) })
            {
                int k = 0;
                while (k < word.Length && board.TryGetValue((start.x + dx * k, start.y + dy * k), out char c) && c == word[k]) k++;
                if (k == word.Length) return (start, (start.x + dx * (k - 1), start.y + dy * (k - 1)));
            }
        return null;
    }

    /// <summary>Drags across a listed word that lies straight now; returns it, or null.</summary>
    public string DragAnyWord(IEnumerable<string> words)
    {
        var board = Board();
        foreach (var w in words)
            if (Find(w, board) is var (from, to))
            {
                Do($"drag {from.x} {from.y} {to.x} {to.y}", "wait 1.5");
                return w;
            }
        return null;
    }

    /// <summary>Removes listed words by dragging until none is left on the board.</summary>
    public void Solve(List<string> words)
    {
        for (int tries = 0; words.Count > 0 && tries < 40; tries++)
        {
            string w = DragAnyWord(words);
            if (w != null) words.Remove(w); else Do("wait 1");
        }
        Xunit.Assert.Empty(words);
    }

    /// <summary>Letters shown in the word list's slots, above the board.</summary>
    public int SlotLetters() => Screen().Count(i => i.Kind == "text" && i.Name.Length == 1 && char.IsUpper(i.Name[0]) && i.Y >= 1500 && i.Y < 1700);

    /// <summary>Taps LEVEL on the main menu and waits for the board to settle.</summary>
    public void PlayFromMenu() => Do("wait 1", "tap ButtonLevel", "wait 5");
}
