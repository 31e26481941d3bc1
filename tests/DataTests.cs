/*
 * Checks that the version pair GameStatus saves under LocalPath.DataPath loads back without the
 * plain "3_7" form appearing in the file. It also checks that VNQuestionCache joins a choice's
 * targets.
 */
using System.Collections.Generic;
using System.IO;
using BELRENEXBase;
using Xunit;

public class DataTests : SceneTest
{
    [Fact]
    public void VersionInfoIsSavedEncryptedAndGarbageIsRemoved()
    {
        GameStatus.DataSheetVersion = 3;
        GameStatus.PromoAssetsVersion = 7;
        GameStatus.SaveVersionInfo();
        string file = LocalPath.DataPath + BELRENEXBaseConstants.VersionInfoFileName;
        Assert.DoesNotContain("3_7", File.ReadAllText(file));
        GameStatus.DataSheetVersion = GameStatus.PromoAssetsVersion = 0;
        GameStatus.LoadVersionInfo();
        Assert.Equal((3, 7), (GameStatus.DataSheetVersion, GameStatus.PromoAssetsVersion));

        // LoadVersionInfo deletes a file it cannot read and leaves the versions already in memory
        // as they were.
        File.WriteAllText(file, "not a version file");
        GameStatus.LoadVersionInfo();
        Assert.False(File.Exists(file));
        Assert.Equal((3, 7), (GameStatus.DataSheetVersion, GameStatus.PromoAssetsVersion));
    }

    [Fact]
    public void QuestionChoicesJoinTheirTargets()
    {
        var cache = new VNQuestionCache();
        var question = new VNItem();
        // The options are given first, then questionPosted; the list "ch1", "end" comes out as one
        // underscore-joined string.
        cache.questionOptions(new Dictionary<string, List<string>> { { "Run", new List<string> { "ch1", "end" } } });
        cache.questionPosted(question);
        Assert.Equal("ch1_end", cache.convertedChoices["Run"]);
        Assert.Same(question, cache.currentQuestion);
    }
}
