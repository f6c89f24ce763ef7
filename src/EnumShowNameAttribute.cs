/*
 * Marks a field, at most once, with a display name that the constructor stores and ShowName
 * returns unchanged.
 */
using System;

/// <summary>
/// 枚举
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public sealed class EnumShowNameAttribute : Attribute
{
    private string showName;

    public string ShowName
    {
        get
        {
            return showName;
        }
    }

    public EnumShowNameAttribute(string showName)
    {
        this.showName = showName;
    }
}
