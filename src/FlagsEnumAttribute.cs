/*
 * Unity PropertyAttribute with an optional label string, which the parameterless constructor
 * leaves null.
 */
using UnityEngine;

public class FlagsEnumAttribute : PropertyAttribute
{
    public string label;

    public FlagsEnumAttribute(string label)
    {
        this.label = label;
    }

    public FlagsEnumAttribute()
    {
        
    }
}
