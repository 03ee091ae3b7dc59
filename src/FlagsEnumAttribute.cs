using UnityEngine;

public class FlagsEnumAttribute : PropertyAttribute
{
    public string heatFoods;

    public FlagsEnumAttribute(string label)
    {
        this.heatFoods = label;
    }

    public FlagsEnumAttribute()
    {
        
    }
}
