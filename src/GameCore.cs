/*
 * Holds the letter grid of a word-elimination puzzle along with every operation on it: placing
 * words, selecting and removing them, letting blocks settle, and trimming the grid. Each cell's c
 * is 0 when empty; otherwise no and l tag it with a word number and a letter index. words lists
 * every word, and wordsCount lists those still on the board, so the game is won when wordsCount is
 * empty. GetCanRemoveCount shows the order removal needs on a GameClone copy: GetStartAndEnd,
 * CheckRemoveWord, RemoveWord, GravityVerticalMove, then GravityHorizontalMove. InsertWordsTest
 * and ResetWordsTest build boards one word at a time with the Insert methods, roll back placements
 * that leave too many words readable, and score how scattered each word's letters are.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GameCore
{
    /// <summary>
    /// Indexed [row, column]. Row 0 is the top and row dataHeight - 1 is the floor that blocks fall
    /// toward. A cell counts as empty when its c is 0, and cells emptied by ClearData or RemoveWord
    /// get no and l of -1.
    /// </summary>
    public Status[,] data;
    public int dataWidth;
    public int dataHeight;
    /// <summary>
    /// The words still to be removed. RemoveWord takes entries out of it, and IsWin is true once it
    /// is empty. CompareString and the readable-word searches look only at this list.
    /// </summary>
    public List<Word> wordsCount;
    /// <summary>
    /// Every word of the level. RefreshWordDatas, CheckNextRow and CheckCanRemoves read it, and
    /// arrays indexed by word number are sized from its count, so word numbers are expected to run
    /// from 0 to words.Count - 1.
    /// </summary>
    public List<Word> words;
    /// <summary>
    /// The current selection in reading order. GetStartAndEnd fills it and ClearStartAndEnd empties
    /// it.
    /// </summary>
    public List<Point> points;
    /// <summary>
    /// First and last cell of the selection; both are null when nothing is selected.
    /// </summary>
    public Point start;
    public Point end;
    /// <summary>
    /// For each word number, the last recorded grid position of each letter index, built lazily by
    /// RefreshWordDatas. (-1, -1) marks a letter whose position was never recorded.
    /// </summary>
    public List<List<Point>> wordDatas;
    public int level;
    /// <summary>
    /// Net count of spread increases minus decreases, summed over all words, from the last
    /// InsertWordsTest or ResetWordsTest.
    /// </summary>
    public int crossPoint;
    /// <summary>
    /// Set by RandomWords to how many words were drawn with pairwise different lengths (0 to 3).
    /// CheckCanRemoves tolerates 3 - countLenth repeated lengths among readable words.
    /// </summary>
    public int countLenth;//数量最少for取多少个(需要保留最小长度单词个数0条件除外

    /// <summary>
    /// Keeps the given array itself rather than a copy. wordsCount starts as a new list holding the
    /// same Word objects as words, so removing an entry from one list leaves the other intact.
    /// </summary>
    public GameCore (Status[,] data, List<Word> words, int levelNow)
    {
        this.data = data;
        // GetLength(0) is the row count and GetLength(1) the column count, matching the [row,
        // column] indexing used throughout.
        dataHeight = data.GetLength (0);
        dataWidth = data.GetLength (1);
        this.words = words;
        wordsCount = new List<Word> ();
        foreach (Word w in words) {
            wordsCount.Add (w);
        }
        start = null;
        end = null;
        points = new List<Point> ();
        level = levelNow;
    }

    /// <summary>
    /// Builds a copy for what-if runs such as GetCanRemoveCount. Every cell, word and point is a
    /// new object, so changes to the copy never reach this core. wordDatas and countLenth are not
    /// carried over, so the copy starts with wordDatas null and countLenth 0.
    /// </summary>
    public GameCore GameClone ()
    {
        Status[,] dataNew = new Status[dataHeight, dataWidth];
        int i, j;
        for (i = 0; i < dataHeight; i++) {
            for (j = 0; j < dataWidth; j++) {
                dataNew [i, j] = new Status (data [i, j].c, data [i, j].no, data [i, j].l);
            }
        }
        List<Word> wordsNew = new List<Word> ();
        foreach (Word w in words) {
            wordsNew.Add (new Word (w.word, w.no));
        }
        // The constructor fills wordsCount from the full word list. It is replaced below by a copy
        // of the remaining words, so the clone keeps the same progress.
        GameCore core = new GameCore (dataNew, wordsNew, level);

        List<Word> wordsCountNew = new List<Word> ();
        foreach (Word w in wordsCount) {
            wordsCountNew.Add (new Word (w.word,  w.no));
        }
        core.wordsCount = wordsCountNew;
        List<Point> pointsNew = new List<Point> ();
        foreach (Point point in points) {
            pointsNew.Add (new Point (point.i, point.j));
        }
        core.points = pointsNew;
        core.crossPoint = crossPoint;

        // start and end stay null in the copy when nothing is selected here.
        if (start != null) {
            core.start = new Point (start.i, start.j);
        }
        if (end != null) {
            core.end = new Point (end.i, end.j);
        }

        return core;
    }

    /// <summary>
    /// The same cell-by-cell copy as GameClone, but of the grid alone. The board builders keep it
    /// as the snapshot to roll back to.
    /// </summary>
    public Status[,] DataClone ()
    {
        Status[,] dataNew = new Status[dataHeight, dataWidth];
        for (int i = 0; i < dataHeight; i++) {
            for (int j = 0; j < dataWidth; j++) {
                dataNew [i, j] = new Status (data [i, j].c, data [i, j].no, data [i, j].l);
            }
        }
        return dataNew;
    }

    /// <summary>
    /// Exchanges the two cell objects whole, letter and tags together, unlike SwapDataStatus, which
    /// leaves letters in place.
    /// </summary>
    public void Swap (int i, int j, int ii, int jj)
    {
        Status temp = data [i, j];
        data [i, j] = data [ii, jj];
        data [ii, jj] = temp;
    }

    //判断单块是否可以移动
    public bool CanMove (int i, int j, Direction dir)
    {
        // True when the edge cell that Move would pull into (i, j) is empty: column 0 of row i for
        // Left, the last column of row i for Right, or row 0 of column j for Up. Any other
        // direction, Down included, is not checked and returns true.
        if (dir == Direction.Left) {
            if (data [i, 0].c != 0) {
                return false;
            }
        } else if (dir == Direction.Right) {
            if (data [i, dataWidth - 1].c != 0) {
                return false;
            }
        } else if (dir == Direction.Up) {
            if (data [0, j].c != 0) {
                return false;
            }
        }
        return true;
    }

    //移动单块
    public void Move (int i, int j, Direction dir)
    {
        // Opens a slot at (i, j) by carrying the edge cell named in CanMove into it through
        // adjacent swaps, moving the cells in between one step toward that edge. Example, Left
        // with j = 3: the cell at column 0 travels to column 3, and columns 1 to 3 each move one
        // to the left. Nothing leaves the grid; if the edge cell holds a letter, that letter
        // simply lands at (i, j).
        if (dir == Direction.Left) {
            for (int a = 0; a < j; a++) {
                Swap (i, a, i, a + 1);
            }
        } else if (dir == Direction.Right) {
            for (int a = dataWidth - 1; a > j; a--) {
                Swap (i, a, i, a - 1);
            }
        } else if (dir == Direction.Up) {
            for (int a = 0; a < i; a++) {
                Swap (a, j, a + 1, j);
            }
        }
    }

    //单块下落
    public void MoveDown (int i, int j)
    {
        // Lets the column above (i, j) fall by one row. The cell at (i, j), normally a gap,
        // bubbles up to row 0 while rows 0 to i - 1 each drop one row.
        for (int a = i; a > 0; a--) {
            Swap (a, j, a - 1, j);
        }
    }

    //整行右移
    public void AllMoveRight (int j)
    {
        // Closes a gap at column j. In every row, the cell at column j moves to column 0 and
        // columns 0 to j - 1 each shift one to the right. GravityHorizontalMove calls it for a
        // column whose floor cell is empty.
        for (int a = 0; a < dataHeight; a++) {
            for (int b = j; b > 0; b--) {
                Swap (a, b, a, b - 1);
            }
        }
    }

    //整列上移
    public void AllMoveUp ()
    {
        // Rotates every column up by one: row 0 goes to the bottom and the rest rise a row.
        // CutData repeats it once per empty top row, which leaves those empty rows at the bottom.
        for (int a = 0; a < dataWidth; a++) {
            for (int b = 0; b < dataHeight - 1; b++) {
                Swap (b, a, b + 1, a);
            }
        }
    }

    //整列左移
    public void AllMoveLeft ()
    {
        // Rotates every row left by one, with column 0 wrapping to the last column. CutData uses
        // it to push empty leading columns to the right edge.
        for (int a = 0; a < dataHeight; a++) {
            for (int b = 0; b < dataWidth - 1; b++) {
                Swap (a, b, a, b + 1);
            }
        }
    }

    //移除单词，分清起点和终点
    public void GetStartAndEnd (Point p1, Point p2)
    {
        // Turns two touched cells into a straight selection. The axis with the larger spread wins,
        // and a tie goes horizontal. The walk stays on p1's row or column, so p2 only supplies the
        // target coordinate along it. Walking from p1 toward p2, empty cells are skipped until the
        // first letter; letters are then appended, and the first empty cell after that ends the
        // walk, so only one unbroken run is taken. Example: p1 (2, 1), p2 (2, 4), with columns 1
        // to 4 of row 2 reading _AB_, selects (2, 2) and (2, 3).
        if (Math.Abs (p1.i - p2.i) > Math.Abs (p1.j - p2.j)) {
            Point p = new Point (p2.i, p1.j);
            int i = p1.i;
            while (i != p.i) {
                // These branches need start to be null on entry, as after ClearStartAndEnd. If a
                // selection already exists, an empty first cell ends the walk at once and letters
                // are appended to the old selection.
                if (start == null && data [i, p1.j].c != 0) {
                    start = new Point (i, p1.j);
                    end = new Point (i, p1.j);
                    points.Add (new Point (i, p1.j));
                } else if (start != null && data [i, p1.j].c != 0) {
                    end = new Point (i, p1.j);
                    points.Add (new Point (i, p1.j));
                } else if (start != null && data [i, p1.j].c == 0) {
                    break;
                }
                if (p1.i < p.i) {
                    i++;
                } else {
                    i--;
                }
            }
            // The loop stops before p2's own cell, so that cell is checked here. If the loop ended
            // through break, i sits on an empty cell and neither branch fires.
            if (start == null && data [i, p1.j].c != 0) {
                start = new Point (i, p1.j);
                end = new Point (i, p1.j);
                points.Add (new Point (i, p1.j));
            } else if (start != null && data [i, p1.j].c != 0) {
                end = new Point (i, p1.j);
                points.Add (new Point (i, p1.j));
            }
        } else {
            Point p = new Point (p1.i, p2.j);
            int j = p1.j;
            while (j != p.j) {
                if (start == null && data [p1.i, j].c != 0) {
                    start = new Point (p1.i, j);
                    end = new Point (p1.i, j);
                    points.Add (new Point (p1.i, j));
                } else if (start != null && data [p1.i, j].c != 0) {
                    end = new Point (p1.i, j);
                    points.Add (new Point (p1.i, j));
                } else if (start != null && data [p1.i, j].c == 0) {
                    break;
                }
                if (p1.j < p.j) {
                    j++;
                } else {
                    j--;
                }
            }
            if (start == null && data [p1.i, j].c != 0) {
                start = new Point (p1.i, j);
                end = new Point (p1.i, j);
                points.Add (new Point (p1.i, j));
            } else if (start != null && data [p1.i, j].c != 0) {
                end = new Point (p1.i, j);
                points.Add (new Point (p1.i, j));
            }
        }
    }

    //获取被保护的选中块
    public List<Point> GetSelectPoints ()
    {
        // Returns a new list, so callers can change it without touching points. The Point objects
        // in it are the same instances.
        List<Point> newPoints = new List<Point> ();
        foreach (Point point in points) {
            newPoints.Add (point);
        }
        return newPoints;
    }

    //移除移除标志位置
    public void ClearStartAndEnd ()
    {
        // Drops the selection; GetStartAndEnd needs start to be null before it can begin a new
        // one.
        start = null;
        end = null;
        points.Clear ();
    }

    //比较选中的字符串，若消除，则返回单词的no
    public bool CompareString (ref int noI)
    {
        // Reads the selected letters in selection order and looks for an exact match in wordsCount
        // only, so removed words never match. A selection started from a word's last letter reads
        // reversed and fails unless that reversed string is itself a remaining word. On a match,
        // noI receives that word's number; otherwise it is left unchanged.
        StringBuilder sb = new StringBuilder ();
        foreach (Point point in points) {
            sb.Append (data [point.i, point.j].c);
        }
        string s = sb.ToString ();
        for (int i = 0; i < wordsCount.Count; i++) {
            if (wordsCount [i].word == s) {
                noI = wordsCount [i].no;
                return true;
            }
        }
        return false;
    }

    //获得字符串
    public string GetString ()
    {
        // Builds the same selection-order string as CompareString, without any lookup.
        StringBuilder sb = new StringBuilder ();
        foreach (Point point in points) {
            sb.Append (data [point.i, point.j].c);
        }
        return sb.ToString ();
    }

    //移除单词
    public void CheckRemoveWord (int no)
    {
        // Re-tags the selection before RemoveWord so that the cells cleared are the ones carrying
        // word no's tags. Walking from start to end with l counting 0, 1, 2 and so on, each cell
        // not tagged (no, l) trades tags with the cell that is, wherever that cell lies. Example
        // for word 5: if the first selected cell is tagged (3, 0), it swaps tags with the cell
        // tagged (5, 0), which becomes (3, 0), so word 3 keeps a full set of tags. Letters never
        // move, only tags.
        int l = -1;
        // A single-cell selection has start equal to end, takes this branch, and ends with l at 0.
        if (start.i == end.i) {
            int j = start.j;
            while (j != end.j) {
                l++;
                if (data [start.i, j].no != no || data [start.i, j].l != l) {
                    SearchAndSwap (start.i, j, no, l);
                }
                if (start.j < end.j) {
                    j++;
                } else {
                    j--;
                }
            }
            // The loop stops before end, so the last cell is handled here.
            l++;
            if (data [start.i, j].no != no || data [start.i, j].l != l) {
                SearchAndSwap (start.i, j, no, l);
            }
        } else {
            int i = start.i;
            while (i != end.i) {
                l++;
                if (data [i, start.j].no != no || data [i, start.j].l != l) {
                    SearchAndSwap (i, start.j, no, l);
                }
                if (start.i < end.i) {
                    i++;
                } else {
                    i--;
                }
            }
            l++;
            if (data [i, start.j].no != no || data [i, start.j].l != l) {
                SearchAndSwap (i, start.j, no, l);
            }
        }
    }

    //寻找并交换
    public void SearchAndSwap (int i, int j, int no, int l)
    {
        // Scans row by row and swaps tags with the first cell tagged (no, l). Throws when no cell
        // carries that tag, for instance once that letter of the word has already been cleared.
        for (int ii = 0; ii < dataHeight; ii++) {
            for (int jj = 0; jj < dataWidth; jj++) {
                if (data [ii, jj].no == no && data [ii, jj].l == l) {
                    SwapDataStatus (i, j, ii, jj);
                    return;
                }
            }
        }
        throw new Exception ("E");
    }

    //交换状态
    public void SwapDataStatus (int i, int j, int ii, int jj)
    {
        // Exchanges only the no and l tags of two cells; their letters stay where they are.
        int k = data [i, j].no;
        data [i, j].no = data [ii, jj].no;
        data [ii, jj].no = k;
        k = data [i, j].l;
        data [i, j].l = data [ii, jj].l;
        data [ii, jj].l = k;
    }

    /// <summary>
    /// Clears every cell from start to end, setting c to '\0' and both tags to -1, while collecting
    /// their letters. It then removes one wordsCount entry spelled exactly like the collected
    /// string. Matching is by spelling, not by tags, and if several entries match, the last one in
    /// the list is the one removed. start and end must be set.
    /// </summary>
    public void RemoveWord ()
    {
        StringBuilder sb = new StringBuilder ();
        if (start.i == end.i) {
            int j = start.j;
            while (j != end.j) {
                sb.Append (data [start.i, j].c);
                data [start.i, j].c = '\0';
                data [start.i, j].no = -1;
                data [start.i, j].l = -1;
                if (start.j < end.j) {
                    j++;
                } else {
                    j--;
                }
            }
            sb.Append (data [start.i, j].c);
            data [start.i, j].c = '\0';
            data [start.i, j].no = -1;
            data [start.i, j].l = -1;

        } else {
            int i = start.i;
            while (i != end.i) {
                sb.Append (data [i, start.j].c);
                data [i, start.j].c = '\0';
                data [i, start.j].no = -1;
                data [i, start.j].l = -1;
                if (start.i < end.i) {
                    i++;
                } else {
                    i--;
                }
            }
            sb.Append (data [i, start.j].c);
            data [i, start.j].c = '\0';
            data [i, start.j].no = -1;
            data [i, start.j].l = -1;
        }

        // This placeholder stays the result when no entry in wordsCount spells the collected
        // letters.
        Word word = new Word (string.Empty, -1);
        foreach (Word w in wordsCount) {
            string s = sb.ToString ();
            if (s == w.word) {
                word = w;
            }
        }
        wordsCount.Remove (word);
    }

    //宏观纵向方块移动
    public void GravityVerticalMove ()
    {
        // A single top-down pass moves every letter down onto the letters or floor below it. Each
        // empty cell under a letter triggers MoveDown, and because rows are scanned downward, a
        // block just moved into row i is met again at row i + 1 if the gap continues. Example: a
        // column reading A, empty, empty from the top has A pulled to row 1, then on to the floor.
        for (int i = 1; i < dataHeight; i++) {
            for (int j = 0; j < dataWidth; j++) {
                if (data [i, j].c == 0 && data [i - 1, j].c != 0) {
                    MoveDown (i, j);
                }
            }
        }
    }

    //判断是否存在纵向移动的块，若存在返回true，反之
    public bool HasVerticalMove ()
    {
        // Uses the same test as GravityVerticalMove: an empty cell directly under a letter.
        for (int i = 1; i < dataHeight; i++) {
            for (int j = 0; j < dataWidth; j++) {
                if (data [i, j].c == 0 && data [i - 1, j].c != 0) {
                    return true;
                }
            }
        }
        return false;
    }

    //宏观横向方块移动
    public void GravityHorizontalMove ()
    {
        // The for header repeats passes until one makes no move. A move sets flag to false and the
        // step flips it back to true, so another pass runs; a pass without moves leaves flag true,
        // and the flip ends the loop. Column j is closed when its floor cell is empty, the floor
        // cell to its left holds a letter and some floor cell to its right holds one, so the part
        // on the left slides right against the rest. The first and last columns are never closed
        // themselves.
        for (bool flag = true; flag; flag = !flag) {
            for (int j = 1; j < dataWidth - 1; j++) {
                if (data [dataHeight - 1, j].c == 0 && data [dataHeight - 1, j - 1].c != 0 && HasHorizontalMove (j)) {
                    AllMoveRight (j);
                    flag = false;
                }
            }
        }
    }

    //判断横向移动的方块所在列，若存在返回ture，反之
    public bool HasHorizontalMove (int j)
    {
        // Checks the floor row from column j to the right edge, column j included.
        for (int i = j; i < dataWidth; i++) {
            if (data [dataHeight - 1, i].c != 0) {
                return true;
            }
        }
        return false;
    }

    //判断游戏结束条件
    public bool IsWin ()
    {
        return wordsCount.Count == 0;
    }

    //插入横向单词在i，j处，当isPositive为ture，插入方向与字符串相同，否则相反
    public void InsertHorizontal (string s, int no, int i, int j, bool isPositive)
    {
        // Lays s along row i from column j rightward. For each letter, Move Up pulls the column's
        // row-0 cell down to row i, lifting that column's cells at rows 1 to i by one, and the
        // letter is written into the pulled-in cell. Cells below row i are untouched, so the word
        // rests on row i + 1. GetInsertHorizontalJs only offers columns whose row 0 is empty.
        for (int a = 0; a < s.Length; a++) {
            Move (i, j + a, Direction.Up);
            data [i, j + a].c = s [a];
            data [i, j + a].no = no;

            if (isPositive) {
                // l is the index into the stored word, not into s. When s is reversed (isPositive
                // false), for example "TAC" for "CAT", T at a = 0 gets l = 2.
                data [i, j + a].l = a;
            } else {
                data [i, j + a].l = s.Length - 1 - a;
            }
        }
    }

    //插入竖向单词在i，j处，会上推单块
    public void InsertVerticalWithMoveUp (string s, int no, int i, int j, bool isPositive)
    {
        // Moving up s.Length times pulls the top s.Length cells of column j down into rows i -
        // s.Length + 1 to i and lifts everything formerly at rows up to i by s.Length rows. The
        // letters are then written from row i upward, so s reads bottom to top: for length 3 and i
        // = 5, s[0] lands at row 5 and s[2] at row 3. GetInsertVerticalWithMoveUpIs requires at
        // least that many empty cells in the column.
        for (int a = s.Length; a > 0; a--) {
            Move (i, j, Direction.Up);
        }
        for (int a = 0; a < s.Length; a++) {
            data [i - a, j].c = s [a];
            data [i - a, j].no = no;
            if (isPositive) {
                data [i - a, j].l = a;
            } else {
                data [i - a, j].l = s.Length - 1 - a;
            }
        }
    }

    //插入竖向单词在i，j处，不会上推单块
    public void InsertVertical (string s, int no, int i, int j, bool isPositive)
    {
        // Writes s downward from row i, with s[0] at row i. When the span's bottom cell (i +
        // s.Length - 1, j) already holds a letter, every row from that one up to row 0 first pulls
        // its column-0 cell into column j and shifts columns 1 to j left by one. That clears
        // column j for the word while keeping those rows aligned. When that cell is empty, the
        // letters are written in place.
        if (data [i + s.Length - 1, j].c != 0) {
            for (int a = i + s.Length - 1; a >= 0; a--) {
                for (int b = 0; b < j; b++) {
                    Swap (a, b, a, b + 1);
                }
            }
        }

        for (int a = 0; a < s.Length; a++) {
            data [i + a, j].c = s [a];
            data [i + a, j].no = no;
            if (isPositive) {
                data [i + a, j].l = a;
            } else {
                data [i + a, j].l = s.Length - 1 - a;
            }
        }
    }

    //测试借口，测试填充数据
    public void InsertWordsTest (int no = -1)
    {
        // Builds a new board from all words. RandomWords fixes the placement order with word no
        // last. Each word is then placed horizontally or vertically, trying the alternative
        // placements in turn; when none fits, the whole build restarts through a recursive call
        // and this call returns. After each placement the grid may be rolled back for leaving too
        // many readable words, and each word's letter spread is tracked to produce crossPoint.
        Debug.LogWarning ("InsertTest");
        ClearData ();
        // Chance of trying a horizontal placement. It falls after each horizontal try and rises
        // after each vertical one, as set in the two branches below.
        double rateInterval = 0.5;
        RandomWords (no);
        System.Random rd;
        // Seeded from the millisecond part of the clock. It picks indexes from candidate lists,
        // while UnityEngine.Random makes the coin flips.
        rd = new System.Random (DateTime.Now.Millisecond);
        List<int> indexsHorizontal = new List<int> ();
        List<int> columns = new List<int> ();
        List<int> js = new List<int> ();
        // Rollback budget: at most 5 rollbacks in a row before a placement is kept regardless.
        int fixedPoint = 5;
        // Both arrays are indexed by word number, so numbers must stay below words.Count. This
        // local points hides the selection field of the same name.
        int[] points = new int[words.Count];
        int[] lastPoints = new int[words.Count];
        for (int i = 0; i < words.Count; i++) {
            // Snapshot taken before placing word i, restored if the placement leaves too many
            // readable words.
            Status[,] tempData = DataClone ();
            bool isPositive;
            string s;
            // About half the words are written reversed. With isPositive false, the Insert methods
            // still tag each letter by its index in the stored word.
            if (UnityEngine.Random.value > 0.5) {
                isPositive = false;
                s = GetCounterString (words [i].word);
            } else {
                isPositive = true;
                s = words [i].word;
            }
            // A horizontal try also needs the word to fit across the grid. Taking it lowers
            // rateInterval: halved at or below 0.5, otherwise reduced by its distance to 1, so
            // 0.75 becomes 0.5. The vertical branch raises it by doubling below 0.5 or moving
            // halfway to 1. Starting from 0.5, the sequence horizontal, vertical, vertical,
            // vertical gives 0.25, 0.5, 0.75, 0.875.
            if (UnityEngine.Random.value < rateInterval && words [i].word.Length <= dataWidth) {
                if (rateInterval <= 0.5) {
                    rateInterval /= 2;
                } else {
                    rateInterval -= (1 - rateInterval);
                }
                // Starts from a random row and moves down toward the floor until some row offers
                // start columns; rows above startRow are not tried. On an empty grid, the floor
                // row always offers the centred column.
                int startRow = rd.Next (dataHeight);
                indexsHorizontal = GetInsertHorizontalJs (words [i].word.Length, startRow);
                while (indexsHorizontal.Count == 0 && startRow < dataHeight - 1) {
                    startRow++;
                    indexsHorizontal = GetInsertHorizontalJs (words [i].word.Length, startRow);
                }
                if (indexsHorizontal.Count > 0) {
                    int startColumn = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                    InsertHorizontal (s, words [i].no, startRow, startColumn, isPositive);
                } else {
                    // No row fits, so fall back to a vertical placement. columns lists the columns
                    // with a letter on the floor, and js narrows them to those with enough empty
                    // cells for InsertVerticalWithMoveUp.
                    columns.Clear ();
                    for (int j = 0; j < dataWidth; j++) {
                        if (data [dataHeight - 1, j].c != 0) {
                            columns.Add (j);
                        }
                    }
                    js = GetInsertVerticalWithMoveUpJs (words [i].word.Length, columns);
                    if (js.Count > 0) {
                        int jj;
                        // With probability 0.8, the lifting insert is tried first and the plain
                        // vertical insert is the fallback; otherwise only the plain insert is
                        // tried. Each do-while draws candidate columns without replacement until
                        // one offers rows.
                        if (UnityEngine.Random.value > 0.2) {
                            do {
                                jj = js [rd.Next (js.Count)];
                                js.Remove (jj);
                                indexsHorizontal = GetInsertVerticalWithMoveUpIs (words [i].word.Length, jj);
                            } while (js.Count > 0 && indexsHorizontal.Count == 0);
                            if (indexsHorizontal.Count > 0) {
                                int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                InsertVerticalWithMoveUp (s, words [i].no, ii, jj, isPositive);
                            } else {
                                do {
                                    jj = columns [rd.Next (columns.Count)];
                                    columns.Remove (jj);
                                    indexsHorizontal = GetInsertVerticalIs (words [i].word.Length, jj);
                                } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                                if (indexsHorizontal.Count > 0) {
                                    int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                    InsertVertical (s, words [i].no, ii, jj, isPositive);
                                } else {
                                    // Nothing fits anywhere: start the whole board again and
                                    // abandon this call.
                                    InsertWordsTest (no);
                                    return;
                                }
                            }
                        } else {
                            do {
                                jj = columns [rd.Next (columns.Count)];
                                columns.Remove (jj);
                                indexsHorizontal = GetInsertVerticalIs (words [i].word.Length, jj);
                            } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                            if (indexsHorizontal.Count > 0) {
                                int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                InsertVertical (s, words [i].no, ii, jj, isPositive);
                            } else {
                                InsertWordsTest (no);
                                return;
                            }
                        }
                    } else {
                        int jj;
                        do {
                            jj = columns [rd.Next (columns.Count)];
                            columns.Remove (jj);
                            indexsHorizontal = GetInsertVerticalIs (words [i].word.Length, jj);
                        } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                        if (indexsHorizontal.Count > 0) {
                            int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                            InsertVertical (s, words [i].no, ii, jj, isPositive);
                        } else {
                            InsertWordsTest (no);
                            return;
                        }
                    }

                }
            } else {
                // Vertical placement. The order of attempts is lifting insert, then plain insert,
                // then horizontal with probability 0.8, or plain insert, then lifting insert, then
                // horizontal otherwise. A total failure restarts the build.
                if (rateInterval < 0.5) {
                    rateInterval *= 2;
                } else {
                    rateInterval += (1 - rateInterval) / 2;
                }
                columns.Clear ();
                for (int j = 0; j < dataWidth; j++) {
                    if (data [dataHeight - 1, j].c != 0) {
                        columns.Add (j);
                    }
                }
                if (columns.Count > 0) {
                    js = GetInsertVerticalWithMoveUpJs (words [i].word.Length, columns);
                    if (js.Count > 0) {
                        int jj;
                        if (UnityEngine.Random.value > 0.2) {
                            do {
                                jj = js [rd.Next (js.Count)];
                                js.Remove (jj);
                                indexsHorizontal = GetInsertVerticalWithMoveUpIs (words [i].word.Length, jj);
                            } while (js.Count > 0 && indexsHorizontal.Count == 0);
                            if (indexsHorizontal.Count > 0) {
                                int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                InsertVerticalWithMoveUp (s, words [i].no, ii, jj, isPositive);
                            } else {
                                do {
                                    jj = columns [rd.Next (columns.Count)];
                                    columns.Remove (jj);
                                    indexsHorizontal = GetInsertVerticalIs (words [i].word.Length, jj);
                                } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                                if (indexsHorizontal.Count > 0) {
                                    int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                    InsertVertical (s, words [i].no, ii, jj, isPositive);
                                } else {
                                    // Last resort: the same downward row search as the horizontal
                                    // branch.
                                    int startRow = rd.Next (dataHeight);
                                    indexsHorizontal = GetInsertHorizontalJs (words [i].word.Length, startRow);
                                    while (indexsHorizontal.Count == 0 && startRow < dataHeight - 1) {
                                        startRow++;
                                        indexsHorizontal = GetInsertHorizontalJs (words [i].word.Length, startRow);
                                    }
                                    if (indexsHorizontal.Count > 0) {
                                        int startColumn = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                        InsertHorizontal (s, words [i].no, startRow, startColumn, isPositive);
                                    } else {
                                        InsertWordsTest (no);
                                        return;
                                    }
                                }
                            }
                        } else {
                            do {
                                jj = columns [rd.Next (columns.Count)];
                                columns.Remove (jj);
                                indexsHorizontal = GetInsertVerticalIs (words [i].word.Length, jj);
                            } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                            if (indexsHorizontal.Count > 0) {
                                int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                InsertVertical (s, words [i].no, ii, jj, isPositive);
                            } else {
                                do {
                                    jj = js [rd.Next (js.Count)];
                                    js.Remove (jj);
                                    indexsHorizontal = GetInsertVerticalWithMoveUpIs (words [i].word.Length, jj);
                                } while (js.Count > 0 && indexsHorizontal.Count == 0);
                                if (indexsHorizontal.Count > 0) {
                                    int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                    InsertVerticalWithMoveUp (s, words [i].no, ii, jj, isPositive);
                                } else {
                                    int startRow = rd.Next (dataHeight);
                                    indexsHorizontal = GetInsertHorizontalJs (words [i].word.Length, startRow);
                                    while (indexsHorizontal.Count == 0 && startRow < dataHeight - 1) {
                                        startRow++;
                                        indexsHorizontal = GetInsertHorizontalJs (words [i].word.Length, startRow);
                                    }
                                    if (indexsHorizontal.Count > 0) {
                                        int startColumn = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                        InsertHorizontal (s, words [i].no, startRow, startColumn, isPositive);
                                    } else {
                                        InsertWordsTest (no);
                                        return;
                                    }
                                }
                            }
                        }
                    } else {
                        int jj;
                        do {
                            jj = columns [rd.Next (columns.Count)];
                            columns.Remove (jj);
                            indexsHorizontal = GetInsertVerticalIs (words [i].word.Length, jj);
                        } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                        if (indexsHorizontal.Count > 0) {
                            int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                            InsertVertical (s, words [i].no, ii, jj, isPositive);
                        } else {
                            int startRow = rd.Next (dataHeight);
                            indexsHorizontal = GetInsertHorizontalJs (words [i].word.Length, startRow);
                            while (indexsHorizontal.Count == 0 && startRow < dataHeight - 1) {
                                startRow++;
                                indexsHorizontal = GetInsertHorizontalJs (words [i].word.Length, startRow);
                            }
                            if (indexsHorizontal.Count > 0) {
                                int startColumn = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                InsertHorizontal (s, words [i].no, startRow, startColumn, isPositive);
                            } else {
                                InsertWordsTest (no);
                                return;
                            }
                        }
                    }
                } else {
                    // With nothing on the floor row, the word stands upright on the floor in the
                    // middle column. For example, a length-4 word on a grid of 8 rows by 7 columns
                    // fills rows 4 to 7 of column 3.
                    InsertVertical (s, words [i].no, dataHeight - words [i].word.Length, dataWidth / 2, isPositive);
                }
            }
            //生成一组数据，然后判断是否可消，若出现过度可消，则回滚到上一次
            int canRemoveCount = 0;
            // Counts the words from wordsCount that can now be read somewhere on the grid in a
            // straight line.
            bool[] canRemoves = FindCanRemove ();
            foreach (bool canRemove in canRemoves) {
                if (canRemove) {
                    canRemoveCount++;
                }
            }
            int offset;
            // Up to 2 readable words are accepted. 3 are accepted only when placing the last word,
            // and only if i is at least 4.
            if (i < 4 || i < words.Count - 1) {
                offset = 2;
            } else {
                offset = 3;
            }
            // Too many readable words: restore the snapshot and redo word i with fresh random
            // choices, at most five times in a row. The sixth attempt is kept whatever it yields.
            if (canRemoveCount > offset && fixedPoint > 0) {
                data = tempData;
                i--;
                fixedPoint--;
            } else {
                fixedPoint = 5;
            }
            // Spread tracking also runs after a rollback, against the restored grid.
            RefreshWordDatas ();
            // points[no] goes up by one whenever a word's spread grows from the previous step and
            // down by one whenever it shrinks. Example: spreads of 2, 2, 1 over three steps give
            // +1, 0, -1, a net 0.
            for (int j = 0; j < words.Count; j++) {
                int spread = CalculateCross (words [j].no);
                if (spread > lastPoints [words [j].no]) {
                    points [words [j].no]++;
                } else if (spread < lastPoints [words [j].no]) {
                    points [words [j].no]--;
                }
                lastPoints [words [j].no] = spread;
            }
        }
        DebugPrint ();
        // crossPoint is the sum of these net changes over all words.
        crossPoint = 0;
        for (int i = 0; i < points.Length; i++) {
            crossPoint += points [i];
        }
        Debug.Log ("point:" + crossPoint);
    }

    //重置数据
    public void ResetWordsTest (int no)
    {
        // Rebuilds the board from only the words still in wordsCount, using the same placement,
        // rollback and scoring steps as InsertWordsTest. ResetRandomWords reorders wordsCount with
        // word no last, and a dead end restarts through a recursive call.
        Debug.LogWarning ("Reset");
        ClearData ();
        double rateInterval = 0.5;
        ResetRandomWords (no);
        System.Random rd;
        rd = new System.Random (DateTime.Now.Millisecond);
        List<int> indexsHorizontal = new List<int> ();
        List<int> columns = new List<int> ();
        List<int> js = new List<int> ();
        int fixedPoint = 5;
        // Sized by words.Count rather than wordsCount.Count because they are indexed by word
        // number, which can exceed the number of remaining words.
        int[] points = new int[words.Count];
        int[] lastPoints = new int[words.Count];
        // Iterates wordsCount, which ResetRandomWords has just rebuilt; the words list keeps its
        // order.
        for (int i = 0; i < wordsCount.Count; i++) {
            Status[,] tempData = DataClone ();
            bool isPositive;
            string s;
            if (UnityEngine.Random.value > 0.5) {
                isPositive = false;
                s = GetCounterString (wordsCount [i].word);
            } else {
                isPositive = true;
                s = wordsCount [i].word;
            }
            if (UnityEngine.Random.value < rateInterval && wordsCount [i].word.Length <= dataWidth) {
                if (rateInterval <= 0.5) {
                    rateInterval /= 2;
                } else {
                    rateInterval -= (1 - rateInterval);
                }
                int startRow = rd.Next (dataHeight);
                indexsHorizontal = GetInsertHorizontalJs (wordsCount [i].word.Length, startRow);
                while (indexsHorizontal.Count == 0 && startRow < dataHeight - 1) {
                    startRow++;
                    indexsHorizontal = GetInsertHorizontalJs (wordsCount [i].word.Length, startRow);
                }
                if (indexsHorizontal.Count > 0) {
                    int startColumn = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                    InsertHorizontal (s, wordsCount [i].no, startRow, startColumn, isPositive);
                } else {
                    columns.Clear ();
                    for (int j = 0; j < dataWidth; j++) {
                        if (data [dataHeight - 1, j].c != 0) {
                            columns.Add (j);
                        }
                    }
                    js = GetInsertVerticalWithMoveUpJs (wordsCount [i].word.Length, columns);
                    if (js.Count > 0) {
                        int jj;
                        if (UnityEngine.Random.value > 0.2) {
                            do {
                                jj = js [rd.Next (js.Count)];
                                js.Remove (jj);
                                indexsHorizontal = GetInsertVerticalWithMoveUpIs (wordsCount [i].word.Length, jj);
                            } while (js.Count > 0 && indexsHorizontal.Count == 0);
                            if (indexsHorizontal.Count > 0) {
                                int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                InsertVerticalWithMoveUp (s, wordsCount [i].no, ii, jj, isPositive);
                            } else {
                                do {
                                    jj = columns [rd.Next (columns.Count)];
                                    columns.Remove (jj);
                                    indexsHorizontal = GetInsertVerticalIs (wordsCount [i].word.Length, jj);
                                } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                                if (indexsHorizontal.Count > 0) {
                                    int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                    InsertVertical (s, wordsCount [i].no, ii, jj, isPositive);
                                } else {
                                    ResetWordsTest (no);
                                    return;
                                }
                            }
                        } else {
                            do {
                                jj = columns [rd.Next (columns.Count)];
                                columns.Remove (jj);
                                indexsHorizontal = GetInsertVerticalIs (wordsCount [i].word.Length, jj);
                            } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                            if (indexsHorizontal.Count > 0) {
                                int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                InsertVertical (s, wordsCount [i].no, ii, jj, isPositive);
                            } else {
                                ResetWordsTest (no);
                                return;
                            }
                        }
                    } else {
                        int jj;
                        do {
                            jj = columns [rd.Next (columns.Count)];
                            columns.Remove (jj);
                            indexsHorizontal = GetInsertVerticalIs (wordsCount [i].word.Length, jj);
                        } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                        if (indexsHorizontal.Count > 0) {
                            int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                            InsertVertical (s, wordsCount [i].no, ii, jj, isPositive);
                        } else {
                            ResetWordsTest (no);
                            return;
                        }
                    }
                }
            } else {
                if (rateInterval < 0.5) {
                    rateInterval *= 2;
                } else {
                    rateInterval += (1 - rateInterval) / 2;
                }
                columns.Clear ();
                for (int j = 0; j < dataWidth; j++) {
                    if (data [dataHeight - 1, j].c != 0) {
                        columns.Add (j);
                    }
                }
                if (columns.Count > 0) {
                    js = GetInsertVerticalWithMoveUpJs (wordsCount [i].word.Length, columns);
                    if (js.Count > 0) {
                        int jj;
                        if (UnityEngine.Random.value > 0.2) {
                            do {
                                jj = js [rd.Next (js.Count)];
                                js.Remove (jj);
                                indexsHorizontal = GetInsertVerticalWithMoveUpIs (wordsCount [i].word.Length, jj);
                            } while (js.Count > 0 && indexsHorizontal.Count == 0);
                            if (indexsHorizontal.Count > 0) {
                                int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                InsertVerticalWithMoveUp (s, wordsCount [i].no, ii, jj, isPositive);
                            } else {
                                do {
                                    jj = columns [rd.Next (columns.Count)];
                                    columns.Remove (jj);
                                    indexsHorizontal = GetInsertVerticalIs (wordsCount [i].word.Length, jj);
                                } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                                if (indexsHorizontal.Count > 0) {
                                    int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                    InsertVertical (s, wordsCount [i].no, ii, jj, isPositive);
                                } else {
                                    int startRow = rd.Next (dataHeight);
                                    indexsHorizontal = GetInsertHorizontalJs (wordsCount [i].word.Length, startRow);
                                    while (indexsHorizontal.Count == 0 && startRow < dataHeight - 1) {
                                        startRow++;
                                        indexsHorizontal = GetInsertHorizontalJs (wordsCount [i].word.Length, startRow);
                                    }
                                    if (indexsHorizontal.Count > 0) {
                                        int startColumn = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                        InsertHorizontal (s, wordsCount [i].no, startRow, startColumn, isPositive);
                                    } else {
                                        ResetWordsTest (no);
                                        return;
                                    }
                                }
                            }
                        } else {
                            do {
                                jj = columns [rd.Next (columns.Count)];
                                columns.Remove (jj);
                                indexsHorizontal = GetInsertVerticalIs (wordsCount [i].word.Length, jj);
                            } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                            if (indexsHorizontal.Count > 0) {
                                int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                InsertVertical (s, wordsCount [i].no, ii, jj, isPositive);
                            } else {
                                do {
                                    jj = js [rd.Next (js.Count)];
                                    js.Remove (jj);
                                    indexsHorizontal = GetInsertVerticalWithMoveUpIs (wordsCount [i].word.Length, jj);
                                } while (js.Count > 0 && indexsHorizontal.Count == 0);
                                if (indexsHorizontal.Count > 0) {
                                    int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                    InsertVerticalWithMoveUp (s, wordsCount [i].no, ii, jj, isPositive);
                                } else {
                                    int startRow = rd.Next (dataHeight);
                                    indexsHorizontal = GetInsertHorizontalJs (wordsCount [i].word.Length, startRow);
                                    while (indexsHorizontal.Count == 0 && startRow < dataHeight - 1) {
                                        startRow++;
                                        indexsHorizontal = GetInsertHorizontalJs (wordsCount [i].word.Length, startRow);
                                    }
                                    if (indexsHorizontal.Count > 0) {
                                        int startColumn = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                        InsertHorizontal (s, wordsCount [i].no, startRow, startColumn, isPositive);
                                    } else {
                                        ResetWordsTest (no);
                                        return;
                                    }
                                }
                            }
                        }
                    } else {
                        int jj;
                        do {
                            jj = columns [rd.Next (columns.Count)];
                            columns.Remove (jj);
                            indexsHorizontal = GetInsertVerticalIs (wordsCount [i].word.Length, jj);
                        } while (columns.Count > 0 && indexsHorizontal.Count == 0);
                        if (indexsHorizontal.Count > 0) {
                            int ii = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                            InsertVertical (s, wordsCount [i].no, ii, jj, isPositive);
                        } else {
                            int startRow = rd.Next (dataHeight);
                            indexsHorizontal = GetInsertHorizontalJs (wordsCount [i].word.Length, startRow);
                            while (indexsHorizontal.Count == 0 && startRow < dataHeight - 1) {
                                startRow++;
                                indexsHorizontal = GetInsertHorizontalJs (wordsCount [i].word.Length, startRow);
                            }
                            if (indexsHorizontal.Count > 0) {
                                int startColumn = indexsHorizontal [rd.Next (indexsHorizontal.Count)];
                                InsertHorizontal (s, wordsCount [i].no, startRow, startColumn, isPositive);
                            } else {
                                ResetWordsTest (no);
                                return;
                            }
                        }
                    }
                } else {
                    InsertVertical (s, wordsCount [i].no, dataHeight - wordsCount [i].word.Length, dataWidth / 2, isPositive);
                }
            }
            //生成一组数据，然后判断是否可消，若出现过度可消，则回滚到上一次
            int canRemoveCount = 0;
            bool[] canRemoves = FindCanRemove ();
            foreach (bool canRemove in canRemoves) {
                if (canRemove) {
                    canRemoveCount++;
                }
            }
            int offset;
            // The thresholds are counted against the remaining words: 3 readable words are
            // tolerated only while placing the last of them, and only if it is at least the fifth.
            if (i < 4 || i < wordsCount.Count - 1) {
                offset = 2;
            } else {
                offset = 3;
            }
            if (canRemoveCount > offset && fixedPoint > 0) {
                data = tempData;
                i--;
                fixedPoint--;
            } else {
                fixedPoint = 5;
            }
            RefreshWordDatas ();
            for (int j = 0; j < wordsCount.Count; j++) {
                int spread = CalculateCross (wordsCount [j].no);
                if (spread > lastPoints [wordsCount [j].no]) {
                    points [wordsCount [j].no]++;
                } else if (spread < lastPoints [wordsCount [j].no]) {
                    points [wordsCount [j].no]--;
                }
                lastPoints [wordsCount [j].no] = spread;
            }
        }
        DebugPrint ();
        crossPoint = 0;
        for (int i = 0; i < points.Length; i++) {
            crossPoint += points [i];
        }
        Debug.Log ("point:" + crossPoint);
    }

    //刷新交叉点数据
    public void RefreshWordDatas ()
    {
        // On first use, builds one list per word with a (-1, -1) slot per letter, looked up by
        // word number. Each call then writes the position of every lettered cell into slot
        // [no][l]. Slots are only overwritten, never reset, and ClearData does not touch them, so
        // a letter no longer on the grid keeps the position it last had.
        if (wordDatas == null) {
            wordDatas = new List<List<Point>> ();
            foreach (Word word in words) {
                wordDatas.Add (new List<Point> ());
            }
            foreach (Word word in words) {
                for (int i = 0; i < word.word.Length; i++) {
                    wordDatas [word.no].Add (new Point (-1, -1));
                }
            }
        }
        for (int i = 0; i < dataHeight; i++) {
            for (int j = 0; j < dataWidth; j++) {
                if (data [i, j].c != 0) {
                    wordDatas [data [i, j].no] [data [i, j].l] = new Point (i, j);
                }
            }
        }
    }

    //计算交叉点，越小越好，临界0，于游戏要求有冲突，故取1
    public int CalculateCross (int no)
    {
        // For each pair of consecutive letters that both have a recorded position, adds their
        // Manhattan distance minus 1, so letters side by side add 0. Example: letters at (5, 2)
        // and (3, 4) add 2 + 2 - 1 = 3. RefreshWordDatas must have run first.
        int sumFly = 0;
        for (int i = 0; i < wordDatas [no].Count - 1; i++) {
            Point now = wordDatas [no] [i];
            Point next = wordDatas [no] [i + 1];
            if (now.i != -1 && next.i != -1) {
                int fly = Mathf.Abs (now.i - next.i) + Mathf.Abs (now.j - next.j) - 1;
                sumFly += fly;
            }
        }
        return sumFly;
    }

    //计算插入横向字符串在i行，可能的j列
    public List<int> GetInsertHorizontalJs (int length, int i)
    {
        // Lists start columns j for a horizontal word of the given length in row i, as used by
        // InsertHorizontal. Every column of the span needs an empty row 0, because
        // InsertHorizontal lifts each of those columns by one.
        List<int> temps = new List<int> ();
        // Floor row: the word must overlap or touch the floor letters, which are treated as one
        // run. With n letters starting at column start, candidates run from start - length to
        // start + n, clamped to 0 and dataWidth - length. Example, width 8, floor letters in
        // columns 3 to 5, length 3: start becomes 0 and end 6, clamped to 5, so j is tried from 0
        // to 5.
        if (i == dataHeight - 1) {
            bool fits = true;
            int start = -1;
            int n = 0;
            for (int j = 0; j < dataWidth; j++) {
                if (data [dataHeight - 1, j].c != 0 && start == -1) {
                    start = j;
                }
                if (data [dataHeight - 1, j].c != 0) {
                    n++;
                }
            }
            if (n == 0) {
                // Empty floor: one centred start. For example, (7 - 3 + 1) / 2 = 2 puts a length-3
                // word in columns 2 to 4 of a 7-wide grid.
                temps.Add ((dataWidth - length + 1) / 2);
                return temps;
            }
            int end = start + n;
            if (start != -1) {
                start -= length;
            }
            if (start < 0) {
                start = 0;
            }
            if (end > dataWidth - length) {
                end = dataWidth - length;
            }
            // fits turns false once any column of the window fails and is reset after that window
            // is rejected, so each window is judged on its own.
            for (int j = start, k = j + length - 1; j <= end && k < dataWidth; j++, k++) {
                for (int m = j; m <= k; m++) {
                    if (!CanMove (dataHeight - 1, m, Direction.Up)) {
                        fits = false;
                    }
                }
                if (fits) {
                    temps.Add (j);
                } else {
                    fits = true;
                }
            }
        } else {
            // Row above the floor: the window slides over every position in the row. Every column
            // under the span must hold a letter in row i + 1 that CheckNextRow accepts, so the
            // word rests on letters.
            bool fits = true;
            int j = 0;
            for (int k = j + length - 1; k < dataWidth; k++) {
                for (int m = j; m <= k; m++) {
                    if (!CanMove (dataHeight - 1, m, Direction.Up)) {
                        fits = false;
                    }
                    if (data [i + 1, m].c == 0) {
                        fits = false;
                    } else if (!CheckNextRow (i + 1, m)) {
                        fits = false;
                    }
                }
                if (fits) {
                    temps.Add (j);
                } else {
                    fits = true;
                }
                j++;
            }
        }
        return temps;
    }

    //检查从指定位置开始横向放置时下一行的数据是否冲突
    public bool CheckNextRow (int i, int j)
    {
        // Measures the run of cells in row i around j that share the word number of (i, j), j
        // included. Returns false when some word has that number and exactly that length, meaning
        // the cell belongs to a complete horizontal run of its own word. Example: word 2 of length
        // 4 lying across row i gives n = 4 and false; a vertical word crossing row i gives n = 1
        // and true unless its length is 1.
        int n = 0;
        int no = data [i, j].no;
        int oj = j;
        n++;
        while (j - 1 >= 0 && data [i, j - 1].no == no) {
            n++;
            j--;
        }
        j = oj;
        while (j + 1 < dataWidth && data [i, j + 1].no == no) {
            n++;
            j++;
        }
        foreach (Word word in words) {
            if (no == word.no && n == word.word.Length) {
                return false;
            }
        }
        return true;
    }

    //计算插入纵向整体上移的字符串在j列，可能的i行
    public List<int> GetInsertVerticalWithMoveUpIs (int length, int j)
    {
        // Candidate rows for InsertVerticalWithMoveUp in column j. There are none unless the
        // column has at least length empty cells for the insert to pull down from the top;
        // otherwise every row holding a letter is listed, from the floor upward.
        List<int> tempj = new List<int> ();
        int n = 0;
        for (int i = 0; i < dataHeight; i++) {
            if (data [i, j].c == 0) {
                n++;
            }
        }
        if (n < length) {
            return tempj;
        }
        for (int i = dataHeight - 1; i >= 0; i--) {
            if (data [i, j].c != 0) {
                tempj.Add (i);
            }
        }
        return tempj;
    }

    //计算插入纵向整体上移的字符串，可能的j列
    public List<int> GetInsertVerticalWithMoveUpJs (int length, List<int> column)
    {
        // Keeps the columns that have at least length empty cells, the same count test as
        // GetInsertVerticalWithMoveUpIs.
        List<int> temps = new List<int> ();
        foreach (int item in column) {
            int n = 0;
            for (int i = 0; i < dataHeight; i++) {
                if (data [i, item].c == 0) {
                    n++;
                }
            }
            if (n >= length) {
                temps.Add (item);
            }
        }
        return temps;
    }

    //计算插入纵向字符串在j列，可能的i行
    public List<int> GetInsertVerticalIs (int length, int j)
    {
        // Candidate top rows i for InsertVertical in column j. The first window ends just above
        // the column's topmost letter (start = top - length, clamped to 0), and later windows
        // slide down to the floor; if the floor cell is empty, only the window resting on the
        // floor is tried. Each window's rows need an empty column 0, since InsertVertical may
        // shift them left, and must pass CheckInsertVerticalStart. Example: height 8, top letter
        // at row 5, length 3 gives windows starting at rows 2 to 5.
        bool fits = true;
        int start = -1;
        for (int i = 0; i < dataHeight; i++) {
            if (data [i, j].c != 0) {
                start = i;
                break;
            }
        }
        if (start != -1) {
            start -= length;
        }
        if (start < 0) {
            start = 0;
        }
        List<int> temps = new List<int> ();

        if (data [dataHeight - 1, j].c == 0) {
            start = dataHeight - length;
        }

        for (int i = start, k = i + length - 1; k <= dataHeight - 1; i++, k++) {
            for (int m = i; m <= k; m++) {
                if (!CanMove (m, j, Direction.Left)) {
                    fits = false;
                }
            }
            if (fits) {
                //检查局部数据是否冲突
                if (CheckInsertVerticalStart (i, j, length)) {
                    temps.Add (i);
                }
            } else {
                fits = true;
            }
        }
        return temps;
    }

    //检查局部数据是否冲突
    public bool CheckInsertVerticalStart (int i, int j, int length)
    {
        // Local checks for a vertical span in rows i to i + length - 1 of column j. A span ending
        // on the floor, or whose bottom cell is empty, passes at once. Both early returns also
        // ensure that row ik + 1 exists for the lookups below.
        int ik = i + length - 1;
        if (ik == dataHeight - 1) {
            return true;
        }
        if (data [ik, j].c == 0) {//处理空行
            return true;
        }
        // Walking left from j along the span's bottom row while cells hold letters, the span is
        // rejected if the cell just left of a letter is empty and the cell under that empty one is
        // empty too. Column 0 of the span rows is empty, as GetInsertVerticalIs checks, so these
        // walks stop before column -1.
        for (int jj = j; data [ik, jj].c != 0; jj--) {
            if (data [ik, jj - 1].c == 0 && data [ik + 1, jj - 1].c == 0) {
                return false;
            }
        }
        // For every letter reached walking left from j in each span row m, and every row k below
        // the span, the span is rejected in two cases. One is when the cell under the letter, (m +
        // 1, n), has the same word number as (k, n). The other is when the letter itself shares a
        // word number with (k, n - 1), the column it would move into if InsertVertical shifts the
        // row left. Emptied cells carry -1, so two emptied cells also count as a match here.
        for (int m = i; m < i + length; m++) {
            for (int n = j; data [m, n].c != 0; n--) {
                for (int k = i + length; k < dataHeight; k++) {
                    if (data [m + 1, n].no == data [k, n].no) {
                        return false;
                    }
                    if (data [m, n].no == data [k, n - 1].no) {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    //随机所有单词
    public void RandomWords (int no)
    {
        // Reorders words for placement and rebuilds wordsCount to match. The word numbered no, if
        // present, is held back and appended last; when no word has that number, every word goes
        // through the random split.
        Word wordLast = null;
        bool isLengthTaken = false;
        System.Random rd = new System.Random ();

        List<Word> newWords = new List<Word> ();
        List<Word> distinctLengthWords = new List<Word> ();
        List<Word> otherWords = new List<Word> ();

        // Only the first word with that number is held back.
        for (int i = 0; i < words.Count; i++) {
            if (words [i].no == no) {
                wordLast = words [i];
                words.Remove (wordLast);
                break;
            }
        }

        while (words.Count > 0) {
            Word word = words [rd.Next (words.Count)];
            words.Remove (word);
            // Up to 3 words with pairwise different lengths are drawn into distinctLengthWords. Every other
            // word, including any later word with one of those lengths, goes to otherWords.
            if (distinctLengthWords.Count < 3) {
                foreach (Word w in distinctLengthWords) {
                    if (word.word.Length == w.word.Length) {
                        isLengthTaken = true;
                    }
                }
                if (isLengthTaken) {
                    otherWords.Add (word);
                } else {
                    distinctLengthWords.Add (word);
                }
                isLengthTaken = false;
            } else {
                otherWords.Add (word);
            }
        }
        wordsCount.Clear ();
        // Recorded for CheckCanRemoves.
        countLenth = distinctLengthWords.Count;
        // Placement order is: all otherWords in random order, then distinctLengthWords, then the held-back word.
        // words is replaced by this new list, while the Word objects are shared with wordsCount.
        while (otherWords.Count > 0) {
            Word word = otherWords [rd.Next (otherWords.Count)];
            newWords.Add (word);
            wordsCount.Add (word);
            otherWords.Remove (word);
        }

        while (distinctLengthWords.Count > 0) {
            Word word = distinctLengthWords [rd.Next (distinctLengthWords.Count)];
            newWords.Add (word);
            wordsCount.Add (word);
            distinctLengthWords.Remove (word);
        }

        words = newWords;

        if (wordLast != null) {
            words.Add (wordLast);
            wordsCount.Add (wordLast);
        }
    }

    //检查可消除单词的长度，除去重复，与4个+一个极短单词作比较
    public bool CheckCanRemoves (bool[] canRemoves)
    {
        // Takes flags indexed by word number, as FindCanRemove returns them. Counts how many
        // flagged words repeat a length already seen among them, and returns true when that count
        // is at most 3 - countLenth. Example: flagged words of lengths 3, 3, 4 and 5 give one
        // repeat; with countLenth 3 the allowance is 0, so the result is false.
        List<string> sRemoves = new List<string> ();
        List<string> ss = new List<string> ();
        for (int i = 0; i < canRemoves.Length; i++) {
            if (canRemoves [i]) {
                foreach (Word w in words) {
                    if (w.no == i) {
                        sRemoves.Add (w.word);
                    }
                }
            }
        }
        bool isOver = false;
        // ss keeps the first flagged word of each length, and later words of an already kept
        // length are counted as repeats.
        foreach (string s in sRemoves) {
            foreach (string ssItem in ss) {
                if (s.Length == ssItem.Length) {
                    isOver = true;
                }
            }
            if (isOver) {
                isOver = false;
            } else {
                ss.Add (s);
            }
        }
        int rCount = sRemoves.Count - ss.Count;
        int surplus = 3 - countLenth;
        return (rCount <= surplus);
    }

    //重置单词
    public void ResetRandomWords (int no)
    {
        // Applies the same split and ordering as RandomWords to wordsCount alone. The remaining
        // words are drawn at random into up to 3 words of pairwise different lengths and the rest.
        // wordsCount is then refilled with the rest, then those up to 3, then the word numbered
        // no. words and countLenth are left unchanged.
        Word wordLast = null;
        bool isOnly3 = false;
        System.Random rd = new System.Random ();

        List<Word> words3 = new List<Word> ();
        List<Word> words4 = new List<Word> ();
        for (int i = 0; i < wordsCount.Count; i++) {
            if (wordsCount [i].no == no) {
                wordLast = wordsCount [i];
                wordsCount.Remove (wordLast);
                break;
            }
        }
        while (wordsCount.Count > 0) {
            Word word = wordsCount [rd.Next (wordsCount.Count)];
            wordsCount.Remove (word);
            if (words3.Count < 3) {
                foreach (Word w in words3) {
                    if (word.word.Length == w.word.Length) {
                        isOnly3 = true;
                    }
                }
                if (isOnly3) {
                    words4.Add (word);
                } else {
                    words3.Add (word);
                }
                isOnly3 = false;
            } else {
                words4.Add (word);
            }
        }
        while (words4.Count > 0) {
            Word word = words4 [rd.Next (words4.Count)];
            wordsCount.Add (word);
            words4.Remove (word);
        }

        while (words3.Count > 0) {
            Word word = words3 [rd.Next (words3.Count)];
            wordsCount.Add (word);
            words3.Remove (word);
        }
        if (wordLast != null) {
            wordsCount.Add (wordLast);
        }
    }

    //求字符串的逆序
    public string GetCounterString (string s)
    {
        // Returns s reversed, so "ABCD" gives "DCBA".
        StringBuilder sb = new StringBuilder ();
        for (int i = s.Length - 1; i >= 0; i--) {
            sb.Append (s [i]);
        }
        return sb.ToString ();
    }

    //清空存储的data缓存数据
    public void ClearData ()
    {
        // Empties every cell in place. new char() is '\0', which every emptiness test here reads
        // as 0, and both tags become -1. The array keeps its size and cell objects, and wordDatas
        // is not touched.
        for (int i = 0; i < dataHeight; i++) {
            for (int j = 0; j < dataWidth; j++) {
                data [i, j].c = new char ();
                data [i, j].no = -1;
                data [i, j].l = -1;
            }
        }
    }

    /// <summary>
    /// Compares the empty floor cells on each side of the floor letters. first counts those before
    /// the first letter; last counts every empty cell after it, gaps included; the result is last -
    /// first. Example: width 8 with floor letters in columns 2 to 4 gives 3 - 2 = 1. An empty floor
    /// gives -dataWidth.
    /// </summary>
    public int GetHorizontalOffset ()
    {
        bool found = false;
        int first = 0;
        int last = 0;
        for (int j = 0; j < dataWidth; j++) {
            if (data [dataHeight - 1, j].c != 0) {
                found = true;
            } else if (!found) {
                first++;
            } else {
                last++;
            }
        }
        return last - first;
    }

    //寻找可消除的对象
    public bool[] FindCanRemove ()
    {
        // Flags, by word number, each word in wordsCount that can be read in a straight line in
        // any of the four directions starting from some lettered cell. Matching is by letters
        // alone, so a word is flagged wherever its spelling appears, whatever tags those cells
        // carry, and placements in either reading direction are found.
        bool[] canRemoves = new bool[words.Count];
        for (int i = 0; i < dataHeight; i++) {
            for (int j = 0; j < dataWidth; j++) {
                if (data [i, j].c != 0) {
                    SearchCanRemoveNew (i, j, canRemoves);
                }
            }
        }
        return canRemoves;
    }

    /// <summary>
    /// Returns the number of the removable word whose removal leaves the fewest readable words, or
    /// -1 when no word can be removed. Each candidate is removed on a GameClone copy through
    /// GetStartAndEnd, CheckRemoveWord, RemoveWord and both gravity passes, and the readable words
    /// left are then counted; ties go to the lower word number. The copy inherits this core's
    /// start, end and points, so the simulated selection begins fresh only when none is set here.
    /// </summary>
    public int GetCanRemoveCount ()
    {
        bool[] canRemoves = FindCanRemove ();
        int noStart = -1;
        // cost starts above any reachable count, so the first removable word becomes the first
        // choice.
        int cost = 10000;
        for (int i = 0; i < canRemoves.Length; i++) {
            if (canRemoves [i]) {
                List<Point> points = GetCanRemovePoints (i);
                GameCore core = GameClone ();
                core.GetStartAndEnd (points [0], points [points.Count - 1]);
                core.CheckRemoveWord (i);
                core.RemoveWord ();
                core.GravityVerticalMove ();
                core.GravityHorizontalMove ();
                bool[] cloneCanRemoves = core.FindCanRemove ();
                int cloneRemoveCount = 0;
                foreach (bool b in cloneCanRemoves) {
                    if (b) {
                        cloneRemoveCount++;
                    }
                }
                if (cloneRemoveCount < cost) {
                    noStart = i;
                    cost = cloneRemoveCount;
                }
            }
        }
        return noStart;
    }

    /// <summary>
    /// Scanning row by row, finds the first cell from which word no can be read in some direction,
    /// and returns that occurrence's cells from first letter to last. The list is empty when the
    /// word cannot be read anywhere.
    /// </summary>
    public List<Point> GetCanRemovePoints (int no)
    {
        List<Point> list = new List<Point> ();
        for (int i = 0; i < dataHeight; i++) {
            for (int j = 0; j < dataWidth; j++) {
                if (data [i, j].c != 0) {
                    SearchCanRemoveNew (i, j, no, list);
                    if (list.Count > 0) {
                        return list;
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Flags every word in wordsCount whose first letter is at (i, j) and whose remaining letters
    /// follow in one of the four directions. Flags are indexed by word number, so canRemoves must
    /// be longer than the largest number.
    /// </summary>
    public void SearchCanRemoveNew (int i, int j, bool[] canRemoves)
    {
        char c = data [i, j].c;
        for (int index = 0; index < wordsCount.Count; index++) {
            if (c == wordsCount [index].word [0]) {
                if (SearchCompare (i, j, wordsCount [index].word, Direction.Left)) {
                    canRemoves [wordsCount [index].no] = true;
                } else if (SearchCompare (i, j, wordsCount [index].word, Direction.Right)) {
                    canRemoves [wordsCount [index].no] = true;
                } else if (SearchCompare (i, j, wordsCount [index].word, Direction.Up)) {
                    canRemoves [wordsCount [index].no] = true;
                } else if (SearchCompare (i, j, wordsCount [index].word, Direction.Down)) {
                    canRemoves [wordsCount [index].no] = true;
                }
            }
        }
    }

    /// <summary>
    /// List version for one word number: on success, list holds the matched cells in reading order;
    /// after four failed directions it is left empty.
    /// </summary>
    public void SearchCanRemoveNew (int i, int j, int no, List<Point> list)
    {
        char c = data [i, j].c;
        for (int index = 0; index < wordsCount.Count; index++) {
            if (wordsCount [index].no == no && c == wordsCount [index].word [0]) {
                if (SearchCompare (i, j, wordsCount [index].word, Direction.Left, list)) {
                    return;
                } else if (SearchCompare (i, j, wordsCount [index].word, Direction.Right, list)) {
                    return;
                } else if (SearchCompare (i, j, wordsCount [index].word, Direction.Up, list)) {
                    return;
                } else if (SearchCompare (i, j, wordsCount [index].word, Direction.Down, list)) {
                    return;
                } else {
                    list.Clear ();
                }
            }
        }
    }

    /// <summary>
    /// Compares letters 1 to s.Length - 1 stepping from (i, j) in dir; the first letter is not
    /// compared, because the callers have already matched it. Stepping off the grid fails. Left and
    /// Up step toward lower columns and rows. A one-letter s always matches.
    /// </summary>
    public bool SearchCompare (int i, int j, string s, Direction dir)
    {
        int addI = 0;
        int addJ = 0;
        int index_i = i;
        int index_j = j;
        if (dir == Direction.Left) {
            addI = 0;
            addJ = -1;
        } else if (dir == Direction.Right) {
            addI = 0;
            addJ = 1;
        } else if (dir == Direction.Up) {
            addI = -1;
            addJ = 0;
        } else if (dir == Direction.Down) {
            addI = 1;
            addJ = 0;
        }
        for (int ii = 1; ii < s.Length; ii++) {
            index_i += addI;
            index_j += addJ;
            if (index_i < 0 || index_i >= dataHeight || index_j < 0 || index_j >= dataWidth) {
                return false;
            }
            if (data [index_i, index_j].c != s [ii]) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The same walk, also recording the path: (i, j) first, then each matched cell. The list is
    /// cleared on failure, so on success it holds exactly s.Length points, provided it was empty on
    /// entry.
    /// </summary>
    public bool SearchCompare (int i, int j, string s, Direction dir, List<Point> list)
    {
        list.Add (new Point (i, j));
        int addI = 0;
        int addJ = 0;
        int index_i = i;
        int index_j = j;
        if (dir == Direction.Left) {
            addI = 0;
            addJ = -1;
        } else if (dir == Direction.Right) {
            addI = 0;
            addJ = 1;
        } else if (dir == Direction.Up) {
            addI = -1;
            addJ = 0;
        } else if (dir == Direction.Down) {
            addI = 1;
            addJ = 0;
        }
        for (int ii = 1; ii < s.Length; ii++) {
            index_i += addI;
            index_j += addJ;
            if (index_i < 0 || index_i >= dataHeight || index_j < 0 || index_j >= dataWidth) {
                list.Clear ();
                return false;
            }
            if (data [index_i, index_j].c != s [ii]) {
                list.Clear ();
                return false;
            }
            list.Add (new Point (index_i, index_j));
        }
        return true;
    }

    //计算是否下层是否有数据，并计算起始点位置
    public bool[] HasBottomValue (ref int p, ref int o)
    {
        // Returns which floor cells hold letters. Through p it reports the width from the first to
        // the last lettered floor column, and through o the empty columns right of that span minus
        // those left of it. Example: width 8 with floor letters in columns 2 to 4 gives p = 3 and
        // o = 8 - 1 - 4 - 2 = 1. Both are 0 with an empty floor.
        int start = -1;
        int end = -1;
        bool[] hasValue = new bool[dataWidth];
        for (int i = 0; i < dataWidth; i++) {
            if (data [dataHeight - 1, i].c != 0) {
                hasValue [i] = true;
                if (start == -1) {
                    start = i;
                }
                end = i;
            } else {
                hasValue [i] = false;
            }
        }
        if (start != -1 && end != -1) {
            p = end - start + 1;
            o = dataWidth - 1 - end - start;
        } else {
            p = 0;
            o = 0;
        }
        return hasValue;
    }

    //裁剪数据
    public void CutData ()
    {
        // Shrinks the grid to the letters' area in the top-left corner. Leading all-empty columns
        // are rotated to the right edge, columns are then dropped from the right while their floor
        // cell is empty, and leading empty rows are rotated to the bottom and dropped. Example: 6
        // rows by 7 columns with letters in rows 3 to 5 and columns 2 to 4. Two left rotations
        // move the letters to columns 0 to 2, the four right columns go, and three rows rotate
        // away, leaving a 3 by 3 grid.
        bool found = false;
        int leftLength = 0;
        int numHeight = dataHeight;
        int numWidth = dataWidth;
        for (int j = 0; j < dataWidth; j++) {
            for (int i = 0; i < dataHeight; i++) {
                if (data [i, j].c != 0) {
                    found = true;
                    break;
                }
            }
            if (found) {
                break;
            }
            leftLength++;
        }
        for (; leftLength > 0; leftLength--) {
            AllMoveLeft ();
        }
        leftLength = 0;
        // Only the floor row decides how many right-hand columns are dropped, which relies on
        // gravity having settled every column.
        for (int j = dataWidth - 1; j >= 0; j--) {
            if (data [dataHeight - 1, j].c != 0) {
                break;
            }
            leftLength++;
        }
        numWidth -= leftLength;
        found = false;
        leftLength = 0;
        for (int i = 0; i < dataHeight; i++) {
            for (int j = 0; j < dataWidth; j++) {
                if (data [i, j].c != 0) {
                    found = true;
                    break;
                }
            }
            if (found) {
                break;
            }
            leftLength++;
        }
        numHeight -= leftLength;

        for (; leftLength > 0; leftLength--) {
            AllMoveUp ();
        }

        // The new array takes the cell entries of the top-left corner, and the cut-off cells are
        // dropped.
        Status[,] cutData = new Status[numHeight, numWidth];
        for (int i = 0; i < numHeight; i++) {
            for (int j = 0; j < numWidth; j++) {
                cutData [i, j] = data [i, j];
            }
        }
        // From here on, dataHeight and dataWidth describe the smaller grid for every other method.
        data = cutData;
        dataHeight = numHeight;
        dataWidth = numWidth;
    }

    public int GetHeight ()
    {
        return dataHeight;
    }

    public int GetWidth ()
    {
        return dataWidth;
    }

    /// <summary>
    /// Counts rows from the topmost row holding a letter down to the floor; an empty grid gives 0.
    /// </summary>
    public int GetValuesHeight ()
    {
        int i = 0;
        bool found = false;
        for (; i < dataHeight; i++) {
            for (int j = 0; j < dataWidth; j++) {
                if (data [i, j].c != 0) {
                    found = true;
                    break;
                }
            }
            if (found) {
                break;
            }
        }
        return dataHeight - i;
    }

    /// <summary>
    /// Counts the lettered cells in the floor row only.
    /// </summary>
    public int GetValuesWidth ()
    {
        int n = 0;
        for (int j = 0; j < dataWidth; j++) {
            if (data [dataHeight - 1, j].c != 0) {
                n++;
            }
        }
        return n;
    }

    public void DebugPrint ()
    {
        // Logs the grid row by row, tab-separated, with * for empty cells.
        StringBuilder sb = new StringBuilder ();
        for (int i = 0; i < dataHeight; i++) {
            for (int j = 0; j < dataWidth; j++) {
                if (data [i, j].c != 0) {
                    sb.Append (data [i, j].c);
                } else {
                    sb.Append ("*");
                }
                sb.Append ("\t");
            }
            sb.AppendLine ();
        }
        sb.AppendLine ();
        Debug.Log (sb.ToString ());
    }
}
