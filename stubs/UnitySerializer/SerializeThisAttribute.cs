// Stand-in for UnitySerializer's [SerializeThis]: marks a private field or property to be saved.
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class SerializeThisAttribute : Attribute
{
}
