/*
 * Unity property attribute that stores one Type given to its constructor.
 */
using System;
public class NodeSearchAttribute : UnityEngine.PropertyAttribute
{
    public Type mType;
    public NodeSearchAttribute(Type T)
    {
        mType = T;
    }
}
