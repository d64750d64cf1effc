using System;

/// <summary>
/// Starts the game: dotnet run --project host [PREFS_FILE [VERSION_CODE]], then one command a line.
/// Saved settings are kept in PREFS_FILE (playerprefs.txt in the current folder by default).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = args.Length > 0 ? args[0] : "playerprefs.txt";
        int versionCode = args.Length > 1 ? int.Parse(args[1]) : 1;
        new Host(prefs, Console.Out, versionCode).Run(Console.In);
    }
}
