using System.Collections.Generic;
using Xunit;

/// <summary>Rules the jobs rest on that need no running scene.</summary>
public class RuleTests
{
    [Fact]
    public void RequestEncryptionRoundTripsWithA32ByteKeyAndIv()
    {
        var mcrypt = new MCrypt();
        string key = Settings.Get("mcrypt_key"), iv = Settings.Get("mcrypt_iv");
        string query = "user_id=1001&user_nickname=용사&count=3";
        string sent = mcrypt.EncryptAES256(key, iv, query);
        Assert.NotEqual(query, sent);
        Assert.Equal(query, mcrypt.DecryptAES256(key, iv, sent).TrimEnd('\0'));
        Assert.Equal(string.Empty, mcrypt.DecryptAES256(key, iv, "null"));
    }

    [Fact]
    public void SceneParamsJoinAndSplitOnAmpersandAndFirstEquals()
    {
        var scenes = Singleton<SceneManager>.Instance;
        string param = scenes.MakeParam(new Dictionary<string, string> { { "ep", "1" }, { "stage", "2" } });
        Assert.Equal("ep=1&stage=2", param);
        var parsed = scenes.ParseParam(param + "&bad&x=a=b");
        Assert.Equal(new[] { "ep", "stage", "x" }, parsed.Keys);
        Assert.Equal("a", parsed["x"]);
    }

    [Theory]
    [InlineData("abc123", "eng", true)]
    [InlineData("abc용사", "eng", false)]
    [InlineData("용사", "kr", true)]
    [InlineData("용사1", "kr", true)]
    [InlineData("a!", "eng", false)]
    [InlineData("123", "num", true)]
    [InlineData("12a", "num", false)]
    public void UnicodeCheckSortsCharactersByKind(string text, string type, bool expected)
    {
        Assert.Equal(expected, DefineClass.checkUnicodeString(text, type));
    }
}
