/*
 * Pairs a word string with an integer number, both set by the constructor.
 */
using UnityEngine;

public class Word
{
    public string word;
    public int no;

    public Word(string word, int no)
    {
        this.word = word;
        this.no = no;
    }
}
