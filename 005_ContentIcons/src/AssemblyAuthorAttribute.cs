using System.Reflection;

[assembly: AssemblyAuthor("Pelrebex Technologies AG")]

/// <summary>
/// Assembly Author Attribute.
/// </summary>
class AssemblyAuthorAttribute : System.Attribute
{
    /// <summary>
    /// Gets the author.
    /// </summary>
    /// <value>
    /// The author.
    /// </value>
    public string Author { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="AssemblyAuthorAttribute"/> class.
    /// </summary>
    public AssemblyAuthorAttribute() : this("") {}

    /// <summary>
    /// Initializes a new instance of the <see cref="AssemblyAuthorAttribute"/> class.
    /// </summary>
    /// <param name="value">The value.</param>
    public AssemblyAuthorAttribute(string value)
    {
        this.Author = value;
    }
}
