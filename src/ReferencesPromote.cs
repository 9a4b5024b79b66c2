/*
 * Serializable record of six public fields with no behavior of its own.
 */
using UnityEngine;

[System.Serializable]
public class ReferencesPromote
{
  public int id;
  public string bundle_id;
  public string image;
  public int type;
  public int reward;
  public int status;
}
