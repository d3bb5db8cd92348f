/*
 * Assembly-level attribute that records a single author string, which is empty when no argument is
 * given.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
class AssemblyAuthorAttribute : Attribute
{
    public string Author { get; private set; }
    public AssemblyAuthorAttribute() : this("") { }
    public AssemblyAuthorAttribute(string value)
    {
        this.Author = value;
    }
}
