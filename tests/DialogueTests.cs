/*
 * Checks how VNUIManager types a sentence into TextBox, wraps it, fills NameTag and Portrait, and
 * raises FinishSentenceAction. SceneTest clears that static action before each test, so each
 * counter here counts only its own test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : SceneTest
{
    const string Sentence = "The quick brown fox jumps over the lazy dog and keeps running far away from us";
    const string Wrapped = "The quick brown fox jumps over the lazy \ndog and keeps running far away from us ";

    [Fact]
    public void SentenceIsTypedWrappedUnderTheSpeakerAndFinishedOnce()
    {
        int finished = 0;
        VNUIManager.FinishSentenceAction += () => finished++;
        Manager.StartSentence(Sentence, "Alex");
        // Half a second in, typing is only partway through, so FinishSentenceAction has not fired.
        Engine.Run(0.5f);
        Assert.StartsWith("The quick", Find<Text>("TextBox").text);
        Assert.Equal(0, finished);
        Engine.Run(3f);
        Assert.Equal(Wrapped, Find<Text>("TextBox").text);
        Assert.Equal("Alex", Find<Text>("NameTag").text);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void FinishTextStopsTheTypingAndWrapsEveryLineByItsOwnWidth()
    {
        int finished = 0;
        VNUIManager.FinishSentenceAction += () => finished++;
        string longer = Sentence + " and over the hills to the sea";
        Manager.StartSentence(longer, "Lilian");
        Engine.Run(0.3f);
        // FinishText puts the whole wrapped text up at once. The later 3 s run changes nothing,
        // and the finish count stays at one.
        Manager.FinishText(longer);
        string shown = Wrapped + "\nand over the hills to the sea ";
        Assert.Equal(shown, Find<Text>("TextBox").text);
        Engine.Run(3f);
        Assert.Equal(shown, Find<Text>("TextBox").text);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void SpeakerNamesPortraitsAndEmptyText()
    {
        Manager.StartSentence("Who?", "Nobody");
        // Log holds this message because SceneTest redirects the console into it.
        Assert.Contains("CHARACTER NAME DOES NOT EXIST", Log.ToString());
        Manager.PortraitChange("Alex", "Happy");
        Manager.ChangeName("Alex");
        Assert.Equal("Happy", Find<Image>("Portrait").sprite.name);
        Manager.ChangeName("Lilian");
        Assert.Null(Find<Image>("Portrait").sprite);
        Manager.ChangeName("None");
        Assert.Equal("", Find<Text>("NameTag").text);
        Manager.StartSentence("Hi", "Alex");
        Engine.Run(1f);
        Manager.EmptyText();
        Assert.Equal("", Find<Text>("TextBox").text + Find<Text>("NameTag").text);
    }
}
