/*
 * Holds two public integers, i and j, filled in by the constructor.
 */
using UnityEngine;

public class Point {



    public int i;
    public int j;

    public Point(int i, int j)
    {
        this.i = i;
        this.j = j;
    }
}
