/*
 * Base for config assets built from rows of string cells; ResetData passes the rows on to the
 * subclass's Reset.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractConfig : ScriptableObject
{
    public void ResetData(List<List<string>> data)
    {
        Reset(data);
    }
    public abstract void Reset(List<List<string>> data);
    public abstract void GenaralLiat();
    public abstract void InintDict();
}
