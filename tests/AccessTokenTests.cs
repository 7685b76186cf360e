/*
 * Checks that GetAccessToken writes the token it fetches into the ini file under one section, and
 * that a second call fetches a new token and rewrites the same keys. The lines are updated in
 * place and not appended, so the file ends with exactly four lines.
 */
using System;
using System.IO;
using System.Linq;
using Tools;
using Xunit;

// Needs the sign-in server's stand-in: stubs/start.
public class AccessTokenTests
{
    [Fact]
    public void TokenIsFetchedAndKeptInTheIniFile()
    {
        string ini = @"D:\A\baidu.ini";
        File.Delete(ini);
        string first = BaiduAccessToken.GetAccessToken();
        Assert.Equal(new[] { "[baidu]", "access_token=" + first, "expires_in=2592000" }, File.ReadAllLines(ini).Take(3));

        string second = BaiduAccessToken.GetAccessToken();
        Assert.NotEqual(first, second);
        string[] lines = File.ReadAllLines(ini);
        Assert.Equal(new[] { "[baidu]", "access_token=" + second, "expires_in=2592000" }, lines.Take(3));
        // The date= line holds the time of the fetch, so it must fall within the last minute.
        Assert.InRange(DateTime.Parse(lines[3].Substring("date=".Length)), DateTime.Now.AddMinutes(-1), DateTime.Now);
        Assert.Equal(4, lines.Length);
    }
}
