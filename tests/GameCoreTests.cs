/*
 * Tests the grid engine directly, with no screen involved. NewGame builds an empty 8×8 grid of
 * Status cells, hands five numbered words to GameCore and has it fill the grid. The tests then
 * check the placed letters, repeat select, compare, remove and gravity until no word can be
 * removed, play a hand-built one-row board to a win, and round-trip a game through Json.NET. Calls
 * on one game follow the order GetStartAndEnd, CompareString, CheckRemoveWord, RemoveWord,
 * ClearStartAndEnd.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameCoreTests
{
    /// <summary>
    /// Five words with 3+3+4+4+5 = 19 letters, which fit easily in the 64 cells.
    /// </summary>
    static readonly string[] Words = { "CAT", "DOG", "BIRD", "FISH", "HORSE" };

    static GameCore NewGame()
    {
        // Every cell starts empty, with character '\0' and -1 for word number and letter index;
        // the tests count a cell as occupied when c != 0.
        var data = new Status[8, 8];
        for (int i = 0; i < 8; i++)
            for (int j = 0; j < 8; j++)
                data[i, j] = new Status('\0', -1, -1);
        // Each word's number is its index, 0 to 4, and this is the value placed cells carry in no.
        var words = Words.Select((w, n) => new Word(w, n)).ToList();
        var game = new GameCore(data, words, 0);
        game.InsertWordsTest(-1);
        return game;
    }

    /// <summary>
    /// Collects the occupied cells of word no and sorts them by letter index l, so reading c along
    /// the list spells the word when placement is intact.
    /// </summary>
    static List<Point> Cells(GameCore g, int no) =>
        (from i in Enumerable.Range(0, g.dataHeight)
         from j in Enumerable.Range(0, g.dataWidth)
         where g.data[i, j].c != 0 && g.data[i, j].no == no
         orderby g.data[i, j].l
         select new Point(i, j)).ToList();

    /// <summary>
    /// Checks the shape gravity must leave: no empty cell sits under a letter in any column, and
    /// the bottom row's letters form one unbroken run. For bottom columns 2, 3 and 5 the count is 3
    /// but the span is 5-2+1 = 4, so the check fails.
    /// </summary>
    static void AssertSettled(GameCore g)
    {
        for (int j = 0; j < g.dataWidth; j++)
            for (int i = 1; i < g.dataHeight; i++)
                Assert.False(g.data[i, j].c == 0 && g.data[i - 1, j].c != 0, $"gap under a letter at {i},{j}");
        var bottom = Enumerable.Range(0, g.dataWidth).Where(j => g.data[g.dataHeight - 1, j].c != 0).ToList();
        // An empty bottom row, as on a cleared board, skips the run check.
        if (bottom.Count > 0) Assert.Equal(bottom.Count, bottom.Last() - bottom.First() + 1);
    }

    [Fact]
    public void GeneratedGridHoldsEveryWordOnceAndOnlyTheirLetters()
    {
        for (int round = 0; round < 20; round++)
        {
            var g = NewGame();
            int letters = 0;
            foreach (Word w in g.words)
            {
                var cells = Cells(g, w.no);
                Assert.Equal(w.word.Length, cells.Count);
                Assert.Equal(w.word, string.Concat(cells.Select(p => g.data[p.i, p.j].c)));
                // The letter indexes must be exactly 0..length-1 in order, so a duplicate or
                // missing index fails here.
                Assert.Equal(Enumerable.Range(0, w.word.Length), cells.Select(p => g.data[p.i, p.j].l));
                letters += cells.Count;
            }
            // The placed letters must account for every occupied cell (k/8 is the row, k%8 the
            // column), so no stray letter exists outside the words.
            Assert.Equal(letters, Enumerable.Range(0, 64).Count(k => g.data[k / 8, k % 8].c != 0));
        }
    }

    [Fact]
    public void SelectingAPlacedWordRemovesItAndGravitySettlesTheRest()
    {
        // Counts removals across all rounds; the final check needs more than one removal per game
        // on average.
        int removed = 0;
        for (int round = 0; round < 20; round++)
        {
            var g = NewGame();
            while (!g.IsWin())
            {
                // FindCanRemove gives one flag per word number; IndexOf picks the lowest-numbered
                // removable word.
                bool[] removable = g.FindCanRemove();
                int target = System.Array.IndexOf(removable, true);
                Word w = g.wordsCount.First(x => x.no == target);
                var path = g.GetCanRemovePoints(w.no);
                // Snapshot taken before removal, so untouched letters can be compared after it.
                var before = g.DataClone();
                g.GetStartAndEnd(path[0], path[path.Count - 1]);
                int no = -1;
                // CompareString reports the matched word's number through the ref argument.
                Assert.True(g.CompareString(ref no));
                Assert.Equal(w.word, g.GetString());
                g.CheckRemoveWord(no);
                g.RemoveWord();
                g.ClearStartAndEnd();
                Assert.DoesNotContain(w, g.wordsCount);
                Assert.Empty(Cells(g, no));
                // Before gravity runs, every letter off the selected path must still be where it
                // was.
                int kept = 0;
                for (int i = 0; i < 8; i++)
                    for (int j = 0; j < 8; j++)
                        if (before[i, j].c != 0 && !path.Any(p => p.i == i && p.j == j))
                        {
                            Assert.Equal(before[i, j].c, g.data[i, j].c);
                            kept++;
                        }
                // Vertical gravity runs before horizontal gravity, and AssertSettled checks the
                // combined result.
                g.GravityVerticalMove();
                g.GravityHorizontalMove();
                AssertSettled(g);
                removed++;
                // Gravity only moves letters; the occupied count must equal the letters kept.
                Assert.Equal(kept, Enumerable.Range(0, 64).Count(k => g.data[k / 8, k % 8].c != 0));
                // A game can stall with words left but none removable, and the round ends there.
                if (!g.FindCanRemove().Any(b => b)) break;
            }
        }
        Assert.True(removed > 20);
    }

    [Fact]
    public void LastWordWinsAndAWrongSelectionIsNotMatched()
    {
        // One row reading CATDOG: columns 0–2 hold word 0 and columns 3–5 hold word 1, with letter
        // index j % 3.
        var data = new Status[1, 6];
        string row = "CATDOG";
        for (int j = 0; j < 6; j++) data[0, j] = new Status(row[j], j / 3, j % 3);
        var g = new GameCore(data, new List<Word> { new Word("CAT", 0), new Word("DOG", 1) }, 0);
        int no = -1;
        // Columns 1 to 4 read ATDO, which crosses both words, so no match is found and no stays
        // -1.
        g.GetStartAndEnd(new Point(0, 1), new Point(0, 4));
        Assert.False(g.CompareString(ref no));
        Assert.Equal(-1, no);
        g.ClearStartAndEnd();
        // The pair (0,2) reads CAT forward and matches. The pair (5,3) reads DOG backward, which
        // the test expects not to match, so it reselects (3,5) before removing.
        foreach (var (a, b) in new[] { (0, 2), (5, 3) })
        {
            Assert.False(g.IsWin());
            g.GetStartAndEnd(new Point(0, a), new Point(0, b));
            bool matched = g.CompareString(ref no);
            Assert.Equal(a == 0, matched);
            if (!matched) { g.ClearStartAndEnd(); g.GetStartAndEnd(new Point(0, b), new Point(0, a)); Assert.True(g.CompareString(ref no)); }
            g.CheckRemoveWord(no);
            g.RemoveWord();
            g.ClearStartAndEnd();
        }
        // The game counts as won only after both words are removed.
        Assert.True(g.IsWin());
    }

    [Fact]
    public void SavedGameComesBackWithTheSameGridAndWords()
    {
        var g = NewGame();
        // Serializes and deserializes the whole game, then compares every cell's three fields and
        // both word lists.
        var back = (GameCore)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(g), typeof(GameCore));
        Assert.Equal(g.dataHeight, back.dataHeight);
        for (int i = 0; i < g.dataHeight; i++)
            for (int j = 0; j < g.dataWidth; j++)
            {
                Assert.Equal(g.data[i, j].c, back.data[i, j].c);
                Assert.Equal(g.data[i, j].no, back.data[i, j].no);
                Assert.Equal(g.data[i, j].l, back.data[i, j].l);
            }
        // Words are compared as text plus number, for example "CAT0".
        Assert.Equal(g.words.Select(w => w.word + w.no), back.words.Select(w => w.word + w.no));
        Assert.Equal(g.wordsCount.Select(w => w.word + w.no), back.wordsCount.Select(w => w.word + w.no));
    }
}
