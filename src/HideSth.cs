/*
 * Defines an attribute whose chosen constructor sets flagofShow to a mode: one bool field, a
 * comma-separated set of bool fields, or an enum field checked against one value or a value array,
 * each enum mode with an Is or Not variant.
 */
#pragma warning disable 649 // assigned internally

using System;
using System.Linq;
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

[AttributeUsage(AttributeTargets.All, Inherited = true, AllowMultiple = false)]
public class HideSth : PropertyAttribute
{
    public bool isTrue;
    public string name;
    public string flagofShow;

    public bool[] isTrues;
    public string[] names;

    public string ename;
    public int evalue;

    public string newename;

    public int[] evalues;

    public HideSth(string name, bool isTrue = true)
    {
        this.name = name;
        this.isTrue = isTrue;
        this.flagofShow = "bool";
    }

    public HideSth(string names, bool[] isTrues)
    {
        // The text is split on commas with spaces kept, so "a,b" becomes ["a", "b"], matched by
        // position with isTrues.
        this.names = names.Split(',');
        this.isTrues = isTrues;
        this.flagofShow = "bools";
    }

    public HideSth(string ename, int evalue, bool CheckIs = true)
    {
        this.ename = ename;
        this.evalue = evalue;
        // CheckIs only chooses between the _Is and _Not modes; the value itself is stored
        // unchanged.
        if (CheckIs)
        {
            this.flagofShow = "enum_Is";
        }
        else
        {
            this.flagofShow = "enum_Not";
        }
    }
    public HideSth(string newename, int[] evalues, bool CheckIs = true)
    {
        this.newename = newename;
        this.evalues = evalues;
        if (CheckIs)
        {
            this.flagofShow = "newenum_Is";
        }
        else
        {
            this.flagofShow = "newenum_Not";
        }
    }
}
