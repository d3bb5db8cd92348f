/*
 * Defines an attribute that holds one author string; the parameterless constructor stores an empty
 * string.
 */
using System;
using System.Net.NetworkInformation;
using System.IO.Ports;
using Microsoft.Win32.SafeHandles;
using MultiLanguage;

class AssemblyAuthorAttribute : Attribute
{
    public String Author { get; private set; }
    public AssemblyAuthorAttribute() : this("") { }
    public AssemblyAuthorAttribute(String value)
    {
        Author = value;
    }
}
