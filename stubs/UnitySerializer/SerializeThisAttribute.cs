// Stand-in for UnitySerializer's [SerializeThis]: marks a private field to be saved.
using System;

[AttributeUsage(AttributeTargets.Field)]
public class SerializeThisAttribute : Attribute
{
}
