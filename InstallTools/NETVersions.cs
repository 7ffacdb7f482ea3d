namespace Zallavio.SearchEngine.InstallTools
{
    /// <summary>
    /// The .NET runtimes whose AssemblyFoldersEx list a folder can be registered in.
    /// </summary>
    public enum NETVersions
    {
        v2,
        v4
    }
}
