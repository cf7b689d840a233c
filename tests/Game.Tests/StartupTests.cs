// Start-up jobs that run on the engine stand-in without a server.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks that the first start writes the system language into SelectLanguage.json and that a later
/// start keeps that saved choice, even after the system language changes.
/// </summary>
public class StartupTests
{
    [Fact]
    public void FirstRunSavesTheSystemLanguageAndTheNextRunReadsItBack()
    {
        string dir = TestHost.NewGame();
        Application.systemLanguage = SystemLanguage.English;
        Scenes.Build("Start");   // VersionCode.Awake
        Assert.Equal("ENGLISH", File.ReadAllLines(dir + "/LanguageData/SelectLanguage.json")[0]);
        Assert.Equal(Language.English, StartLanguage.GlobalLang);

        // The data folder stays, only the engine is emptied, so the saved file decides and not the
        // new system language.
        Engine.Reset();
        Application.systemLanguage = SystemLanguage.Chinese;
        Scenes.Build("Start");
        Assert.Equal(Language.English, StartLanguage.GlobalLang);
    }
}
