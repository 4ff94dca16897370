using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the example host anew, as `dotnet run --project example` does, and drives it with its
/// typed commands.
/// </summary>
public abstract class HostTest
{
    StringWriter output = new StringWriter();

    protected HostTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Engine.Reset();
        Host.Boot();
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Run(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            Host.Run(line);
        }
        return output.ToString().Substring(start);
    }
}
