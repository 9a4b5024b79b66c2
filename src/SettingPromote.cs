/*
 * Serializable wrapper holding an array of ReferencesPromote entries.
 */
using UnityEngine;

[System.Serializable]
public class SettingPromote
{
    public ReferencesPromote[] config;
}
