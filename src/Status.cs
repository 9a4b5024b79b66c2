/*
 * Holds a character and two integers, filled in by the constructor.
 */
using UnityEngine;

public class Status  {

    public char c;
    public int no;
    public int l;

    public Status(char c, int no, int l)
    {
        this.c = c;
        this.no = no;
        this.l = l;
    }
}
