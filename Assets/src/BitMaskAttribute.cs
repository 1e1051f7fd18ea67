/*
 * Unity property attribute that stores one Type given to its constructor.
 */
using System;
public class BitMaskAttribute : UnityEngine.PropertyAttribute
{
    public Type propType;
    public BitMaskAttribute(Type aType)
    {
        propType = aType;
    }
}
