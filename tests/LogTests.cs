using System;
using System.IO;
using Xunit;

public class LogTests
{
    // The text of a log file in Log/ beside the tests; empty where it is not written yet.
    internal static string Log(string name)
    {
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", name);
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    [Fact]
    public void InfoAndErrorLinesGoToTheirOwnFiles()
    {
        string info = "info " + Guid.NewGuid(), error = "error " + Guid.NewGuid();
        Tools.LogHelper.WriteLog(info);
        Tools.LogHelper.WriteLog(error, new InvalidOperationException("the cause"));

        Assert.Contains(info, Log("LogInfo.log"));
        Assert.DoesNotContain(info, Log("LogError.log"));
        Assert.Contains(error, Log("LogError.log"));
        Assert.Contains("the cause", Log("LogError.log"));
        Assert.DoesNotContain(error, Log("LogInfo.log"));
    }
}
