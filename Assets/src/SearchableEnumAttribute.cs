/*
 * Unity property attribute that stores one enum Type given to its constructor.
 */
using System;
public class SearchableEnumAttribute : UnityEngine.PropertyAttribute
{
    public Type enumType;
    public SearchableEnumAttribute(Type enumType)
    {
        this.enumType = enumType;
    }
}
