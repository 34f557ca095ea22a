// Stand-in for UnitySerializer's [SerializeAll]: every field of the class is saved.
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class SerializeAllAttribute : Attribute
{
}
