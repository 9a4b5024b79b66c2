/*
 * Holds a word and its list of meanings, keeping the passed list itself.
 */
using System.Collections.Generic;

public class WordMean
{
    public string word;
    public List<string> means;

    public WordMean(string word, List<string> means)
    {
        this.word = word;
        this.means = means;
    }
}
